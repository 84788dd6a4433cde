/*
 * Sends the request to refresh a PVP stage and handles the reply in the send callback. The screen
 * is blocked with the eDelayCard waiting state until the reply arrives, and the callback lifts the
 * block before it looks at the result code.
 */
using ZensaRix.Event;
using ZensaRix.NetWork;
using Welvavex.Logic.UData;
using ZensaRix.Util;
using ZensaRix.Db;
using Welvavex.Logic.UI.Frame;
using ZensaRix.UI;
using Welvavex.Logic.Mgr;
using Welvavex.Logic.UI;
using Welvavex.Logic.Audio.Mgr;
using SimpleJson;
using Welvavex.GameLib;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NetWork
{
    /// <summary>
    /// 卡
    /// </summary>
    public class CardHandler
    {
        /// <summary>
        /// 刷新
        /// </summary>
        public static void RefreshPvpStage(int stage_id)
        {
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSrefreshPvpStage setPack = new CTSrefreshPvpStage();
            setPack.StageID = stage_id;
            SocketClient.ShareInstance().SendMsg(setPack, (jp) =>
            {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STCrefreshPvpStage msg = new STCrefreshPvpStage();
                msg.Parse(jp);
                // OK stores the returned stage in LocalUserData, a gold shortage opens the
                // buy-gold flow, and any other code is dispatched as a nethint event carrying the
                // code.
                if (msg.code == ErrorCode.OK)
                {
                    LocalUserData.GetInstance().NetPvpstage(msg.PvpStage);
                }
                else if (msg.code == ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_GOLD)
                {
                    UICommonUtil.OnBuyGold(null, null, string.Empty);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", msg.code);
                }
            });
        }
    }
}
