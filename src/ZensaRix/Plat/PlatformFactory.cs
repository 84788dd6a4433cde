using UnityEngine;
using ZensaRix.Plat.Impl;
using ZensaRix.Platform.JP;

namespace ZensaRix.Plat
{
    /// <summary>
    /// Hands out the one platform of the game, made on first use: the JP store platform
    /// (Platform_JP, the QuaviNex SDK with the Google store) on Android, the store-less
    /// Platform_None elsewhere (editor, desktop).
    /// </summary>
    public class PlatformFactory
    {
        private static IPlatform inst = null;

        public static IPlatform GetInstance()
        {
            if (null == inst)
            {
                if (Application.platform == RuntimePlatform.Android)
                    inst = new Platform_JP();
                else
                    inst = new Platform_None();
            }
            return inst;
        }
    }
}
