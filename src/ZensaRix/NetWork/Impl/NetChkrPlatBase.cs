/*
 * Base for the platform network checkers. Subclasses override GetNetType, and IsNetSwitched
 * compares its reading with lastAvailType, the last usable type seen, to report a change between
 * Wi-Fi and mobile data. Reset forgets that type, so the next usable reading becomes the new
 * baseline rather than counting as a switch.
 */
using UnityEngine;
using ZensaRix.Util;
using System.Net.NetworkInformation;

namespace ZensaRix.NetWork.Impl
{
    public abstract class NetChkrPlatBase
    {
        protected NetChkrPlatBase()
        {
        }

        /// <summary>
        /// Only usable types are stored here; eNoUsableNet means no baseline yet.
        /// </summary>
        protected ENetType lastAvailType = ENetType.eNoUsableNet;

        /// <summary>
        /// 子类中请调用此重写的函数
        /// </summary>
        public virtual void Start()
        {
        }

        public virtual void Reset()
        {
            lastAvailType = ENetType.eNoUsableNet;
            Logger.LogWarning("ZZZZZ NetChkrIOS.Reset" );
        }

        #region 待调用接口
        public virtual bool IsNetUsable()
        {
            return ENetType.eNoUsableNet != GetNetType();
        }

        /// <summary>
        /// 网络状态被切换返回true.false
        /// </summary>
        /// <returns></returns>
        public virtual bool IsNetSwitched()
        {
            ENetType curNetType = GetNetType();
            // Losing the network leaves the baseline unchanged. So Wi-Fi, then no network, then
            // mobile still reports one switch when mobile appears.
            if (ENetType.eNoUsableNet == curNetType)
            {
                Logger.LogWarning("ZZZZZ NetChkrIOS.IsNetSwitched =false: ENetType.eNoUsableNet == curNetType" );
                return false;       // 以新的为准，无网络时返回false，等有网时重置为wifi或2g,3G
            }

            // Example: the first call after Reset sees eWifi, stores it and returns false. A later
            // eMobileNet reading returns true once and becomes the new baseline, so the next
            // mobile reading returns false.
            if (ENetType.eNoUsableNet == lastAvailType)
            {
                lastAvailType = curNetType;
                Logger.LogWarning("ZZZZZ NetChkrIOS.IsNetSwitched =false: ENetType.eNoUsableNet == lastAvailType" );
                return false;       // 无网时,如果curNetType改变，返回false表示可用
            }

            if (lastAvailType != curNetType && ENetType.eNoUsableNet != curNetType)
            {
                Logger.LogWarning("ZZZZZ NetChkrIOS.IsNetSwitched =true:" + lastAvailType.ToString()
                    + " != " + curNetType.ToString());
                // 返回1次true后myNetType会更新，再次调用该方法会进入ENetType.eNoUsableNet == lastAvailType
                // 也只会返回1次true
                lastAvailType = curNetType;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Subclasses that don't override this always report Wi-Fi, so they never see a switch.
        /// </summary>
        public virtual ENetType GetNetType()
        {
            return ENetType.eWifi;
        }
        #endregion

    }
}
