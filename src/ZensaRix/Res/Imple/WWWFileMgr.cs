/*
 * Merges WWW loads by name. The first request for a name starts a coroutine that loads the name as
 * a url, and later requests for the same name join its listener list. Plain and remote requests
 * sit in separate maps, and one finished load is offered to both. Plain listeners are always
 * called and removed. Remote listeners are called only if the cache manager judges the decoded url
 * of the finished WWW to be remote; otherwise they stay queued.
 */
using System.Collections;
using System.Collections.Generic;
using ZensaRix.Util;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res.Imple
{
    public class WWWFileMgr
    {
        /// <summary>
        /// Listeners for plain loads, keyed by name and emptied once that name finishes loading.
        /// </summary>
        private readonly Dictionary<string, List<WWWLoadListener>> funcMap =
            new Dictionary<string, List<WWWLoadListener>>();
        /// <summary>
        /// Listeners for remote loads, which fire only when the loaded url is remote.
        /// </summary>
        private readonly Dictionary<string, List<WWWLoadListener>> rtFuncMap =
            new Dictionary<string, List<WWWLoadListener>>();

        private readonly ResMgr owner;

        /// <summary>
        /// 资源路径文件管理器
        /// </summary>
        public WWWFileMgr(ResMgr owner)
        {
            this.owner = owner;
        }

        private ResLoader Loader
        {
            get { return owner.Loader; }
        }

        public void Start()
        {
        }

        public void Shutdown()
        {
            Clear();
        }

        /// <summary>
        /// Running coroutines keep going after this, and their OnLoadFinish then finds no
        /// listeners.
        /// </summary>
        public void Clear()
        {
            funcMap.Clear();
            rtFuncMap.Clear();
        }

        public void GetWWWFile(string name, WWWLoadListener listener)
        {
            AddWWWTask(name, listener, funcMap, false);
        }

        public void GetRemoteWWWFile(string name, WWWLoadListener listener)
        {
            AddWWWTask(name, listener, rtFuncMap, true);
        }

        /// <summary>
        /// Loads only the first path. When the WWW completes, the listeners registered under that
        /// path are invoked.
        /// </summary>
        private IEnumerator LoadWWWCrt(List<string> path)
        {
            // An empty list ends the coroutine without calling any listener.
            if (path.Count <= 0) { yield break; }

            var fpath = path[0];

            var www = new WWW(fpath);

            yield return www;

            // The loaded string doubles as the lookup key, so listeners are found under exactly
            // the name they were requested with.
            OnLoadFinish(fpath, www); //交由这些对象的方法来处理读取回来的www
        }

        private void AddWWWTask(string name, WWWLoadListener listener, Dictionary<string, List<WWWLoadListener>> map,
            bool forceRemote)
        {
            //限制路径格式，防止调用错误
            if (string.IsNullOrEmpty(name))
            {
                Logger.LogWarning("illeagal www name");
                return;
            }
            //回调不为空
            if (listener == null)
            {
                Logger.LogWarning("listener is null");
                return;
            }

            // A key already present means a load is in flight, so the listener only waits; only a
            // new key starts a coroutine. The check covers just this map, so a remote request for
            // a name pending in the plain map starts its own load.
            if (map.ContainsKey(name))
            {
                map[name].Add(listener);
            }
            else
            {
                var list = new List<WWWLoadListener>();
                list.Add(listener);
                map.Add(name, list);

                var path = new List<string>();
                path.Add(name);
                RunCoroutine.Run(LoadWWWCrt(path)); //协程开启资源的获取
            }
        }

        private void OnLoadFinish(string name, WWW www)
        {
            // The list is removed before invoking, so a listener that asks for the same name again
            // starts a fresh load instead of joining a list already being dispatched.
            if (funcMap.ContainsKey(name) && funcMap[name].Count > 0)
            {
                var lsn = funcMap[name];
                funcMap.Remove(name);
                foreach (var listener in lsn)
                {
                    listener.Invoke(name, www);
                }
            }

            // If the url that was loaded is not remote, the remote listeners stay queued, and this
            // call starts no new load for them.
            if (rtFuncMap.ContainsKey(name) && rtFuncMap[name].Count > 0 &&
                owner.CacheMgr.IsUrlRemote(owner.CacheMgr.DecodeUrl(www.url)))
            {
                var rtLsn = rtFuncMap[name];
                rtFuncMap.Remove(name);
                foreach (var listener in rtLsn)
                {
                    listener.Invoke(name, www);
                }
            }
        }
    }
}
