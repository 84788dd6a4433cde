using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Res.Imple;
using ZensaRix.Util;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res
{
    /// <summary>
    /// Bundles that frames and loaders take assets from (3D heroes, teaching effects, story
    /// animations, battle scenes). A bundle is the file "bundleName.bundle" in the local resource
    /// folder, opened on first use and kept until UnloadBundle. The callback comes on the next
    /// frame with the asset's name and the asset, or null when the bundle or asset is missing.
    /// </summary>
    public class DownloadManager
    {
        public const string BUNDLE_EXT = ".bundle";

        private static DownloadManager instance = null;

        private Dictionary<string, AssetBundle> bundleMap = new Dictionary<string, AssetBundle>();

        public static DownloadManager Instance
        {
            get
            {
                if (null == instance)
                {
                    instance = new DownloadManager();
                }
                return instance;
            }
        }

        public void LoadBundle(string assetName, string bundleName, Void_Str_Obj cb)
        {
            RunCoroutine.Run(DoLoadBundle(assetName, bundleName, cb));
        }

        public void UnloadBundle(string bundleName)
        {
            AssetBundle bundle;
            if (string.IsNullOrEmpty(bundleName) || !bundleMap.TryGetValue(bundleName, out bundle))
            {
                return;
            }

            bundleMap.Remove(bundleName);
            if (null != bundle)
            {
                bundle.Unload(false);
            }
        }

        private IEnumerator DoLoadBundle(string assetName, string bundleName, Void_Str_Obj cb)
        {
            yield return null;

            object asset = null;
            AssetBundle bundle = GetBundle(bundleName);
            if (null != bundle && !string.IsNullOrEmpty(assetName))
            {
                asset = bundle.Load(assetName);
            }
            if (null == asset)
            {
                Logger.LogWarning("error! DownloadManager: no asset " + assetName + " in bundle " + bundleName);
            }

            if (null != cb)
            {
                cb(assetName, asset);
            }
        }

        private AssetBundle GetBundle(string bundleName)
        {
            if (string.IsNullOrEmpty(bundleName))
            {
                return null;
            }

            AssetBundle bundle;
            if (bundleMap.TryGetValue(bundleName, out bundle) && null != bundle)
            {
                return bundle;
            }

            string path = IResFact.Inst().GetResPath(EResPathType.eLocal) + "/" + bundleName + BUNDLE_EXT;
            bundle = AssetBundle.CreateFromFile(path);
            if (null != bundle)
            {
                bundleMap[bundleName] = bundle;
            }
            return bundle;
        }
    }
}
