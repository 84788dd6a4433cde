/*
 * GetAsset reduces a path to its bare file name and finds the bundle through owner.ResIdxMap. It
 * then opens that bundle from the path owner.CacheMgr gives, loads the object and keeps one
 * AssetRefForBundle per name. That ref's OnFree calls back into OnAssetFree, which drops the ref
 * and unloads its bundle once no other live ref names it. GetAssetAsync only queues, so Update
 * must keep being called or listeners are never answered.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ZensaRix.Util;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res.Imple
{
    /// <summary>
    /// Assets taken from bundles that are already in the local cache. The bundle of an asset comes
    /// from the index map (keyed by bare file name); a bundle is opened on its first asset and
    /// unloaded when its last asset is freed. Async requests are answered on the next Update.
    /// </summary>
    public class AssetBundleMgr
    {
        private ResMgr owner;

        private Dictionary<string, AssetBundle> bundleMap = new Dictionary<string, AssetBundle>();
        /// <summary>
        /// Keyed by file name with extension, so "ui/icon.png" and "fx/icon.png" share one entry
        /// and one asset.
        /// </summary>
        private Dictionary<string, AssetRefForBundle> assetMap = new Dictionary<string, AssetRefForBundle>();

        /// <summary>
        /// Pending requests in arrival order. The same name may be queued twice, and each listener
        /// still gets its own callback.
        /// </summary>
        private List<KeyValuePair<string, AssetLoadListener>> asyncList = new List<KeyValuePair<string, AssetLoadListener>>();

        public AssetBundleMgr(ResMgr owner)
        {
            this.owner = owner;
        }

        public void Update()
        {
            if (asyncList.Count <= 0)
            {
                return;
            }

            // The queue is copied and cleared before invoking, so a listener that calls
            // GetAssetAsync is queued for the next Update instead of altering the list being
            // iterated. A failed load still calls its listener, with a null asset.
            var list = new List<KeyValuePair<string, AssetLoadListener>>(asyncList);
            asyncList.Clear();
            foreach (var req in list)
            {
                req.Value.Invoke(req.Key, GetAsset(req.Key));
            }
        }

        public void GetAssetAsync(string name, AssetLoadListener listener)
        {
            if (listener == null)
            {
                Logger.LogWarning("listener is null");
                return;
            }
            asyncList.Add(new KeyValuePair<string, AssetLoadListener>(name, listener));
        }

        /// <summary>
        /// Null when the name is in no bundle or its bundle cannot be opened.
        /// </summary>
        public AssetRef GetAsset(string name)
        {
            // "Prefabs/Hero.prefab" becomes "Hero.prefab". A null name, or one ending in a
            // separator, gives an empty or null result and is rejected.
            string assetName = Path.GetFileName(name);
            if (string.IsNullOrEmpty(assetName))
            {
                Logger.LogWarning("invalid asset name");
                return null;
            }

            AssetRefForBundle aRef;
            if (assetMap.TryGetValue(assetName, out aRef))
            {
                return aRef;
            }

            string bundName = owner.ResIdxMap.GetBundle(assetName);
            if (string.IsNullOrEmpty(bundName))
            {
                Logger.LogWarning("no bundle for asset: " + assetName);
                return null;
            }

            AssetBundle bundle = GetBundle(bundName);
            if (bundle == null)
            {
                return null;
            }

            // Objects inside the bundle are loaded by name without extension, so "Hero.prefab"
            // loads "Hero". The bundle stays in bundleMap even when this load fails.
            UnityEngine.Object obj = bundle.Load(Path.GetFileNameWithoutExtension(assetName));
            if (obj == null)
            {
                Logger.LogWarning("asset not in bundle: " + assetName + " : " + bundName);
                return null;
            }

            aRef = new AssetRefForBundle(this, obj, assetName, bundName);
            assetMap.Add(assetName, aRef);
            return aRef;
        }

        /// <summary>
        /// Logs every bundle asset still referenced.
        /// </summary>
        public void DumpUnreleasedAsset()
        {
            foreach (var aRef in assetMap.Values)
            {
                if (aRef.RefCount > 0)
                {
                    Logger.LogWarning("unreleased asset: " + aRef.Name + " (" + aRef.RefCount + ") in " + aRef.BundleName);
                }
            }
        }

        private AssetBundle GetBundle(string bundName)
        {
            AssetBundle bundle;
            if (bundleMap.TryGetValue(bundName, out bundle))
            {
                return bundle;
            }

            ResCacheMgr cacheMgr = owner.CacheMgr;
            // Only the local cache is read, and nothing is downloaded here, so a bundle that is
            // not in the cache yields null.
            bundle = AssetBundle.CreateFromFile(cacheMgr.GetFilePath(cacheMgr.LocalFilePath(bundName), bundName));
            if (bundle == null)
            {
                Logger.LogWarning("bundle is not in local file system: " + bundName);
                return null;
            }

            bundleMap.Add(bundName, bundle);
            return bundle;
        }

        private void OnAssetFree(AssetRefForBundle aRef)
        {
            assetMap.Remove(aRef.Name);

            // The ref was removed first, so this scan sees only other live assets; one survivor
            // from the same bundle keeps that bundle open.
            foreach (var other in assetMap.Values)
            {
                if (other.BundleName == aRef.BundleName)
                {
                    return;
                }
            }

            AssetBundle bundle;
            if (bundleMap.TryGetValue(aRef.BundleName, out bundle))
            {
                // Unload(false) frees the bundle's data but leaves objects already loaded from it
                // in memory, so those objects stay usable.
                bundle.Unload(false);
                bundleMap.Remove(aRef.BundleName);
            }
        }

        private class AssetRefForBundle : AssetRef
        {
            private AssetBundleMgr mgr;
            private string bundleName;

            public AssetRefForBundle(AssetBundleMgr mgr, UnityEngine.Object asset, string name, string bundleName)
                : base(asset, name)
            {
                this.mgr = mgr;
                this.bundleName = bundleName;
            }

            public string BundleName
            {
                get { return bundleName; }
            }

            /// <summary>
            /// Routes the base class's free notification to the manager that created this ref.
            /// </summary>
            protected override void OnFree()
            {
                mgr.OnAssetFree(this);
            }
        }
    }
}
