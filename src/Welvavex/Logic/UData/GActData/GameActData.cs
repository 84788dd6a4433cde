/*
 * Fetches from the server which activity types are currently open and answers per-type openness
 * queries from that list. On a failed reply the error code is dispatched as a "nethint" event, the
 * stored list is left as it was and the callback is not invoked.
 */
using UnityEngine;
using System.Collections.Generic;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.Db;
using ZensaRix.Util;
using ZensaRix.Event;
using Welvavex.Logic.UData.GActData;

namespace Welvavex.Logic.UData.GActData
{
    public partial class GameActData
    {
        #region Vaild Activity Type
        ///////获取可用活动/////
        private List<int> vaildActList = null;

        public void GetVaildActivityType(Void_Void getEndCb)
        {
            SocketClientFactory.GetInstance().SendMsg(new CTSgetValidActivityType(), jo =>
            {
                STCgetValidActivityType stc = new STCgetValidActivityType();
                stc.Parse(jo);
                if (stc.code != ErrorCode.OK)
                {
                    EventSystem.Instance().DispatchEvent("nethint", stc.code);
                    return;
                }
                if (vaildActList == null)
                {
                    vaildActList = new List<int>();
                }
                else
                {
                    vaildActList.Clear();
                }
                // After this the field refers to the Types list of the parsed reply.
                vaildActList = stc.Types;
                // getEndCb may be null; it runs only after the new list is stored.
                if (getEndCb != null)
                {
                    getEndCb();
                }
            });

        }

        /// <summary>
        /// 判断活动是否开放
        /// </summary>
        /// <param name="actType"></param>
        /// <returns> ture:开放活动  false:关闭活动</returns>
        public bool IsActVaild(EActivityType actType)
        {
            if (vaildActList == null)
            {
                // Before any successful reply every activity counts as open; afterwards only the
                // listed types do.
                return true;
            }
            return vaildActList.Contains((int)actType);
        }
        #endregion



    }
}
