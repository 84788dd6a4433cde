/*
 * Loads scenes from asset bundles while keeping at most one scene bundle open; switching to a
 * scene from another bundle unloads the previous bundle together with its loaded objects. GetScene
 * registers the listener and takes a bundle: the open one when the same scene is requested again,
 * otherwise one read from the local cache. It then starts Unity's asynchronous level load.
 * Listeners stay stored per scene name until OnLevelLoaded, which must be called when the level
 * finishes, notifies and drops every listener for the current scene.
 */
using System.Collections.Generic;
using UnityEngine;

using ZensaRix.Util;
using ZensaRix.Time;

namespace ZensaRix.Res.Imple
{
    public class SceneBundleMgr
    {
        ResMgr owner;

        /// <summary>
        /// True only while OnLevelLoaded is notifying listeners, so GetScene's immediate answer
        /// applies to a request for the same scene made from inside one of those listeners.
        /// </summary>
        bool isSceneLoaded = false;
        string loadedSceneName;
        AssetBundle loadedSceneBundle;

        /// <summary>
        /// Listeners waiting per scene name; AddSceneLoadCallback keeps each listener at most once
        /// per name.
        /// </summary>
        Dictionary<string, List<SceneLoadListener>> scnListenerMap
            = new Dictionary<string, List<SceneLoadListener>>();

        public SceneBundleMgr(ResMgr owner)
        {
            this.owner = owner;
        }

        ResCacheMgr CacheMgr { get { return owner.CacheMgr; } }      
        ResLoader Loader { get { return owner.Loader; } }
        ResIdxMap IdxMap { get { return owner.ResIdxMap; } }

        public void Start()
        {

        }

        public void Shutdown()
        {
            Clear();
        }

        public void Clear()
        {
            scnListenerMap.Clear();

            if (loadedSceneBundle != null)
            {
                // Unload(true) also destroys the objects that were loaded from the bundle.
                loadedSceneBundle.Unload(true);
                GameObject.Destroy(loadedSceneBundle);
                loadedSceneBundle = null;
            }
        }

        public void OnLevelLoaded()
        {
            isSceneLoaded = true;

            string sceneName = loadedSceneName;
            if (scnListenerMap.ContainsKey(sceneName))
            {
                foreach(SceneLoadListener lis in scnListenerMap[sceneName])
                {
                    // Completion passes the scene name with no AsyncOperation, as ResLoadAsync
                    // does; the start notification in DoLoadLevel passes the AsyncOperation.
                    lis.Invoke(new object[] { sceneName, null });
                }

                scnListenerMap.Remove(sceneName);
            }

            isSceneLoaded = false;
        }

        public void GetScene(string name, SceneLoadListener listener)
        {
            if (string.IsNullOrEmpty(name))
            {
                Logger.LogWarning("illegal scene name: " + name);
                return;
            }
            if (listener == null)
            {
                Logger.LogWarning("listener is null");
                return;
            }

            if (name == loadedSceneName && isSceneLoaded)
            {
                listener.Invoke(new object[] { name, null });
                return;
            }

            string bundName = IdxMap.GetBundle(name);
            if (string.IsNullOrEmpty(bundName))
            {
                Logger.LogWarning("can not find bundle for scene: " + name);
                return;
            }

            // The listener is registered before a bundle is fetched, so if no bundle can be opened
            // it stays waiting for a later OnLevelLoaded of that scene.
            AddSceneLoadCallback(name, listener);

            AssetBundle bundle = null;
            // The open bundle is reused only when the same scene is requested again. A different
            // scene, even one in the same bundle, reads the bundle from file again and replaces
            // the open one.
            if (loadedSceneName == name)
            {
                bundle = loadedSceneBundle;
            }

            if(bundle == null)
            {
                bundle = GetBundle(bundName);
            }

            if(bundle != null)
            {
                DoLoadLevel(name, bundle, listener);
            }
            else
            {
                Logger.LogWarning("there is no valid bundle for scene: " + name);
            }
        }

        private void AddSceneLoadCallback(string name, SceneLoadListener listener)
        {
            if (listener == null)
            {
                return;
            }

            List<SceneLoadListener> lisList = null;
            if (scnListenerMap.ContainsKey(name))
            {
                lisList = scnListenerMap[name];
            }
            else
            {
                lisList = new List<SceneLoadListener>();
                scnListenerMap.Add(name, lisList);
            }

            if (!lisList.Contains(listener))
            {
                lisList.Add(listener);
            }
        }

        /// <summary>
        /// When the bundle is the one already open, the level is reloaded without a start
        /// notification. Otherwise the old bundle is unloaded and destroyed first, the new one is
        /// kept, and the listener is told of the start along with the AsyncOperation.
        /// </summary>
        private void DoLoadLevel(string name, AssetBundle bundle, SceneLoadListener
            listener)
        {
            AsyncOperation async = null;
            if (bundle == loadedSceneBundle)
            {
                loadedSceneName = name;
                async = Application.LoadLevelAsync(loadedSceneName);
            }
            else
            {
                if (loadedSceneBundle != null)
                {
                    loadedSceneBundle.Unload(true);
                    GameObject.Destroy(loadedSceneBundle);
                    loadedSceneBundle = null;
                }

                loadedSceneName = name;
                loadedSceneBundle = bundle;
                async = Application.LoadLevelAsync(loadedSceneName);

                listener.Invoke(new object[] { loadedSceneName, async });
            }
        }

        /// <summary>
        /// Returns null when the cache manager has no local path for the bundle. The bundle is read
        /// synchronously from file and marked DontDestroyOnLoad so the level load does not discard
        /// it. Clear or the next switch to another bundle releases it.
        /// </summary>
        private AssetBundle GetBundle(string bdName)
        {
            string path = CacheMgr.LocalFilePath(bdName);
            if (string.IsNullOrEmpty(path))
            {
                Logger.LogWarning("bundle is not in local file system: " + bdName);
                return null;
            }

            AssetBundle bundle = AssetBundle.CreateFromFile(CacheMgr.GetFilePath(path, bdName));
            GameObject.DontDestroyOnLoad(bundle);

            return bundle;
        }
    }
}
