/*
 * Extends the shared pay frame into the Japanese store screen. It shows the diamond balance and
 * lists the shop products, and it handles the buttons for order history, a JS web view, age
 * limits, two legal notice pages, VIP gift boxes and product purchase. OnActive attaches the
 * handlers to GUIEventMgr and to the diamond-update event, and OnDeactive removes the same set, so
 * the two lists must stay paired. A product purchase first asks the server for an order; only when
 * that succeeds does it start the platform store purchase and hand the order to PaymentFactory.
 * VIP boxes are bought through a separate server message, and on success their grid cell is marked
 * as taken.
 */
using UnityEngine;
using UnityEngine.UI;
using ZensaRix.UI;
using ZensaRix.Db;
using Welvavex.Logic.Util;
using Welvavex.Logic.UData;
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.Plat;
using ZensaRix.NetWork;
using Welvavex.Logic.Audio;
using System.Collections.Generic;
using System;
using ZensaRix.Util;
using Welvavex.Logic.Pay;

namespace Welvavex.Logic.UI.Frame
{
    public class PayFrameJP : PayFrame
    {
        public PayFrameJP(int id) : base(id)
        {
        }

        public override void OnActive()
        {
            base.OnActive();

            // While the frame is open, later balance changes keep the diamond labels current
            // through this event.
            IEventFactory.GetInstance().RegisterEvent(Event_UpdateDiamondPrivilege.ID, ShowDiamond);

            // Each += here has a matching -= in OnDeactive; if one is left out, that handler stays
            // attached after closing and runs twice after the next activation.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOrderHistory] += OnOrderHistory;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGMPayJP] += OnGMPayJP;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eAge] += OnAge;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSoftwareMoneyLaw] += OnSoftwareMoneyLaw;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFundCloseLaw] += OnFundCloseLaw;

            // ShowDiamond ignores its argument, so calling it with null fills the labels once when
            // the frame opens.
            ShowDiamond(null);
        }

        public override void OnDeactive()
        {
            IEventFactory.GetInstance().UnregisterEvent(Event_UpdateDiamondPrivilege.ID, ShowDiamond);

            GUIEventMgr.funcs[(int)GUIFrameEventID.eOrderHistory] -= OnOrderHistory;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGMPayJP] -= OnGMPayJP;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eAge] -= OnAge;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSoftwareMoneyLaw] -= OnSoftwareMoneyLaw;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFundCloseLaw] -= OnFundCloseLaw;
            // The handlers are removed before the base deactivation runs, which is the reverse of
            // OnActive's order.
            base.OnDeactive();
        }
        void OnOrderHistory(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.ePayRecordsFrame);
        }

        void OnGMPayJP(GameObject go, UnityEngine.Object obj, string command)
        {
            UICommonUtil.OpenWebViewJS();
        }

        void OnAge(GameObject go, UnityEngine.Object obj, string command)
        {
            // Age_group chooses one of three messages, and only the last one reads the birthday.
            // The birthday must be at least 10 characters long, with the year at 0–3, the month at
            // 5–6 and the day at 8–9, or Substring throws.
            int ageGroup = PaymentData.GetInstance().Age_group;
            string birthday = PaymentData.GetInstance().Birthday;
            if (ageGroup == (int)eAgeGroup.group_0)
            {
                MessageBox.Show(MLangMgr.Inst().GetText((int)EMLan.ePayJpAge1), EMsgBoxType.eOkBtn);
            }
            else if (ageGroup == (int)eAgeGroup.group_3)
            {
                MessageBox.Show(MLangMgr.Inst().GetText((int)EMLan.ePayJpAge2), EMsgBoxType.eOkBtn);
            }
            else
            {
                MessageBox.Show(MLangMgr.Inst().GetTextById((int)EMLan.ePayJpAge3,
                    birthday.Substring(0, 4),
                    birthday.Substring(5, 2),
                    birthday.Substring(8, 2)
                    ), EMsgBoxType.eOkBtn);
            }
        }

        void OnSoftwareMoneyLaw(GameObject go, UnityEngine.Object obj, string command)
        {
            // Both legal pages read their web address from the game_state field of the config row
            // keyed by that page's eWebUrlType value.
            var data = config_info.GetDataById((int)eWebUrlType.eSoftwareMoneyLaw);
            UICommonUtil.OpenWebView(data.game_state);
        }
        void OnFundCloseLaw(GameObject go, UnityEngine.Object obj, string command)
        {
            var data = config_info.GetDataById((int)eWebUrlType.eFundCloseLaw);
            UICommonUtil.OpenWebView(data.game_state);
        }

        protected override void OnBuyVipBox(GameObject go, UnityEngine.Object obj, string command)
        {
            int vip = 0;
            // command holds the VIP level of the clicked box. A non-numeric value, or a level with
            // no box data, stops the method after an assert.
            if (!int.TryParse(command, out vip))
            {
                Logger.Assert(false, "Error: command(vip level) convert int error ; command=" + command);
                return;
            }

            VipBoxData vipBoxData = VIPData.GetInstance().GetVipBoxByVipLevel(vip);
            if (vipBoxData == null)
            {
                Logger.Assert(false, "Error: VipBoxData is null vip level=" + command);
                return;
            }
            // The title fills the box-button message with the currency name, the price, the gift
            // name and a count of 1.
            string title = MLangMgr.Inst().GetTextById((int)EMLan.eVipBoxButtonMessage,MLangMgr.Inst().GetText(vipBoxData.BoxData.gift_currency),vipBoxData.BoxData.gift_price.ToString(),MLangMgr.Inst().GetText(vipBoxData.BoxData.gift_name),1.ToString());


            string content = MLangMgr.Inst().GetTextById((int)EMLan.ePayOrderSeveralYenCanBuy, 
                vipBoxData.BoxData.gift_price.ToString(), 
                MLangMgr.Inst().GetText((int)EMLan.eYen));  


            // The server request is sent only when the player confirms. From sending until the
            // reply arrives, the screen stays blocked.
            UICommonUtil.ShowMessageBoxJP(title, content, () =>
            {
                UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
                CTSbuyVipGift tempMsg = new CTSbuyVipGift();
                tempMsg.Level = vip;
                SocketClient.ShareInstance().SendMsg(tempMsg, (SimpleJson.JsonObject jd) =>
                {
                    // The block is lifted first, so every reply branch leaves the screen usable.
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    STCbuyVipGift stcdata = new STCbuyVipGift();
                    stcdata.Parse(jd);
                    if (stcdata.code == ErrorCode.OK)
                    {
                        List<int> ids = new List<int>();
                        List<int> nums = new List<int>();
                        // On success the box contents are read into two parallel lists, so ids[i]
                        // goes with nums[i]. They are shown in the gift frame, and then the box
                        // stage for this level is set to taken.
                        VIPData.GetInstance().GetVipBoxGiftByVipLevel(vip, ids, nums);

                        string title1 = MLangMgr.Inst().GetText((int)EMLan.GiftFrameTitle);
                        UICommonUtil.ShowAndForwareGiftFrame(ids, nums, false, title1);

                        VIPData.GetInstance().UpdateVipBoxStage(vip, true);

                        // gameList is keyed by VIP level. Enabling the two take sprites marks the
                        // existing cell as taken without rebuilding the list.
                        if (gameList.ContainsKey(vip))
                        {
                            gameList[vip].transform.FindChild("background/take2").GetComponent<UISprite>().enabled = true;
                            gameList[vip].transform.FindChild("background/take3").GetComponent<UISprite>().enabled = true;
                        }
                        else
                        {
                            Logger.Assert(false, "Error:gameList not Contains vip,vip=" + vip.ToString());
                        }
                    }
                    else if (stcdata.code == ErrorCode.MAP_PVP_BUY_TIMES_NO_DIAMOND)
                    {
                        // When diamonds run short, confirming this box calls the head-button
                        // handler with "1".
                        MessageBox.Show(MLangMgr.Inst().GetText(70179), EMsgBoxType.eOkAndCancelBtn, () =>
                        {
                            OnClickHeadBtn(null, null, 1.ToString()); //跳转到钻石购买
                        });
                    }
                    else
                    {
                        // Any other error code is passed on as a nethint event.
                        EventSystem.Instance().DispatchEvent("nethint", stcdata.code);
                    }
                });
            },true);

        } 


        protected override void UpdataUIList()
        {
            // The month and week cards are appended to this tab's products before sorting, so they
            // are ordered together with the rest.
            List<Product> shops = PaymentFactory.GetInstance().GetProductsbyTab(tab);//获得该页所有商品
            if (shops == null)
            {
                Logger.Assert(false, "Error: PayFrame.cs curShow is null,shop list is null");
                return;
            }

            AddendShopToList(shops, (int)DIAMOND_TABLE.eMonthCard);//添加月卡
            AddendShopToList(shops, (int)DIAMOND_TABLE.eWeekCard);//添加周卡

            shops.Sort(SortProduct); //产品排序

            foreach (var shop in shops)
            {

                AddItem("UI/Prefab/Layer_Background/Pay_Item.prefab", shop, ReFreshPay);

            }

            Product cpProduct = new Product();
            // An odd product count gets one empty placeholder cell, which ReFreshCP hides. For
            // example, 5 products become 6 cells. An empty list gets no placeholder.
            if (shops.Count != 0 && shops.Count % 2 != 0)
            {
                AddItem("UI/Prefab/Layer_Background/Pay_Item.prefab", cpProduct, ReFreshCP);//占位格        

            }

            Product btnItem = new Product();
            // The button prefab always comes last, after the products and any placeholder.
            // ReFreshBtn leaves that cell as the prefab built it.
            AddItem("UI/Prefab/Layer_Background/PayFrameBtn.prefab", btnItem, ReFreshBtn);

            CenterListerCamera(); //居中
        }

        void ReFreshCP(GridContentUserData userData, GameObject cell)
        {
            cell.SetActive(false);
        }
        void ReFreshBtn(GridContentUserData userData, GameObject cell)
        {

        }


        protected override void BuyProduct(GameObject go, UnityEngine.Object obj, string command)
        {
            // When purchases are switched off in the current game config, every product is refused
            // before the command is even parsed.
            if(LocalUserData.GetInstance().currGameConfig.purchase == (int)ePurchaseControl.eClose)
            {
                MessageBox.Show(LocalUserData.GetInstance().PurchaseMessage, EMsgBoxType.eOkBtn);
                return;
            }
            Logger.LogMsg("=========buy log:star");

            int goodid = 0;
            if (!int.TryParse(command, out goodid))
            {
                Logger.Assert(false, "Error: click shop item,gooodid is not num。command=" + command);
                return;
            }

            // command is the shop_info_ios id. The row's product_id is what the server and the
            // platform store receive.
            var shop = shop_info_ios.GetDataById(goodid);
            if (shop == null)
            {
                Logger.Assert(false, "Error:  shop_info_ios.GetDataById (goodid) is null,goodid=" + command);
                return;
            }

            // Month cards alone pass three checks first: the feature unlock, the remaining days
            // and a confirmation dialog.
            if (shop.tab == (int)DIAMOND_TABLE.eMonthCard)
            {
                // 如果商店月卡没有解锁
                if (!Formula_cs.IsFeatureUnlock(EHomeFeature.eBuyMonthCard))
                {
                    feature_unlock_info.feature_unlock_info_data unlockData = feature_unlock_info.GetDataById((int)EHomeFeature.eBuyMonthCard);
                    // The lock message names the map and the position of the story stage that is
                    // stored as the feature's unlock level.
                    string stag = Formula_cs.GetPVEStoryById(unlockData.unlock_level).map_id.ToString();
                    string level = Formula_cs.GetPVEStoryById(unlockData.unlock_level).pos_id.ToString();

                    string msg2 = MLangMgr.Inst().GetTextById((int)EMLan.eCardThreeCanNotCover, stag, level);
                    MessageBox.Show(msg2, EMsgBoxType.eOkBtn);
                    return;
                }
                // 如果月卡还有三天大于三天
                if (UserBuyData.GetInstance().MonthHasDay > 3)
                {
                    string msgtext = MLangMgr.Inst().GetText((int)EMLan.eMonthCard);
                    MessageBox.Show(MLangMgr.Inst().GetTextById((int)EMLan.eCardMoreDayMessage, msgtext, 3.ToString()), EMsgBoxType.eTips);
                    return;
                }
                // 还是走月卡的流程
                string content = MLangMgr.Inst().GetText((int)EMLan.eCardCoverDescribe);
                string title = MLangMgr.Inst().GetText((int)EMLan.eMoreInformation);
                string show = MLangMgr.Inst().GetText((int)EMLan.eButtonNext);
                // The purchase runs only from this dialog's confirm button; cancelling does
                // nothing.
                MessageBox.Show(content, EMsgBoxType.eOkAndCancelBtn, () =>
                {
                    BuyProduct(shop, goodid);
                }, null, title, show,false);
                return;
            }

            // Products on other tabs are bought straight away.
            BuyProduct(shop, goodid);
        }

        void BuyProduct(shop_info_ios.shop_info_ios_data shop, int goodid)
        {
            // The screen is blocked and NO_CLOSE_BLOCK_EVENT is raised before the order request.
            // Only the error branches below lower the block, so on success it stays up while the
            // platform purchase runs.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eQuickCard);
            UIUtil.NO_CLOSE_BLOCK_EVENT = true;
            CTSapplyNewOrderForSelf tempMsg = new CTSapplyNewOrderForSelf();
            tempMsg.Pf = PlatformFactory.GetInstance().GetPlatformName();
            tempMsg.ShopID = shop.product_id;
            tempMsg.Os = Device.OS;
            SocketClient.ShareInstance().SendMsg(tempMsg, (jd) =>
            {

                STCapplyNewOrderForSelf stcdata = new STCapplyNewOrderForSelf();
                stcdata.Parse(jd);

                if (stcdata.code == ErrorCode.OK)
                {
                    // A server OrderID is needed before the platform purchase. Buy then receives
                    // that OrderID together with the shop row id, goodid.
                    PlatformFactory.GetInstance().Purchase(shop.product_id);
                    PaymentFactory.GetInstance().Buy(PlatformFactory.GetInstance().GetBuySendData(0, stcdata.OrderID, 0, string.Empty, 0, goodid));
                }
                else if (stcdata.code == ErrorCode.APPLY_NEW_MONTH_CARD_BUY_LIMITED)
                {
                    // This is the server-side version of the month-card day limit, and it shows
                    // the same 3-day tip as the local check.
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    string text = MLangMgr.Inst().GetText((int)EMLan.eMonthCard);
                    MessageBox.Show(MLangMgr.Inst().GetTextById((int)EMLan.eCardMoreDayMessage, text, 3.ToString()), EMsgBoxType.eTips);
                }
                else if (stcdata.code == ErrorCode.APPLY_NEW_WEEK_CARD_OWNED_MONTH_CARD)
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    string text1 = MLangMgr.Inst().GetText((int)EMLan.eMonthCard);
                    string text2 = MLangMgr.Inst().GetText((int)EMLan.eWeekCard);
                    // The two card-conflict branches share one message. The card already owned
                    // fills the first slot and the card being bought fills the second, which is
                    // why the text order is swapped below.
                    MessageBox.Show(MLangMgr.Inst().GetTextById((int)EMLan.eCardCanNotBuyDiffClass, text1, text2), EMsgBoxType.eTips);
                }
                else if (stcdata.code == ErrorCode.APPLY_NEW_MONTH_CARD_OWNED_WEEK_CARD)
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    string text1 = MLangMgr.Inst().GetText((int)EMLan.eMonthCard);
                    string text2 = MLangMgr.Inst().GetText((int)EMLan.eWeekCard);
                    MessageBox.Show(MLangMgr.Inst().GetTextById((int)EMLan.eCardCanNotBuyDiffClass, text2, text1), EMsgBoxType.eTips);
                }
                else if (stcdata.code == ErrorCode.APPLY_NEW_WEEK_CARD_BUY_LIMITED)
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    string text = MLangMgr.Inst().GetText((int)EMLan.eWeekCard);
                    MessageBox.Show(MLangMgr.Inst().GetTextById((int)EMLan.eCardMoreDayMessage, text, 3.ToString()), EMsgBoxType.eTips);
                }
                else
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    EventSystem.Instance().DispatchEvent("nethint", stcdata.code);
                }

            });

            Logger.LogMsg("=========buy log:end");
        }



        void ShowDiamond(EventDataBase data)
        {
            GameObject root = GetRoot();
            string oldstr = root.transform.Find("text/Diamonds").gameObject.GetComponent<UILabel>().text;
            int dimand = LocalUserData.GetInstance().userListData.diamond;
            // Both labels show userListData.diamond. In the Diamonds label, "#" in its current
            // text is replaced; the box label is simply overwritten with the number.
            root.transform.Find("text/Diamonds").gameObject.GetComponent<UILabel>().text = MLangMgr.StringReplace(oldstr, "#", dimand.ToString());

            root.transform.Find("background/box_frame/Label").gameObject.GetComponent<UILabel>().text = dimand.ToString();
        }
    }
}
