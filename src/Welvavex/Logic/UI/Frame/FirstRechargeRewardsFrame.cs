/*
 * Shows a recharge reward offer and lets the player start its purchase. The prefab loads
 * asynchronously; when it arrives, OnLoadFinished reads the NewPlayer welfare entry and writes its
 * first rewards into the panel. OnActive reads shop_info_ios row 55 into the data field, writes
 * its price into a label and subscribes the handlers. RefreshFrame shows the recharge button only
 * for a new player and reruns on the global UI refresh event. OnFirstPay asks the server for an
 * order for that row's product and, on success, hands the same id to the platform purchase.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;

using ZensaRix.UI;
using ZensaRix.Res;
using Welvavex.Logic.UData;
using ZensaRix.Plat;
using ZensaRix.Db;
using ZensaRix.MLan;
using Welvavex.Logic.Util;
using ZensaRix.NetWork;
using ZensaRix.Event;
using ZensaRix.Util;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// 首充送抽卡
    /// </summary>
    public class FirstRechargeRewardsFrame : ZensaRix.UI.GUIFrameDefaultImpl
    {
        /// <summary>
        /// Shop row 55, loaded on each OnActive. OnFirstPay reads its product_id, so a pay click
        /// relies on activation having run first.
        /// </summary>
        private shop_info_ios.shop_info_ios_data data;
        public FirstRechargeRewardsFrame(int id)
            : base(id)
        {
        }
        public override bool IsNeedShowBg()
        {
            return true;
        }
        public override void OnRelease()
        {
            base.OnRelease();
        }
        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFirstPay] += OnFirstPay;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFristPayGetAward] += OnGetAward;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseHomeFirstPay] += CloseHomeFirstPay;
            GUIEventMgr.EventRefreshUICB += RefreshFrame;

            // Row 55 supplies both the price shown here and the product id used by OnFirstPay. The
            // label text serves as a template, and its # marker is passed to
            // MLangMgr.StringReplace with the price.
            data = shop_info_ios.GetDataById(55);
            string info=GetRoot().transform.Find("text/lable5").gameObject.GetComponent<UILabel>().text;
            info = MLangMgr.StringReplace(info, "#", new string[] { data.price.ToString()});
            GetRoot().transform.Find("text/lable5").gameObject.GetComponent<UILabel>().text = info;
            
            
            
            
            RefreshFrame();
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFirstPay] -= OnFirstPay;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFristPayGetAward] -= OnGetAward;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseHomeFirstPay] -= CloseHomeFirstPay;
            GUIEventMgr.EventRefreshUICB -= RefreshFrame;

            base.OnDeactive();
        }

        private void RefreshFrame()
        {
            // RefreshFrame also listens to EventRefreshUICB, so it may run before any root exists;
            // in that case it returns without touching anything.
            if (null == GetRoot())
            {
                return;
            }

            // The recharge button is visible only while WelfareAwardData reports a new player, and
            // each refresh re-evaluates this.
            bool isAble =Welvavex.Logic.UData.WelfareAwardData.Inst().IsNewPlayer();
            this.GetRoot().transform.FindChild("RechargeBtn").gameObject.SetActive(isAble);

            //设置图片
            GetRoot().transform.FindChild("background/icon").GetComponent<UITextureWrap>().textureFileName = "CH_C12_L";
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // Loading is asynchronous: this frame and the method name OnLoadFinished are handed to
            // the resource factory, and the reward panel is filled only in that callback.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/FirstRechargeRewards.prefab", this, "OnLoadFinished", true);
        }

        protected virtual void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject go = InstantiateFrame(asset.Asset);
            SetRoot(go);
          


            // Rewards come from the NewPlayer welfare entry. A missing entry, or one with no dones
            // or an empty list, asserts and leaves the reward area as the prefab has it.
            TabType type = TabType.NewPlayer;
            if (!WelfareAwardData.Inst().dataDic.ContainsKey((int)type)) {
                Logger.Assert(false, "Error: WelfareAwardData.Inst().dataDic not ContainsKey=" + TabType.FirstPay.ToString ());
				return;
			}

			WelfAcvitityData data = WelfareAwardData.Inst().dataDic [(int)type];
			if (data == null || data.activityData.dones == null || 0>=data.activityData.dones.Count) {
                Logger.Assert(false, "Error: WelfareAwardData.Inst ().dataDic [(int)TabType.FirstPay] is null");
				return;
			}

			if (data.activityData.dones == null || 0>=data.activityData.dones.Count) {
                Logger.LogWarning("Error:data.activityData.dones is null");
				return;
			}
			
			// Only the first done entry's rewards are used.
			List<cellMap> theRewards = data.activityData.dones[ 0 ].rewards;
			
			// Four slots are filled. Reward 0 is drawn into GiftAll/root1 and named in
			// text/lable_item, while rewards 1 to 3 go to text/lable_item2 to text/lable_item4.
			for (int i = 0; i < 4; i++) {
				if (i == 0) {
                    LoadHero(theRewards, i, "GiftAll/root1");
				} else {
                    LoadItems(theRewards, i);
				}
            }
        }

        #region 加载奖品(礼包形式)
        private void LoadHero(List<cellMap> list,int index,string path)
        {
            // A null or empty list logs a warning and leaves root1 as the prefab has it.
            if (null == list || index >= list.Count)
            {
                Logger.LogWarning("Error:index is null;index="+index);
                return;
            }


            int curGoodsId = list[index].id;
            int curGoodsCount = list[index].num;
            GameObject curNode = GetRoot().transform.Find(path).gameObject;
            // An id of 0 marks an empty slot, so the node is hidden instead of drawn. Otherwise
            // Formula_cs.GetIdType picks how the gift is drawn and named, and the name and count
            // are passed with the # marker for text/lable_item.
            if (0 != curGoodsId)
            {
                UICommonUtil.DrawGiftByType(Formula_cs.GetIdType(curGoodsId), curGoodsId, curGoodsCount, curNode);

                string text = GetRoot().transform.Find("text/lable_item").gameObject.GetComponent<UILabel>().text;
                text = MLangMgr.StringReplace(text, "#", new string[] { UICommonUtil.GetGiftName(Formula_cs.GetIdType(curGoodsId), curGoodsId), curGoodsCount.ToString() });
                GetRoot().transform.Find("text/lable_item").gameObject.GetComponent<UILabel>().text = text;
                
            }
            else
            {

                curNode.SetActive(false);
                Logger.LogMsg("id =0,data table not found goods");
            }

        }


        private void LoadItems(List<cellMap> list, int index)
        {
            // With a two-entry reward list, indexes 2 and 3 stop here with a warning and their
            // labels keep the prefab text.
            if (null == list || index >= list.Count)
            {
                Logger.LogWarning("Error:index is null;index=" + index);
                return;
            }


            int curGoodsId = list[index].id;
            int curGoodsCount = list[index].num;
            if (0 != curGoodsId)
            {
                // The label path is built from index + 1, so index 2 writes text/lable_item3; with
                // an id of 0 that label is hidden instead.
                string text = GetRoot().transform.Find("text/lable_item" + (index + 1)).gameObject.GetComponent<UILabel>().text;
                text = MLangMgr.StringReplace(text, "#", new string[] { UICommonUtil.GetGiftName(Formula_cs.GetIdType(curGoodsId), curGoodsId), curGoodsCount.ToString() });
                GetRoot().transform.Find("text/lable_item" + (index + 1)).gameObject.GetComponent<UILabel>().text = text;
            }
            else
            {
                GetRoot().transform.Find("text/lable_item" + (index + 1)).gameObject.SetActive(false);
               
               
            }
        }
        /// <summary>
        /// 加载奖品图标和数量
        /// </summary>
        /// <param name="list"></param>
        /// <param name="index"></param>
        /// <param name="path"></param>
        private void LoadAwardGoods(List<cellMap> list, int index, string path)
        {
            if (null == list || index >= list.Count)
            {
                Logger.LogWarning("Error:index is null;index=" + index);
                return;
            }


            int curGoodsId = list[index].id;
            int curGoodsCount = list[index].num;
            // The given path is relative to GiftAll, so "root2" resolves to GiftAll/root2.
            path = "GiftAll/" + path;
            GameObject curNode = GetRoot().transform.Find(path).gameObject;
            if (0 != curGoodsId)
            {
                UICommonUtil.DrawGiftByType(Formula_cs.GetIdType(curGoodsId), curGoodsId, curGoodsCount, GetRoot().transform.Find(path).gameObject);
            }
            else
            {

                curNode.SetActive(false);
                Logger.LogMsg("id =0,data table not found goods");
            }
        }
        #endregion
        #region 方法
      
        private void OnFirstPay(GameObject go, UnityEngine.Object obj, string command) {
            // A purchase value of 0 in the current game config turns buying off: the player sees
            // PurchaseMessage and no order is requested.
            if (0 == LocalUserData.GetInstance().currGameConfig.purchase)
            {
                MessageBox.Show(LocalUserData.GetInstance().PurchaseMessage, EMsgBoxType.eOkBtn);
                return;
            }

            // The waiting block goes up before the order request. Every error branch of the reply
            // lifts it, while the OK branch leaves it in place and moves on to the platform
            // purchase.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eQuickCard);
            UIUtil.NO_CLOSE_BLOCK_EVENT = true;

            CTSapplyNewOrderForSelf order = new CTSapplyNewOrderForSelf();
            order.Pf = PlatformFactory.GetInstance().GetPlatformName();
            order.ShopID = data.product_id;
            order.Os = Device.OS;

            // The order carries the platform name, row 55's product id and the device OS. Only an
            // OK reply reaches PlatformFactory.Purchase, which is given that same product id.
            SocketClient.ShareInstance().SendMsg(order, (JsonObject jd) =>
            {
                STCapplyNewOrderForSelf result = new STCapplyNewOrderForSelf();
                result.Parse(jd);

                if (result.code == ZensaRix.NetWork.ErrorCode.OK)
                {
                    PlatformFactory.GetInstance().Purchase(data.product_id);
                }
                else if (result.code == ZensaRix.NetWork.ErrorCode.APPLY_NEW_MONTH_CARD_BUY_LIMITED)
                {
                    // Text 70235 takes a card name and the number 3. Text 70279 takes two card
                    // names, with their order swapped between the week-card and month-card cases.
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    string monthCard = MLangMgr.Inst().GetText(91102);
                    MessageBox.Show(MLangMgr.Inst().GetTextById(70235, new string[] { monthCard, 3.ToString() }), EMsgBoxType.eTips);
                }
                else if (result.code == ZensaRix.NetWork.ErrorCode.APPLY_NEW_WEEK_CARD_OWNED_MONTH_CARD)
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    string monthCard = MLangMgr.Inst().GetText(91102);
                    string weekCard = MLangMgr.Inst().GetText(91104);
                    MessageBox.Show(MLangMgr.Inst().GetTextById(70279, new string[] { monthCard, weekCard }), EMsgBoxType.eTips);
                }
                else if (result.code == ZensaRix.NetWork.ErrorCode.APPLY_NEW_MONTH_CARD_OWNED_WEEK_CARD)
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    string monthCard = MLangMgr.Inst().GetText(91102);
                    string weekCard = MLangMgr.Inst().GetText(91104);
                    MessageBox.Show(MLangMgr.Inst().GetTextById(70279, new string[] { weekCard, monthCard }), EMsgBoxType.eTips);
                }
                else if (result.code == ZensaRix.NetWork.ErrorCode.APPLY_NEW_WEEK_CARD_BUY_LIMITED)
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    string weekCard = MLangMgr.Inst().GetText(91104);
                    MessageBox.Show(MLangMgr.Inst().GetTextById(70235, new string[] { weekCard, 3.ToString() }), EMsgBoxType.eTips);
                }
                else
                {
                    // Any other failure code lifts the block and is raised as a nethint event.
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    EventSystem.Instance().DispatchEvent("nethint", result.code);
                }
            });

        }


        /// <summary>
        /// Subscribed to eFristPayGetAward, but its body is empty, so that event changes nothing
        /// here.
        /// </summary>
        private void OnGetAward(GameObject go, UnityEngine.Object obj, string command) {
        }

        private void CloseHomeFirstPay(GameObject go, UnityEngine.Object obj, string command) {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eFirstPayFrame, true);
        }
        #endregion 方法

        public override void CloseByAndroidBackBtn()
        {
            // The back button closes the frame the same way the close event does, passing no
            // button or object.
            this.CloseHomeFirstPay(null, null, string.Empty);
            
        }
    }
}
