/*
 * Extends the base download task with timing, a request count and queued completion listeners.
 * ReqWWW can run several times for one task. Each run increments the count, restarts the
 * per-attempt stopwatch, and takes its WWW either from the base request or, when forceRemote is
 * set, from the loader's remote url for the name. FinishTask logs a summary, then calls every
 * queued listener with the name and the result and clears them.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ZensaRix.Util;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res.Imple
{
    public class WWWFileDownloadTask : DownloadTask
    {
        private readonly List<LoadFinishFunc> listenerList = new List<LoadFinishFunc>();
        private readonly Stopwatch sw_downlaod = new Stopwatch();
        private readonly Stopwatch sw_request = new Stopwatch();
        private bool forceRemote;
        private bool inFinish;

        private WWW data;
        private int req_count;

        public WWWFileDownloadTask()
        {
        }

        public void Init(ResLoader loader, string name, bool forceRemote)
        {
            base.Init(loader, name);
            this.forceRemote = forceRemote;
            req_count = 0;
            // sw_request runs from Init across all attempts until FinishTask, while sw_downlaod
            // measures only the latest attempt.
            sw_request.Start();
        }

        public override void Release()
        {
            inFinish = false;
            data = null;
            listenerList.Clear();
            base.Release();
        }

        public override void ReqWWW()
        {
            ++req_count;
            // Reset before Start discards time from earlier attempts, so the logged download time
            // covers the last request only.
            sw_downlaod.Reset();
            sw_downlaod.Start();

            if (!forceRemote) //true-forceRemote; false-from cache
            {
                base.ReqWWW();
            }
            else
            {
                www = loader.GetRemoteWWWFromUrl(name);
            }

            Logger.LogMsg("start download res: " + www.url);
        }

        public void AddListener(LoadFinishFunc func)
        {
            if (func == null)
            {
                return;
            }

            // While FinishTask is dispatching, a listener added from inside another listener runs
            // immediately instead of joining the list being iterated.
            if (inFinish)
            {
                func(name, data);
            }
            else
            {
                listenerList.Add(func);
            }
        }

        public override void FinishTask()
        {
            // Set before anything else, so listeners added during the summary or the callbacks are
            // called directly.
            inFinish = true;

            base.FinishTask();
            data = GetData();
            sw_downlaod.Stop();
            sw_request.Stop();

            var detailInfo = "downlaod res finish: " + name;
            detailInfo += "\nurl: " + WWW.UnEscapeURL(www.url);
            detailInfo += "\nerror: " + (www.error == null ? "no error" : www.error);
            detailInfo += "\nsize: " + (www.bytes == null ? 0 : www.bytes.Length);
            detailInfo += "\ndownload time: " + sw_downlaod.ElapsedMilliseconds;
            detailInfo += "\nreq count: " + req_count;
            detailInfo += "\nreq time: " + sw_request.ElapsedMilliseconds;
            Logger.LogMsg(detailInfo);

            foreach (var func in listenerList)
            {
                func(name, data);
            }
            // After dispatch the task drops the data and listeners and leaves the finished state,
            // so a later AddListener queues again.
            listenerList.Clear();
            data = null;
            inFinish = false;
        }

        /// <summary>
        /// Returns null while IsDone is false, so listeners then receive null even if a WWW exists.
        /// </summary>
        protected WWW GetData()
        {
            if (!IsDone)
            {
                return null;
            }

            if (www == null)
            {
                return null;
            }

            return www;
        }

        public delegate void LoadFinishFunc(string name, WWW www);
    }
}
