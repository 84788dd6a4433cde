/*
 * Sends item sell and item use requests over the shared SocketClient and turns the replies into
 * local data updates, reward popups and UI events. MaterialSell, PropUse, PropSell and QuickSell
 * each block the screen, build a request message and pass a reply callback. The callback unblocks
 * the screen and parses the reply into the matching response type. On ErrorCode.OK it updates
 * LocalUserData or opens the gift frame, then raises Event_EquipDataChanged. On any other code it
 * dispatches "nethint" with that code. The event argument tells listeners the outcome: 1 for
 * success, -1 for failure, or the sold gold from a quick sell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;
using ZensaRix.NetWork;
using Welvavex.Logic.UData;
using ZensaRix.Event;
using Welvavex.Logic.Util;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.NetWork
{
    public class EquipmentHandler : MonoBehaviour
    {
        static Action<SimpleJson.JsonObject> FragSellResp = null;
        static Action<SimpleJson.JsonObject> MaterialSellResp = null;
        /// <summary>
        /// 碎片贩卖
        /// </summary>
        /// <param name="useData">物品数据</param>
        /// <param name="num">数量</param>
        public static void FragSell(UseAndSellData useData, int num)
        {
            List<int> ids = new List<int>();
            List<int> nums = new List<int>();
            ids.Add(9001);
            nums.Add(useData.sellNum * num);
            UICommonUtil.ForwardGetGiftFrame(ids, nums);
            throw new LogicIsObsoleteException("wst", "Clip");
        }
        /// <summary>
        /// 材料贩卖
        /// </summary>
        /// <param name="useData">物品数据</param>
        /// <param name="num">数量</param>
        public static void MaterialSell(UseAndSellData useData, int num)
        {
            // The screen stays blocked until the reply arrives, and the callback releases it
            // first, so both the OK and the error branch unblock it.
            UIUtil.BlockScreenForWaiting(true);
            CTSsellScroll ctsSellScroll = new CTSsellScroll();
            ctsSellScroll.Sid = useData.id;
            ctsSellScroll.Num = num;
            // The callback captures useData and num, so the reward shown on success is computed
            // from client-side item data, not read from the reply.
            SocketClient.ShareInstance().SendMsg(ctsSellScroll, (jd) => 
            {
                UIUtil.BlockScreenForWaiting(false);
                STCsellScroll stcObj = new STCsellScroll();
                stcObj.Parse(jd);

                if (stcObj.code == ErrorCode.OK)
                {
                    List<int> ids = new List<int>();
                    List<int> nums = new List<int>();
                    ids.Add(9001);
                    // The shown amount is the per-unit sellNum times the count sold: with sellNum
                    // 5 and num 3, the gift frame shows 15 of item 9001.
                    nums.Add(useData.sellNum * num);
                    UICommonUtil.ForwardGetGiftFrame(ids, nums);
                    // An argument of 1 marks success for listeners, and the else branch sends -1
                    // for failure.
                    IEventFactory.GetInstance().SendEvent(new Event_EquipDataChanged(1));
                }
                else
                {
                    IEventFactory.GetInstance().SendEvent(new Event_EquipDataChanged(-1));
                    // The raw server code is forwarded so the "nethint" listener can choose the
                    // message to show.
                    EventSystem.Instance().DispatchEvent("nethint", stcObj.code);
                }
            });


        }
        /// <summary>
        /// 道具使用
        /// </summary>
        /// <param name="id">物品id</param>
        /// <param name="num">数量</param>
        public static void PropUse(int id, int num)
        {
            // A zero count returns before the screen is blocked or anything is sent; negative
            // counts are not filtered here.
            if (num == 0) return;
            UIUtil.BlockScreenForWaiting(true);
            CTSuseProps tmp = new CTSuseProps();
            tmp.Id = id;
            tmp.Num = num;

            SocketClient.ShareInstance().SendMsg(tmp, (jd) => 
            {
                UIUtil.BlockScreenForWaiting(false);
                STCuseProps tmpStc = new STCuseProps();
                tmpStc.Parse(jd);
                // On success, the reply's Rewards are applied to LocalUserData before the change
                // event goes out, so the event follows the local update.
                if (tmpStc.code == ErrorCode.OK)
                {
                    //更新玩家数据
                    LocalUserData.GetInstance().UpdataPropAward(tmpStc.Rewards);
                    IEventFactory.GetInstance().SendEvent(new Event_EquipDataChanged(1));
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", tmpStc.code);
                    IEventFactory.GetInstance().SendEvent(new Event_EquipDataChanged(-1));
                }
            });
        }
        /// <summary>
        /// 碎片合成
        /// </summary>
        /// <param name="id">物品id</param>
        public static void FragChip(int id)
        {
        }
        /// <summary>
        /// 道具贩卖
        /// </summary>
        /// <param name="useData">物品数据</param>
        /// <param name="num">数量</param>
        public static void PropSell(UseAndSellData useData, int num)
        {
            UIUtil.BlockScreenForWaiting(true);
            // This request mirrors MaterialSell but uses a different message type, whose fields
            // are named Prop_id and Quantity.
            CTSsellProp ctsSellProp = new CTSsellProp();
            ctsSellProp.Prop_id = useData.id;
            ctsSellProp.Quantity = num;
            SocketClient.ShareInstance().SendMsg(ctsSellProp, (jd) =>
            {
                UIUtil.BlockScreenForWaiting(false);
                STCsellProp stcObj = new STCsellProp();
                stcObj.Parse(jd);

                if (stcObj.code == ErrorCode.OK)
                {
                    List<int> ids = new List<int>();
                    List<int> nums = new List<int>();
                    ids.Add(9001);
                    // This uses the same reward formula as MaterialSell: sellNum times num of item
                    // 9001.
                    nums.Add(useData.sellNum * num);
                    UICommonUtil.ForwardGetGiftFrame(ids, nums);
                    IEventFactory.GetInstance().SendEvent(new Event_EquipDataChanged(1));
                }
                else
                {
                    IEventFactory.GetInstance().SendEvent(new Event_EquipDataChanged(-1));
                    EventSystem.Instance().DispatchEvent("nethint", stcObj.code);
                }
            });
        }
        /// <summary>
        /// 一键出售
        /// </summary>
        public static void QuickSell()
        {
            // No fields are set on the request, so the selection of items to sell is not made on
            // this side.
            CTSsellEqpt1Key msg = new CTSsellEqpt1Key();
            UIUtil.BlockScreenForWaiting(true);
            SocketClient.ShareInstance().SendMsg(msg, (jd) => 
            {
                STCsellEqpt1Key stcObj = new STCsellEqpt1Key();
                stcObj.Parse(jd);

                UIUtil.BlockScreenForWaiting(false);
                // On success, the whole Package from the reply is passed to UpdatePackage, and
                // SoldGold replaces the usual 1 as the event argument. Listeners must therefore
                // accept values other than 1 and -1.
                if (stcObj.code == ErrorCode.OK)
                {
                    //更新玩家的包裹数据
                    LocalUserData.GetInstance().mPlayerPackageData.UpdatePackage(stcObj.Package);
                    //event: 通知界面更新出售到的金币
                    IEventFactory.GetInstance().SendEvent(new Event_EquipDataChanged(stcObj.SoldGold));
                }
                else
                {
                    // Only "nethint" is dispatched on failure, and no Event_EquipDataChanged(-1)
                    // is sent, unlike the other handlers.
                    EventSystem.Instance().DispatchEvent("nethint", stcObj.code);
                }
            });
        }
    }
}
