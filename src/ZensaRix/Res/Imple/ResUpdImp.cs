/*
 * Runs resource downloads through a DownMgr and reports progress, speed and completion to the
 * caller's delegates. The downloader callbacks do not call those delegates directly. They wrap
 * their values and dispatch them as named events on EventSystem; the handlers registered in Init
 * unpack them and call the delegates set by Start. Init must run before events can be delivered,
 * and Shutdown stops the downloader and removes the three handlers.
 */
using ZensaRix.Util;
using ZensaRix.Event;
using Ionic.Zip;
using System;
using System.IO;
using UnityEngine;

namespace ZensaRix.Res.Imple
{
    public class ResUpdImp : IResUpdater
    {
        DownMgr httpDownloader = new DownMgr();
        Void_String_String _updFinCB;
        Void_String_Int _downingCB;
        Void_Int _speedCB;
        ResMgr resMgrImpl;
        int urlLength;
        /// <summary>
        /// Event names shared between the dispatching callbacks and the handlers registered in
        /// Init; both sides must use the same string.
        /// </summary>
        string evtName = "__resupdfin";
        string downingName = "__downing";
        string speedName = "__speed";

        public void Init()
        {
            EventSystem.Instance().RegistEventListener(evtName, ResUpdFinEventCB);
            EventSystem.Instance().RegistEventListener(downingName, DowningEventCB);
            EventSystem.Instance().RegistEventListener(speedName, SpeedEventCB);
        }

        public void Start(Void_String_String updFinCB, Void_String_Int downCB, Void_Int speedCB)
        {
            httpDownloader.SetDowningHandler(DowningCB);
            httpDownloader.SetSpeedHandler(SpeedCB);
            httpDownloader.Start(DownFinCB);
            _updFinCB = updFinCB;
            _downingCB = downCB;
            _speedCB = speedCB;
        }

        public void Shutdown()
        {
            httpDownloader.Shutdown();
            EventSystem.Instance().UnregistEventListener(evtName, ResUpdFinEventCB);
            EventSystem.Instance().UnregistEventListener(downingName, DowningEventCB);
            EventSystem.Instance().UnregistEventListener(speedName, SpeedEventCB);
        }

        /// <summary>
        /// Both arguments are checked first. The downloader is shut down before the new URLs are
        /// queued. Each file is saved under savePath by the last segment of its URL path, ignoring
        /// any query, so a URL ending '/res/a.zip?v=2' saves to '&lt;savePath&gt;/a.zip'. Two URLs
        /// with the same file name share a local path, and a malformed URL makes the Uri
        /// constructor throw.
        /// </summary>
        public void AddUpdRes(string[] url, string savePath)
        {
            if (null == url || 0 >= url.Length)
            {
                Logger.Assert(false, "error! ResUpdImp.AddUpdRes(url==null or empty!)");
                return;
            }
            if (string.IsNullOrEmpty(savePath))
            {
                Logger.Assert(false, "error! ResUpdImp.AddUpdRes(savePath==null or empty!)");
                return;
            }

            httpDownloader.Shutdown();

            urlLength = url.Length;
            for(int i = 0, iMax = url.Length; i < iMax; i++)
            {
                System.Uri tempUrl = new System.Uri(url[i]);
                string locPath = savePath + "/" + Path.GetFileName(tempUrl.AbsolutePath);
                httpDownloader.AddDownloadURL(url[i], locPath, true, false);
                Logger.LogMsg("UPDATE! start download resource" + url[i]);
            }
        }

        void SpeedCB(int speed)
        {
            EventSystem.Instance().DispatchEvent(speedName, speed);
        }

        /// <summary>
        /// On success the reported type is 'succ'; on failure it is the step name. The error code
        /// is passed through in both cases.
        /// </summary>
        void DownFinCB(string step,bool succ,string errorCode)
        {
            DownFin df = new DownFin();
            df.type = succ ? "succ" : step;
            df.errorCode = errorCode;
            EventSystem.Instance().DispatchEvent(evtName, df);
        }

        void DowningCB(string type, int max)
        {
            Downing d = new Downing();
            d.max = max;
            d.type = type;
            EventSystem.Instance().DispatchEvent(downingName, d);
        }

        private class Downing
        {
            public string type;
            public int max;
        }

        private class DownFin
        {
            public string type;
            public string errorCode;
        }

        /// <summary>
        /// Unpacks the payload built by DownFinCB. The private payload classes keep the shape the
        /// same on the dispatching and receiving sides.
        /// </summary>
        void ResUpdFinEventCB(EventBase data)
        {
            DownFin df = data.eventValue as DownFin;
            if (null != _updFinCB)
            {
                _updFinCB(df.type,df.errorCode);
            }
        }

        void SpeedEventCB(EventBase data)
        {
            if (null != _speedCB)
            {
                // The speed arrives boxed in the event value and is unboxed back to int.
                _speedCB((int)data.eventValue);
            }
        }

        void DowningEventCB(EventBase data)
        {
            if (null != _downingCB)
            {
                Downing d = data.eventValue as Downing;
                _downingCB(d.type, d.max);
            }
        }
    }
}
