/*
 * Queues WWW downloads by name and runs at most MAX_WWW_COUNT of them at once. A new task goes
 * into downloadMap when a slot is free, otherwise into waitMap. Each Update promotes waiting tasks
 * into free slots, then finishes, releases and removes tasks that are done or failed, then updates
 * the rest. Repeat requests for one name share a single task and only add a listener. URLs come
 * from the owner's ResCacheMgr, which also stores finished downloads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZensaRix.Util;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res.Imple
{
    public class ResLoader
    {
        /// <summary>
        /// Running tasks, keyed by file name; their WWW has already been requested.
        /// </summary>
        private Dictionary<string, DownloadTask> downloadMap = new Dictionary<string, DownloadTask>();
        /// <summary>
        /// Tasks waiting for a free slot, keyed by file name.
        /// </summary>
        private Dictionary<string, DownloadTask> waitMap = new Dictionary<string, DownloadTask>();

        public ResLoader(ResMgr owner)
        {
            this.Owner = owner;
        }

        public ResMgr Owner { get; set; }

        public void Start()
        {
        }

        public void Shutdown()
        {
            CancelDownload();
        }

        public float GetProgress(string name)
        {
            if (name == null)
            {
                return 0.0f;
            }

            // Waiting, finished and unknown names all report 0, because only running tasks are
            // looked up.
            if (!downloadMap.ContainsKey(name))
            {
                return 0;
            }

            return downloadMap[name].Progress;
        }

        private void CancelDownload()
        {
            downloadMap.Clear();
            waitMap.Clear();
        }

        public void Update()
        {
            UpdateWaitMap();
            UpdateDownloadMap();
        }

        /// <summary>
        /// 增加一个WWW文件类型的下载任务
        /// </summary>
        /// <param name="name"></param>
        /// <param name="func"></param>
        public void AddWWWFileDownloadTask(string name, WWWFileDownloadTask.LoadFinishFunc func, bool forceRemote = false)
        {
            if (name == null || name == string.Empty)
            {
                return;
            }

            WWWFileDownloadTask task = null;
            // Both maps are cast to WWWFileDownloadTask, so every task stored here must be of that
            // type; forceRemote applies only when a new task is created.
            if (downloadMap.ContainsKey(name))
            {
                task = (WWWFileDownloadTask)downloadMap[name];
            }
            else if (waitMap.ContainsKey(name))
            {
                task = (WWWFileDownloadTask)waitMap[name];
            }
            else
            {
                task = new WWWFileDownloadTask();
                task.Init(this, name, forceRemote);
                AddTask(name, task);
            }

            task.AddListener(func);
        }

        /// <summary>
        /// 取得www
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public WWW GetWWWFromUrl(string name, bool bundle)
        {
            string url = Owner.CacheMgr.AvailableUrl(name);
            bool hasCdnPath = !string.IsNullOrEmpty(ResDefine.GetInstance().RES_CDN_PATH);
            url = hasCdnPath ? ResDefine.GetInstance().RES_CDN_PATH + Owner.CacheMgr.EncodeUrl(url) : url;
             Logger.LogMsg("GetWWWFromUrl(" + url + ")");

            return new WWW(url);
        }
        
        public WWW GetRemoteWWWFromUrl(string name)
        {
            string url = Owner.CacheMgr.RemoteFileUrl(name);
            bool hasCdnPath = !string.IsNullOrEmpty(ResDefine.GetInstance().RES_CDN_PATH);
            url = hasCdnPath ? ResDefine.GetInstance().RES_CDN_PATH + Owner.CacheMgr.EncodeUrl(url) : url;
            
            return new WWW(url);
        }

        public void WWWDownloadFinish(WWW www)
        {
            Owner.CacheMgr.CacheToLocalStorage(www);
        }

        private void UpdateWaitMap()
        {
            if (waitMap.Count == 0)
            {
                return;
            }

            List<string> readyAdd = new List<string>();
            foreach (var kv in waitMap)
            {
                // Stops when the running count reaches the limit: with a limit of 5 and 3 running,
                // at most 2 waiting tasks start.
                if (downloadMap.Count >= ResDefine.GetInstance().MAX_WWW_COUNT)
                {
                    break;
                }
                AddDownloadTask(kv.Key, kv.Value);
                readyAdd.Add(kv.Key);
            }

            // Removal is done after the loop, because changing a Dictionary while enumerating it
            // throws.
            foreach (var k in readyAdd)
            {
                waitMap.Remove(k);
            }
        }

        private void UpdateDownloadMap()
        {
            if (downloadMap.Count == 0)
            {
                return;
            }

            // 移除下载完的任务
            List<string> removeKeys = new List<string>();
            List<DownloadTask> finishedTasks = new List<DownloadTask>();
            foreach (var kv in downloadMap)
            {
                if (kv.Value.Error != null || kv.Value.IsDone)
                {
                    finishedTasks.Add(kv.Value);
                    removeKeys.Add(kv.Key);

                    if (kv.Value.Error != null)
                    {
                        Logger.LogWarning("Download task error! name=" + kv.Value.Name + "url=" + kv.Value.Url + "error=" + kv.Value.Error + "text=" + kv.Value.Text);
                    }
                }
            }

            // FinishTask runs for every finished task before any of them is released and removed.
            foreach (DownloadTask task in finishedTasks)
            {
                task.FinishTask();
            }

            foreach (var k in removeKeys)
            {
                downloadMap[k].Release();
                downloadMap.Remove(k);
            }

            // Only tasks still running get Update, after the finished ones are gone.
            foreach (var task in downloadMap.Values)
            {
                task.Update();
            }
        }

        private void AddTask(string name, DownloadTask task)
        {
            // A task waits only when every slot is taken; UpdateWaitMap starts it later.
            if (downloadMap.Count < ResDefine.GetInstance().MAX_WWW_COUNT)
            {
                AddDownloadTask(name, task);
            }
            else
            {
                AddWaitTask(name, task);
            }
        }

        private void AddDownloadTask(string name, DownloadTask task)
        {
            if (downloadMap.ContainsKey(name))
            {
                return;
            }

            // The WWW is requested before the task is stored, so downloadMap holds only requested
            // tasks.
            task.ReqWWW();
            downloadMap.Add(name, task);
        }

        private void AddWaitTask(string name, DownloadTask task)
        {
            if (waitMap.ContainsKey(name))
            {
                return;
            }
            waitMap.Add(name, task);
        }
    }
}
