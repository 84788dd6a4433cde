/*
 * Android network checker. Start gets the current Unity activity through JNI and makes sure the
 * "Main" GameObject carries a NetChkrMono to hold results. GetNetType asks the activity to run a
 * Java network check on its UI thread, then maps the integer last stored in NetChkrMono to an
 * ENetType. The check is posted to another thread, so the value read may come from an earlier
 * check rather than this call's. Start must run before GetNetType, because both activity and
 * monoHandle are set there.
 */
using UnityEngine;
using ZensaRix.Util;

namespace ZensaRix.NetWork.Impl
{
    public class NetChkrAnd : NetChkrPlatBase
    {
        private AndroidJavaObject activity = null;
        private NetChkrMono monoHandle;

		public NetChkrAnd():base()
		{
		}

        public override void Start()
        {
            // 利用java检测net
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activity = jc.GetStatic<AndroidJavaObject>("currentActivity");

            GameObject mainGo = GameObject.Find("Main");
            if (null == mainGo)
            {
                Logger.Assert(false, "error! not found Main Go in Scene!");
                return;
            }

            // Reuses an existing NetChkrMono on "Main" so that only one receiver holds the network
            // code.
            monoHandle = mainGo.GetComponent<NetChkrMono>();
            if (null == monoHandle)
                monoHandle = mainGo.AddComponent<NetChkrMono>();
        }

        public override ENetType GetNetType()
        {
            ENetType type = ENetType.eNoUsableNet;
            activity.Call("runOnUiThread", new AndroidJavaRunnable(runOnUiThread));
            switch(monoHandle.netType)
            {
                case 0:
                    type = ENetType.eNoUsableNet;
                    break;
                case 1:
                    type = ENetType.eWifi;
                    break;
                case 2:
                    type = ENetType.eMobileNet;
                    break;
                // Codes outside 0 to 2 log an assertion and fall back to eNoUsableNet.
                default:
                    Logger.Assert(false, "error! unknown netType=" + monoHandle.netType);
                    break;
            }
            return type;
        }

        private void runOnUiThread()
        {
            using (AndroidJavaObject detecter = new AndroidJavaObject("com.example.checknetstage.NetworkChecker"))
            {

                if (null != detecter)
                {
                    detecter.Call("isNetworkConnected", activity);
                }
            }
        }
    }
}
