using ZensaRix.NetWork;
using ZensaRix.Event;
using Welvavex.Logic.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using SimpleJson;

namespace Welvavex.Logic.NetWork
{
    /// <summary>
    /// 商店
    /// </summary>
    public class arenaHandler
    {
        /// <summary>
        /// Asks for the shop list of shopType (refType 1: the paid refresh, 0: the current
        /// stock), keeps it in LocalUserData with its refresh price, then opens or redraws the
        /// shop (Event_ArenaDataChanged with the same two arguments). Without the diamonds for the
        /// refresh the event carries closeFrame, which offers the pay frame.
        /// </summary>
        public static void ShowRankList(int refType, int shopType)
        {
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSgetShopList cts = new CTSgetShopList();
            cts.Refresh = refType;
            cts.Type = shopType;
            SocketClient.ShareInstance().SendMsg(cts, (jd) =>
            {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STCgetShopList stc = new STCgetShopList();
                stc.Parse(jd);
                if (stc.code == ErrorCode.OK)
                {
                    LocalUserData.GetInstance().RefArenaShop(stc.List, shopType, stc.NextRefreshClock);
                    LocalUserData.GetInstance().UpdateShopRefreshPrice(new cellMap { id = shopType, num = stc.HandRefreshPrice });
                    IEventFactory.GetInstance().SendEvent(new Event_ArenaDataChanged(refType, shopType));
                }
                else if (stc.code == ErrorCode.MAP_PVP_BUY_TIMES_NO_DIAMOND)
                {
                    Event_ArenaDataChanged noDiamond = new Event_ArenaDataChanged(refType, shopType);
                    noDiamond.closeFrame = true;
                    IEventFactory.GetInstance().SendEvent(noDiamond);
                }
                else if (stc.code == ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_GOLD)
                {
                    UICommonUtil.OnBuyGoldByMode();
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", stc.code);
                }
            });
        }
    }
}
