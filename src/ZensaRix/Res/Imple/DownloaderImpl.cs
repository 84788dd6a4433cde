/*
 * Keeps one inner downloader and swaps it for a fresh copy whenever it reports a timeout. Start
 * builds the inner downloader from this object's properties, sets its timeoutCB to OnTimeout, and
 * starts it at the given offset. Because a clone copies that callback, later timeouts on
 * replacements also come back here. Shutdown and Destroy forward to the inner downloader, so Start
 * must run before either.
 */
using System;
using System.IO;
using BestHTTP;
using ZensaRix.Time;
using ZensaRix.Util;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res.Imple
{
    /// <summary>
    /// Starts an HttpDown (an http url) or a WWWDown (any other) from its own settings and replaces
    /// it after every timeout.
    /// </summary>
    public class DownloaderImpl : IDownloader
    {
        private IDownloader impl;

        private bool stopped;

        public string url
        {
            get;set;
        }

        public Void_Bool_Object_String finCB
        {
            get;set;
        }

        public Void_ByteArray_Int_Object downBytesCB
        {
            get;set;
        }

        public Void_IDownloader_Object timeoutCB
        {
            get;set;
        }

        public object userData
        {
            get;set;
        }

        public int downLoadedLength
        {
            get;set;
        }

        public void Start(int offset)
        {
            stopped = false;
            impl = CreateDownloader();
            impl.timeoutCB = OnTimeout;
            impl.Start(offset);
        }

        public void Shutdown()
        {
            stopped = true;
            impl.Shutdown();
        }

        public IDownloader Clone()
        {
            return null;
        }

        public void Destroy()
        {
            stopped = true;
            impl.Destroy();
        }

        private IDownloader CreateDownloader()
        {
            if (url.StartsWith("http://"))
            {
                return new HttpDown(this);
            }
            return new WWWDown(this);
        }

        private void OnTimeout(IDownloader loader, object userData)
        {
            // The clone is taken before Shutdown because HttpDown.Shutdown resets downLoadedLength
            // to 0, and the clone must keep that count to resume from it.
            var newLoader = loader.Clone();
            impl.Shutdown();
            SysUtil.DumpLastTimeInterval("WWWDown start waiting5: " + Path.GetFileName(url));
            int id;
            // After a 2000 delay the clone restarts from its downloaded length. The lambda checks
            // both the stopped flag and impl, so it does nothing if Shutdown or Destroy ran in
            // between, or if a later timeout already replaced impl.
            TimerFactory.GetInstance().CreateAndStart(2000, () => { if (!stopped && impl == newLoader) newLoader.Start(newLoader.downLoadedLength); }, out id, false, false, true);
            impl = newLoader;
        }
    }
}
