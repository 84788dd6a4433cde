/*
 * Editor checker that keeps the base behaviour, so GetNetType always reports Wi-Fi.
 */
using UnityEngine;
using ZensaRix.NetWork;
using ZensaRix.Util;

namespace ZensaRix.NetWork.Impl
{
    public class NetChkrEditor : NetChkrPlatBase
    {
		public NetChkrEditor():base()
		{
		}
    }
}
