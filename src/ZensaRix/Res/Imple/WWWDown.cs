/*
 * Downloads a url with Unity's WWW inside a coroutine, with at most 10 downloads in flight across
 * all WWWDown objects. The coroutine waits for a slot, arms a timer that calls timeoutCB, waits
 * for the WWW, cancels the timer, and then reports through finCB. On success the whole body goes
 * once to downBytesCB as a one-element list. Shutdown releases the WWW, the timer and the slot,
 * and both the timeout owner and the success path call it.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ZensaRix.Time;
using ZensaRix.Util;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res.Imple
{
    public class WWWDown : IDownloader
    {
        /// <summary>
        /// Duration handed to the timer, which is armed only after a slot is granted, so time spent
        /// waiting for a slot does not count toward it.
        /// </summary>
        private const int TIME_OUT = 300000;
        private readonly List<byte[]> bytesList = new List<byte[]>();
        /// <summary>
        /// A per-instance ticket; the counter it guards is static and shared by every WWWDown.
        /// </summary>
        private readonly ConcurrenceLock concLock = new ConcurrenceLock();
        /// <summary>
        /// 0 means no timer is armed, and Shutdown removes a timer only when this is positive.
        /// </summary>
        private int timeId;
        private WWW www;

        /// <summary>
        /// downLoadedLength is not copied, so a clone starts with 0.
        /// </summary>
        public WWWDown(IDownloader other)
        {
            timeId = 0;
            url = other.url;
            finCB = other.finCB;
            downBytesCB = other.downBytesCB;
            timeoutCB = other.timeoutCB;
            userData = other.userData;
            www = null;
        }

        public string url { get; set; }

        public Void_Bool_Object_String finCB { get; set; }

        public Void_ByteArray_Int_Object downBytesCB { get; set; }

        public Void_IDownloader_Object timeoutCB { get; set; }

        public int downLoadedLength { get; set; }

        public object userData { get; set; }

        public void Start(int aOffset)
        {
            RunCoroutine.Run(WWWDownFunc());
        }

        /// <summary>
        /// Each step checks its own state, so repeated calls change nothing further. This matters
        /// because the success path calls Shutdown and the coroutine then calls Detach again.
        /// </summary>
        public void Shutdown()
        {
            SysUtil.DumpLastTimeInterval("WWWDown start Shutdown: 2537 " + Path.GetFileName(url));
            if (www != null)
            {
                www.Dispose();
                www = null;
            }
            if (0 < timeId)
            {
                TimerFactory.GetInstance().Remove(timeId);
                timeId = 0;
            }

            concLock.Detach();
        }

        public void Destroy()
        {
            
        }
        //复制一个WWWDown
        public IDownloader Clone()
        {
            return new WWWDown(this);
        }

        private IEnumerator WWWDownFunc()
        {
            // Attach marks a pending request, and the loop polls once per frame until CanRun
            // grants a slot.
            concLock.Attach();
            while (!concLock.CanRun())
            {
                yield return null;
            }

            TimerFactory.GetInstance().CreateAndStart(TIME_OUT, OnTimeOut, out timeId, false, false, true);

            www = new WWW(url);
            yield return www;

            // The timeout is cancelled once the WWW completes, whether it ended with data or with
            // an error.
            TimerFactory.GetInstance().Remove(timeId);

            // www is null here if Shutdown cleared it while the coroutine was waiting.
            if (www == null)
            {
                Logger.LogWarning("error! WWWDown: " + Path.GetFileName(url) + " null error!");
                OnDownFin(false);
            }
            else if (www.error != null)
            {
                Logger.LogWarning("error! WWWDown: " + Path.GetFileName(url) + "Message: " + www.error);
                OnDownFin(false);
            }
            else
            {
                if (downBytesCB != null)
                {
                    // The body is delivered as one entry, and the list is reused and emptied right
                    // after the callback. A receiver that keeps the list must copy it.
                    bytesList.Add(www.bytes);
                    downBytesCB.Invoke(bytesList, www.bytesDownloaded, userData);
                }
                bytesList.Clear();

                OnDownFin(true);
                Shutdown();
            }

            // On the failure paths this is what returns the slot. It does nothing when no slot is
            // held.
            concLock.Detach();
        }

        private void OnDownFin(bool succ)
        {
            if (finCB != null)
            {
                finCB(succ, userData, www != null ? www.error : null);
            }
        }

        private void OnTimeOut()
        {
            if (timeoutCB != null)
            {
                timeoutCB(this, userData);
            }
        }

        /// <summary>
        /// request means waiting and sit means holding a slot. With 10 slots held, an eleventh
        /// Attach leaves CanRun false until some holder calls Detach and the counter drops to 9.
        /// </summary>
        private class ConcurrenceLock
        {
            public const int CONCURRENCE_MAX = 10;

            private static int curConcurrence;
            private bool request;
            private bool sit;

            /// <summary>
            /// something request about the lock using www
            /// </summary>
            /// <returns></returns>
            public bool CanRun()
            {
                //协程启动并且sit为false从而加入请求等待，sit为false，当sit为false则必有request为真
                if (request && !sit && curConcurrence < CONCURRENCE_MAX)
                {
                    //可以请求www
                    ++curConcurrence; //请求的次数加1
                    // Taking the slot clears request, so later CanRun calls return true through
                    // sit without counting the slot again.
                    sit = true;
                    request = false;
                    return true;
                }
                //在不满足上述条件时，满足sit为真，加入后面的等待队列
                return sit;
            }
            /// <summary>
            /// something request about the lock using www
            /// </summary>
            public void Attach()
            {
                request = true;
            }
            /// <summary>
            /// return the lock to the other using msg
            /// </summary>
            public void Detach()
            {
                // This also withdraws a waiting ticket that never got a slot. The counter drops
                // only when a slot was actually held, so it never falls below the number of
                // holders.
                request = false;
                if (sit)
                {
                    //加入的协程数目，在协程运行完毕后就删除
                    --curConcurrence;
                    sit = false;
                }

                SysUtil.DumpLastTimeInterval("WWWDown start6: 2537 " + curConcurrence);
            }
        }
    }
}
