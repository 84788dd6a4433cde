/*
 * Maps Unity's Application.internetReachability to ENetType. Carrier data becomes mobile and local
 * area network becomes Wi-Fi. Not reachable, or any other value, stays eNoUsableNet.
 */
using UnityEngine;
using ZensaRix.Util;

namespace ZensaRix.NetWork.Impl
{
    public class NetChkrIOS : NetChkrPlatBase
    {
        public NetChkrIOS():base()
        {
        }

		public override ENetType GetNetType()
		{
			ENetType type = ENetType.eNoUsableNet;
			switch(Application.internetReachability)
			{
			case NetworkReachability.NotReachable:
				type = ENetType.eNoUsableNet;
				break;
			case NetworkReachability.ReachableViaCarrierDataNetwork:
				type = ENetType.eMobileNet;
				break;
			case NetworkReachability.ReachableViaLocalAreaNetwork:
				type = ENetType.eWifi;
				break;
			}
			return type;
		}
    }
}
