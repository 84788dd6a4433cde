/*
 * Network checker front end. Start picks a platform checker from Application.platform.
 * IsNetAvailable reports false exactly when that checker sees the network type switch, and
 * CanSendMsg uses that answer to decide whether a message may go out. Messages refused while the
 * network is unavailable can be queued in cacheMsg, at most one per route, and later copied out,
 * removed or cleared. Start must be called before IsNetAvailable or CanSendMsg, since both use
 * platBase.
 */
using UnityEngine;
using ZensaRix.Util;
using System.Collections.Generic;
using ZensaRix.Event;
using ZensaRix.Time;

namespace ZensaRix.NetWork.Impl
{
    public class NetChkrImp : NetChkr
    {
        private NetChkrPlatBase platBase;

        private List<object> cacheMsg = new List<object>();

		public NetChkrImp():base()
		{
		}

        public void Start()
        {
            switch(Application.platform)
            {
                case RuntimePlatform.Android:
                    platBase = new NetChkrAnd();
                    Logger.LogWarning("ZZZZZ NetChkrImp.Start new NetChkrAnd ");
                    break;
                case RuntimePlatform.IPhonePlayer:
                    platBase = new NetChkrIOS();
                    Logger.LogWarning("ZZZZZ NetChkrImp.Start new NetChkrIOS ");
                    break;
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.OSXEditor:
                    platBase = new NetChkrEditor();
                    Logger.LogWarning("ZZZZZ NetChkrImp.Start new NetChkrEditor ");
                    break;
                // On any other platform platBase stays null; Reset checks for that.
                default:
                    Logger.LogWarning("error! unknown platform =" + Application.platform.ToString());
                    break;
            }
        }

        /// <summary>
        /// Only empties the message queue and keeps the platform baseline; Reset does the opposite.
        /// </summary>
        public void ShutDown()
        {
			cacheMsg.Clear();
			Logger.LogWarning("ZZZZZ NetChkrImp.ShutDown" );
        }

        public void Reset()
        {
            if (platBase != null)
                platBase.Reset();
            Logger.LogWarning("ZZZZZ NetChkrImp.Reset" );
        }

        public bool IsNetAvailable()
        {
            // A switch between Wi-Fi and mobile reads as unavailable even though the new network
            // works. No network at all reads as available, because IsNetSwitched returns false in
            // that case.
            bool available = !platBase.IsNetSwitched();
            Logger.LogWarning("ZZZZZ NetChkrImp.IsNetAvailable = " + available );
            return available;
        }

        public bool CanSendMsg(object obj, bool cache)
        {
            if (IsNetAvailable())
            {
				Logger.LogWarning("ZZZZZ NetChkrImp.CanSendMsg.IsNetAvailable = true" );
                return true;
            }
            // On refusal the message is queued only when cache is true, but the socket client is
            // disconnected either way.
            if (cache)
                AddCacheMsg(obj);
			SocketClientFactory.GetInstance().DisconnectServer();
            Logger.LogWarning("ZZZZZ NetChkrImp.CanSendMsg returen = false" );
            return false;
        }

        public List<object> GetCachedMsgCpy()
        {
            // Returns a copy so callers can loop over it while calling RemoveCachedMsg on the live
            // list.
            return new List<object>(cacheMsg);
        }

        public void ClearCachedMsg()
        {
            cacheMsg.Clear();
            Logger.LogWarning("ZZZZZ NetChkrImp.ClearCachedMsg" );
        }

        public void AddCacheMsg(object obj)
        {
            // obj must be a CachedMsgData, or the cast throws; a null obj casts to null and
            // returns here.
            CachedMsgData msgData = (CachedMsgData)obj;
            if(null == msgData)
                return;
            // A message whose route is already queued is dropped. For example, two refused sends
            // to the same route keep only the first one.
            for (int i = 0, length = cacheMsg.Count; i < length; ++i)
            {
                if (IsSameMsg(obj, cacheMsg[i]))
                {
                    return;
                }
            }
            cacheMsg.Add(obj);
            Logger.LogWarning("ZZZZZ NetChkrImp.AddCacheMsg =" + msgData.msgObj.route );
        }

        public void RemoveCachedMsg(object obj)
        {
            for (int i = 0, length = cacheMsg.Count; i < length; ++i)
            {
                if (!IsSameMsg(obj, cacheMsg[i]))
                    continue;
                // Stopping right after RemoveAt matters, because length was taken before the
                // removal and further steps would index past the shortened list.
                cacheMsg.RemoveAt(i);
                break;
            }
        }

		public void RemoveCachedMsg(string route)
		{
			for (int i = 0, length = cacheMsg.Count; i < length; ++i)
			{
				if (!IsSameMsg(route, cacheMsg[i]))
					continue;
				cacheMsg.RemoveAt(i);
				break;
			}
			Logger.LogWarning("ZZZZZ NetChkrFact.Inst ().RemoveCachedMsg = " + route);
		}

        /// <summary>
        /// Two messages count as the same when their route strings are equal; the other fields of
        /// CachedMsgData are not compared.
        /// </summary>
        public bool IsSameMsg(object msg1, object msg2)
        {
            CachedMsgData formerMsg = (CachedMsgData)msg1;
            string route1 = formerMsg.msgObj.route;

            CachedMsgData latterMsg = (CachedMsgData)msg2;
            string route2 = latterMsg.msgObj.route;

			return route1 == route2;
        }

		/// <summary>
		/// Route-only variant, used when removing by route string.
		/// </summary>
		public bool IsSameMsg(string route, object msg1)
		{
			CachedMsgData formerMsg = (CachedMsgData)msg1;
			string route1 = formerMsg.msgObj.route;
			
			return route1 == route;
		}
    }
}
