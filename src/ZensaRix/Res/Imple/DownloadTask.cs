/*
 * Base class for a download tied to a ResLoader: it requests a WWW for its name, exposes that
 * WWW's status and watches it for stalls. Init sets the loader and name. ReqWWW must run before
 * any property or Update is used, and FinishTask hands the finished WWW back to the loader.
 */
using System;
using ZensaRix.Time;
using ZensaRix.Util;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res.Imple {
    public abstract class DownloadTask {
        /// <summary>
        /// Time since progress last advanced, accumulated in the units of Clock's SysDeltaTime.
        /// </summary>
        protected long timer;
        /// <summary>
        /// Last progress value seen, used to tell whether the WWW is still moving.
        /// </summary>
        protected float progress;
        protected ResLoader loader;
        protected string name;
        protected WWW www;

        protected DownloadTask() {
        }

        public bool IsDone {
            get {
                return www.isDone;
            }
        }

        public float Progress {
            get {
                return www.progress;
            }
        }

        public string Error {
            get {
                return www.error;
            }
        }

        public string Name {
            get {
                return name;
            }
        }

        public string Url {
            get {
                return www.url;
            }
        }

        public string Text {
            get {
                return www.text;
            }
        }

        public ResLoader Loader {
            get {
                return loader;
            }
        }

        public virtual void Init(ResLoader loader, string name) {
            this.loader = loader;
            this.name = name;
            this.timer = 0;
            this.progress = 0;
        }

        public virtual void Release() {
            name = null;
            loader = null;
            www = null;
        }

        public virtual void ReqWWW() {
            www = loader.GetWWWFromUrl(name, false);
        }

        public virtual void FinishTask() {
            loader.WWWDownloadFinish(www);
        }

        public virtual void Update() {
            // While the WWW reports an error, the stall timer does not advance and no retry
            // happens.
            if (www.error != null && www.error != string.Empty) {
                Logger.LogWarning("www error when download: " + name + ":" + www.url + ":" + www.error);
                return;
            }   
            if (this.IsDone || this.Progress > progress) {
                timer = 0;
                progress = this.Progress;
            }
            // Once timer reaches 60*1000*10 = 600000 without progress, the WWW is requested again
            // and the count restarts. progress is not reset, so the new request must pass the old
            // value before the timer is cleared by progress.
            if (timer >= 60 * 1000 * 10) {
                ReqWWW();
                timer = 0;
                Logger.LogWarning("dead link: " + name + ":" + www.url);
            }
            timer += Clock.GetInstance().SysDeltaTime;
        }
    }
}
