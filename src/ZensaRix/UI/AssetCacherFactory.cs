using System.Collections.Generic;
using ZensaRix.Res;

namespace ZensaRix.UI
{
    /// <summary>
    /// Makes the asset cacher each frame keeps its loaded assets in.
    /// </summary>
    public class AssetCacherFactory
    {
        public static IAssetCacher CreateInstance()
        {
            return new AssetCacher();
        }

        /// <summary>
        /// Holds one reference on each registered asset until it is released by name, or all of
        /// them when no name is given.
        /// </summary>
        class AssetCacher : IAssetCacher
        {
            Dictionary<string, AssetRef> assets = new Dictionary<string, AssetRef>();

            public void Register(string name, AssetRef asset)
            {
                Release(name);
                asset.AddRef();
                assets[name] = asset;
            }

            public void Release(string name = null)
            {
                if (null == name)
                {
                    foreach (AssetRef asset in assets.Values)
                    {
                        asset.Release();
                    }
                    assets.Clear();
                    return;
                }
                AssetRef one;
                if (assets.TryGetValue(name, out one))
                {
                    assets.Remove(name);
                    one.Release();
                }
            }
        }
    }
}
