/*
 * A lazily created singleton that owns the bundle dependency and index maps, a loader, and the
 * cache, WWW, bundle, asset-bundle and scene managers. Each of these is given this instance so
 * they can reach one another through its properties. Requests carry a useLocal flag: local ones go
 * to Unity's Resources folder, either directly or through ResLoadAsync components on the 'Main'
 * GameObject, and the rest go to the bundle managers. Update must run each frame; it drives cache
 * saving, the managers and the loader, then dispatches asset requests whose bundles have finished
 * loading. Bundle-backed asset and scene requests are grouped per bundle, so one bundle load
 * serves every waiting listener.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using ZensaRix.Util;

namespace ZensaRix.Res.Imple
{
    public class ResMgr
    {
        private static ResMgr instance = null;

        BundleDepMap depMap = new BundleDepMap();
        ResIdxMap idxMap = new ResIdxMap();
        ResLoader loader;

        ResCacheMgr cacheMgr;
        WWWFileMgr wwwMgr;
        BundleMgr bundleMgr;
        AssetBundleMgr assetMgr;
        SceneBundleMgr scnMgr;
        /// <summary>
        /// Milliseconds accumulated from frame deltas since the cache changes were last saved.
        /// </summary>
        long gc_timer = 0;
        /// <summary>
        /// Built on first use by GetAsyncLoader and indexed by channel.
        /// </summary>
        ResLoadAsync[] loadAsync;

        /// <summary>
        /// Pending bundle-backed asset requests: bundle name, then asset file name, then every
        /// listener waiting for that asset. A bundle key is present only from the first request
        /// until OnLoadBundle drains it.
        /// </summary>
        Dictionary<string, Dictionary<string, List<AssetLoadListener>>> asyncAssetMap
            = new Dictionary<string, Dictionary<string, List<AssetLoadListener>>>();
        /// <summary>
        /// Same layout for scenes; OnLoadSceneBundle drains it.
        /// </summary>
        Dictionary<string, Dictionary<string, List<SceneLoadListener>>> asyncSceneMap
            = new Dictionary<string, Dictionary<string, List<SceneLoadListener>>>();
        class AssetInfo
        {
            public string name;
            public AssetLoadListener listener;
            public AssetInfo(string name, AssetLoadListener listener)
            {
                this.name = name;
                this.listener = listener;
            }
        }

        /// <summary>
        /// funcList is the batch handed to the asset-bundle manager in UpdateCallbackList; waitList
        /// collects entries from OnLoadBundle. Because new entries go to waitList, anything queued
        /// while funcList is being enumerated leaves that list unchanged.
        /// </summary>
        List<AssetInfo> funcList = new List<AssetInfo>();
        List<AssetInfo> waitList = new List<AssetInfo>();

        public BundleDepMap BundleDepMap { get { return depMap; } }
        public ResIdxMap ResIdxMap { get { return idxMap; } }
        public ResLoader Loader { get { return loader; } }

        public ResCacheMgr CacheMgr { get { return cacheMgr; } }
        public WWWFileMgr WWWFileMgr { get { return wwwMgr; } }
        public BundleMgr BundleMgr { get { return bundleMgr; } }
        public AssetBundleMgr AssetBundleMgr { get { return assetMgr; } }
        public SceneBundleMgr SceneBundleMgr { get { return scnMgr; } }

        public ResMgr()
        {
            loader = new ResLoader(this);

            cacheMgr = new ResCacheMgr(this);
            wwwMgr = new WWWFileMgr(this);
            bundleMgr = new BundleMgr(this);
            assetMgr = new AssetBundleMgr(this);
            scnMgr = new SceneBundleMgr(this);
        }
        
        /// <summary>
        /// Creates the instance and calls Start on the first call; later calls return the same
        /// object.
        /// </summary>
        static public ResMgr GetInstance()
        {
            if(instance == null)
            {
                instance = new ResMgr();
                instance.Start();
            }
            return instance;
        }
        public void Start()
        {

        }

        public void Shutdown()
        {

        }

        /// <summary>
        /// Order matters: the managers and the loader advance first, then waitList is moved into
        /// funcList and funcList is handed to the asset-bundle manager. Entries queued by
        /// OnLoadBundle are therefore dispatched by the first UpdateWaitList and UpdateCallbackList
        /// pair that runs after them.
        /// </summary>
        public void Update()
        {
            GC_Res();

            bundleMgr.Update();
            assetMgr.Update();

            loader.Update();
            UpdateWaitList();
            UpdateCallbackList();
        }

        /// <summary>
        /// Frees unreferenced Unity assets before forcing a managed collection, and logs realtime
        /// before and after to show the cost.
        /// </summary>
        public void GC()
        {
            Util.Logger.LogWarning("ResMgr.GC  StartTiem: " + UnityEngine.Time.realtimeSinceStartup);
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            Util.Logger.LogWarning("ResMgr.GC  EndTiem: " + UnityEngine.Time.realtimeSinceStartup);
        }

        public void OnLevelLoaded()
        {
            scnMgr.OnLevelLoaded();
        }

        public void GetWWWFile(string name, WWWLoadListener listener, bool forceRemote)
        {
            if(forceRemote)
            {
                wwwMgr.GetRemoteWWWFile(name, listener);
            }
            else
            {
                wwwMgr.GetWWWFile(name, listener);
            }
        }

        public void GetBundle(string name, BundleLoadListener listener)
        {
            bundleMgr.GetBundle(name, listener);
        }

        /// <summary>
        /// useLocal loads from Resources through the given channel's ResLoadAsync. Otherwise the
        /// asset-bundle manager handles the request and the channel is ignored.
        /// </summary>
        public void GetAssetAsync(string name, AssetLoadListener listener, 
            bool useLocal, ELoadAsyncChannel channel)
        {
            if(useLocal)
            {
                AsyncGetAssetFromResources(name, listener, channel);
            }
            else
            {
                GetAssetAsyncFromAssetBundleMgr(name, listener);
            }
        }

        /// <summary>
        /// Needs a GameObject named 'Main' carrying a ResLoadAsync; if there is none, Find or
        /// GetComponent returns null and the call throws. LoadDbt has the same requirement.
        /// </summary>
        public void FindUntil(string name, float limit, AssetLoadListener listener)
        {
            ResLoadAsync asLoad = GameObject.Find("Main")
                .GetComponent<ResLoadAsync>();
            asLoad.FindUntil(name, limit, listener);
        }

        public void LoadDbt(string dbtName, AssetLoadListener listener)
        {
            ResLoadAsync asLoad = GameObject.Find("Main")
                .GetComponent<ResLoadAsync>();
            asLoad.LoadDbt(dbtName, listener);
        }

        private void GetAssetAsyncFromAssetBundleMgr(string name, AssetLoadListener listener)
        {
            assetMgr.GetAssetAsync(name, listener);
        }

        /// <summary>
        /// Groups requests per bundle. The first request for a bundle creates its entry and starts
        /// one bundle load with OnLoadBundle as the callback, and later requests for any asset in
        /// that bundle are only appended. For example, 'ui/a.prefab' then 'b.prefab', both mapped
        /// to bundle X, give one GetBundle(X) and asyncAssetMap[X] = {a.prefab:[l1],
        /// b.prefab:[l2]}.
        /// </summary>
        private void GetAssetAsyncFromBundleMgr(string name, AssetLoadListener listener)
        {
            if (string.IsNullOrEmpty(name))
            {
                Logger.LogWarning("invalid asset name");
                return;
            }

            // The index is looked up by file name only, so the directory part is dropped.
            name = Path.GetFileName(name);
            string bundName = this.ResIdxMap.GetBundle(name);
            if (string.IsNullOrEmpty(bundName))
            {
                Logger.LogWarning("no bundle for asset: " + name);
                return;
            }

            if (asyncAssetMap.ContainsKey(bundName))
            {
                Dictionary<string, List<AssetLoadListener>> assetMap = asyncAssetMap[bundName];
                if (assetMap.ContainsKey(name))
                {
                    assetMap[name].Add(listener);
                }
                else
                {
                    List<AssetLoadListener> aLis = new List<AssetLoadListener>();
                    aLis.Add(listener);
                    assetMap.Add(name, aLis);
                }
            }
            else
            {
                List<AssetLoadListener> aLis = new List<AssetLoadListener>();
                aLis.Add(listener);

                Dictionary<string, List<AssetLoadListener>> assetMap = new Dictionary<string, List<AssetLoadListener>>();
                assetMap.Add(name, aLis);

                asyncAssetMap.Add(bundName, assetMap);

                bundleMgr.GetBundle(bundName, new BundleLoadListener(this, "OnLoadBundle"));
            }
        }

        /// <summary>
        /// Resources.Load takes a path without an extension, so 'ui/icon.png' is loaded as
        /// 'ui/icon' and 'icon.png' as 'icon'. The extension is still needed to choose a fallback
        /// when the load fails, which is why a missing extension is asserted.
        /// </summary>
        private AssetRef GetAssetFromResources(string name)
        {
            string dir = Path.GetDirectoryName(name);
            string basename = Path.GetFileNameWithoutExtension(name);
            string extName = Path.GetExtension(name);
            Logger.Assert(extName != string.Empty ,
                "error! load resources mabye failed, cause no extend name found in path=" + name);

            name = dir + (dir.Length > 0 ? "/" : string.Empty) + basename;

            UnityEngine.Object obj = Resources.Load(name);
            // When the assert reports a failed load, a default object chosen by extension stands
            // in. The returned reference still carries the stripped requested name.
            if (!Logger.Assert(null != obj, "error! Resources.Load(" + name +") failed!")) {

              obj = LoadDefaultPrefab(extName);
            }
            return new AssetRefForNoneBundle(obj, name);
        }

        /// <summary>
        /// Only the exact extension '.png' selects the default texture; any other value, including
        /// '.PNG' or an empty string, selects the default prefab. Either result may be null if that
        /// default is not present in Resources.
        /// </summary>
        private UnityEngine.Object LoadDefaultPrefab(string extName) {
            UnityEngine.Object defObj = null;
            if (extName == ".png") {
              defObj = Resources.Load("Default/defaultTexture");              
              Logger.Assert(null != defObj, "error! LoadDefaultPrefab(Default/defaultTexture) failed!");
            }
            else {
              defObj = Resources.Load("Default/defaultPrefab");
              Logger.Assert(null != defObj, "error! LoadDefaultPrefab(Default/defaultPrefab) failed!");
            }

            return defObj;

        
        }
        /// <summary>
        /// Strips the extension the same way as GetAssetFromResources, then queues the load on the
        /// chosen channel's loader, which calls the listener.
        /// </summary>
        private void AsyncGetAssetFromResources(string path, AssetLoadListener listener, ELoadAsyncChannel channel)
        {
            string dir = Path.GetDirectoryName(path);
            string basename = Path.GetFileNameWithoutExtension(path);
            string extName = Path.GetExtension(path);
            path = dir + (dir.Length > 0 ? "/" : string.Empty) + basename;

            GetAsyncLoader(channel).LoadAsync(path, listener);
        }

        /// <summary>
        /// On the first call, adds two ResLoadAsync components to 'Main' and caches every
        /// ResLoadAsync on that object, including any it already had. Channel values index that
        /// array, so they must stay below its length. Later calls reuse the cached array.
        /// </summary>
        private ResLoadAsync GetAsyncLoader(ELoadAsyncChannel channel)
        {
            if(null != loadAsync)
            {
                return loadAsync[(int)channel];
            }


            GameObject mainObj = GameObject.Find("Main");
            for (int i = 0, iMax = 2; i < iMax; i++)
            {
                mainObj.AddComponent<ResLoadAsync>();
            }
            loadAsync = mainObj.GetComponents<ResLoadAsync>();

            return loadAsync[(int)channel];
        }

	    /// <summary>
	    /// Checks that the file under Assets/Resources exists with exactly this casing. The full
	    /// path is compared with ordinal string equality against the folder listing, so requesting
	    /// 'Icon.png' fails when only 'icon.png' exists, even where the file system would accept
	    /// it. Directory.GetFiles throws if the folder does not exist.
	    /// </summary>
	    private bool CheckFileExistWithCaseSensitive(string name)
	    {
		    string filePath = "Assets/Resources/" + name;
		    string filePathName = Path.GetFullPath(filePath);
		    string dir = Path.GetDirectoryName(filePathName);

		    string[] files = Directory.GetFiles(dir);

		    bool ret = false;
		    for(int i = 0, iMax = files.Length; i < iMax; i++)
		    {
			    if(files[i] == filePathName)
			    {
				    ret = true;
				    break;
			    }
		    }

		    return Logger.Assert(ret, "error! can not find file " + filePathName +
			    ", the possible reason is case sensitive");
	    }

        /// <summary>
        /// Local additive loads always use channel 1's loader.
        /// </summary>
        public void GetSceneAdditiveAsync(string name,
            SceneLoadListener listener, bool useLocal)
        {
            if(useLocal)
            {
                GetAsyncLoader(ELoadAsyncChannel.eChannel1).
                    LoadSceneAddAsync(name, listener);
            }
            else
            {
                GetSceneAdditiveUsingBundle(name, listener);
            }
        }

        /// <summary>
        /// Loads a scene additively by name directly through Unity, with no bundle lookup and no
        /// listener.
        /// </summary>
        public void GetSceneAdditive(string name)
        {
            Application.LoadLevelAdditive(name);
        }

        public void ReleaseSceneBundle(string name)
        {
        }

        public void ReleaseAssetBundle(string name)
        {
        }

        private void GetSceneAdditiveUsingBundle(string name, SceneLoadListener listenner)
        {

        }

	    /// <summary>
	    /// Local scenes load on channel 1; bundle scenes go through GetSceneAsyncUsingBundle.
	    /// </summary>
	    public void GetSceneAsync(string name, SceneLoadListener listener, bool useLocal)
	    {
		    if(useLocal)
		    {
			    GetAsyncLoader(ELoadAsyncChannel.eChannel1).
				    LoadSceneAsync(name, listener);
		    }
		    else
		    {
			    GetSceneAsyncUsingBundle(name, listener);
		    }
	    }

        /// <summary>
        /// Groups requests the same way as assets, keyed by bundle and then scene name, with
        /// OnLoadSceneBundle as the callback. Unlike the asset path, the scene name keeps its
        /// directory part. Unreleased assets are dumped only when a new bundle load starts.
        /// </summary>
        private void GetSceneAsyncUsingBundle(string name,
            SceneLoadListener listener)
        {
            if (string.IsNullOrEmpty(name))
            {
                Logger.LogWarning("invalid scene name");
                return;
            }

            string bundName = this.ResIdxMap.GetBundle(name);
            if (string.IsNullOrEmpty(bundName))
            {
                Logger.LogWarning("no bundle for scene: " + name);
                return;
            }

            if (asyncSceneMap.ContainsKey(bundName))
            {
                Dictionary<string, List<SceneLoadListener>> sceneMap = asyncSceneMap[bundName];
                if (sceneMap.ContainsKey(name))
                {
                    sceneMap[name].Add(listener);
                }
                else
                {
                    List<SceneLoadListener> sLis = new List<SceneLoadListener>();
                    sLis.Add(listener);
                    sceneMap.Add(name, sLis);
                }
            }
            else
            {
                List<SceneLoadListener> sLis = new List<SceneLoadListener>();
                sLis.Add(listener);

                Dictionary<string, List<SceneLoadListener>> sceneMap = new Dictionary<string, List<SceneLoadListener>>();
                sceneMap.Add(name, sLis);

                asyncSceneMap.Add(bundName, sceneMap);

                bundleMgr.GetBundle(bundName, new BundleLoadListener(this, "OnLoadSceneBundle"));

                //Dump unreleased asset:
                this.AssetBundleMgr.DumpUnreleasedAsset();
            }
        }


        public AssetRef GetAsset(string name, bool useLocal)
        {
            if(!useLocal)
            {
                return assetMgr.GetAsset(name);
            }

            return GetAssetFromResources(name);
        }

        public void GetScene(string name, SceneLoadListener listener)
        {
            scnMgr.GetScene(name, listener);
        }

	    internal void OnLevelLoadFinish()
	    {
		    scnMgr.OnLevelLoaded();
	    }

        /// <summary>
        /// Moves every listener waiting on the bundle to waitList, one entry per listener, so an
        /// asset with two listeners yields two entries. Removing the bundle key afterwards means a
        /// later request starts a fresh bundle load.
        /// </summary>
        private void OnLoadBundle(string name)
        {
            if (!asyncAssetMap.ContainsKey(name))
            {
                Logger.LogWarning("unknown bundle: " + name);
                return;
            }
     
            foreach(string asstName in asyncAssetMap[name].Keys)
            {
                foreach (AssetLoadListener lis in asyncAssetMap[name][asstName])
                {
                    waitList.Add(new AssetInfo(asstName, lis));
                }
            }

            asyncAssetMap.Remove(name);
           
        }

        /// <summary>
        /// Unlike assets, scene requests are handed straight to the scene manager during this call
        /// rather than queued for Update.
        /// </summary>
        private void OnLoadSceneBundle(string name)
        {
            if (!asyncSceneMap.ContainsKey(name))
            {
                Logger.LogWarning("unknown bundle: " + name);
                return;
            }

            foreach(string scnName in asyncSceneMap[name].Keys)
            {
                foreach(SceneLoadListener lis in asyncSceneMap[name][scnName])
                {
                    scnMgr.GetScene(scnName, lis);
                }
            }

            asyncSceneMap.Remove(name);
        }

        /// <summary>
        /// deltaTime is in seconds and is truncated to whole milliseconds, so at 60 fps each frame
        /// adds 16. With a threshold of 1000, the 63rd frame reaches 1008, which is strictly
        /// greater, so changes are saved and the timer restarts from 0.
        /// </summary>
        private void GC_Res()
        {
            gc_timer += (long)(UnityEngine.Time.deltaTime * 1000);
            if(gc_timer > ResDefine.GetInstance().GC_RES_TIMER)
            {
                CacheMgr.SaveChanges();
                gc_timer = 0;
            }
        } 

        private void UpdateWaitList()
        {
            if (waitList.Count <= 0) return;

            funcList.AddRange(waitList);
            waitList.Clear();
        }

        private void UpdateCallbackList()
        {
            if (funcList.Count <= 0) return;

            foreach (AssetInfo info in funcList)
            {
                assetMgr.GetAssetAsync(info.name, info.listener);
            }

            funcList.Clear();
        }
    }
}
