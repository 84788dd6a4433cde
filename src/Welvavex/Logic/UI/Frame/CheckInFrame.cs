/*
 * Shows the monthly daily check-in panel: a row of gift slots built from the month's check-in
 * table, a counter, and one check-in button whose label and click handling depend on the player's
 * sign state. On activation it hooks its handlers into GUIEventMgr and the "updataMeta" event,
 * rebuilds the shared dailyGiftList from LocalUserData's sign, instantiates one gift widget per
 * entry and labels the button; deactivation removes the same hooks. A check-in click sends a sign
 * request, and the reply rewrites the local sign fields, restyles the clicked slot, opens the
 * reward frame and dispatches "updataMeta" so the home frame refreshes.
 */
using System;
using System.Collections.Generic;
using Welvavex.Logic.UData;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.NetWork;
using Welvavex.Logic.Util;
using ZensaRix.Event;
using ZensaRix.Util;
using ZensaRix.MLan;
using UnityEngine;
using SimpleJson;

namespace Welvavex.Logic.UI.Frame
{
    public class CheckInFrame : GUIFrameDefaultImpl
    {
        public CheckInFrame(Int32 id)
            : base(id)
        {
        }
        public override void OnActive()
        {
            base.OnActive();

			// Every subscription added here has a matching removal in OnDeactive; a missing
			// removal would keep this frame's handlers firing after it closes, or make them run
			// twice after it is activated again.
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCheckIn] += OnCheckIn;

			GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseCheckIn] += CloseFrame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClickCheckInHelp] += OnClickCheckInHelp;
            GUIEventMgr.EventCheckRefreshUI += RefreshFrame;
            EventSystem.Instance().RegistEventListener("updataMeta", updataUIMeta);

            // Order matters: GetDatas fills dailyGiftList and the count label, UpdateDailyGiftList
            // builds widgets from that list, and SetBtnLabel may index into it.
            GetDatas();
            UpdateDailyGiftList();
            SetBtnLabel();
        }

        void RefreshFrame()
        {
           
        }

        public override bool IsNeedShowBg() { return true; }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The frame prefab is loaded synchronously and passed straight to OnLoadFinished, so
            // the root is set as soon as this returns.
            OnLoadFinished("", IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/ActivityReward/CheckIn/ActivityDailyGiftFrame.prefab"));
        }
      

		public override void OnDeactive()
		{
			base.OnDeactive();

			GUIEventMgr.funcs[(int)GUIFrameEventID.eCheckIn] -= OnCheckIn;
			
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseCheckIn] -= CloseFrame;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eClickCheckInHelp] -= OnClickCheckInHelp;
            GUIEventMgr.EventCheckRefreshUI -= RefreshFrame;
            EventSystem.Instance().UnregistEventListener("updataMeta", updataUIMeta);
        }

        //资源加载完成
        void OnLoadFinished(string name, AssetRef asset)
        {
            asset.AddRef();
            GameObject go = InstantiateFrame((GameObject)asset.Asset);
            SetRoot(go);
        }

        /// <summary>
        /// Runs on every "updataMeta" dispatch, including the one OnCheckIn sends after a
        /// successful claim, and asks the home frame to refresh its base meta and its check-in
        /// button status.
        /// </summary>
        public void updataUIMeta(EventBase eb)
        {
            HomeFrame home = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame) as HomeFrame;
            home.UpdateBaseMeta();
            home.ChangeCheckInBtnStatus();
        }

        /// <summary>
        /// Rebuilds the shared dailyGiftList from scratch, one DailyGift per check-in table row for
        /// the current month, giving each a claim state derived from sign.daily_gift_count and
        /// sign.today.
        /// </summary>
        void GetDatas()
        {
            LocalUserData.GetInstance().dailyGiftList.Clear();
            PlayerSign sign = LocalUserData.GetInstance().sign;
            List<ZensaRix.Db.checkin_info.checkin_info_data> dataList = Formula_cs.GetCheckInInfoList(LocalUserData.GetInstance().sign.daily_gift_month);
            for (var i = 0; i < dataList.Count; i++)
            {
                DailyGift gift = new DailyGift();
                gift.data = dataList[i];
                // daily_gift_count already includes today once today's check-in is made, so
                // today's slot is at index count when nothing is claimed today and at count - 1
                // otherwise.
                switch ((EDailyGiftGotStat)(sign.today))
                {
                    // Example: count 3 with nothing claimed today gives indices 0 to 2 eGotTwo,
                    // index 3 eGotZero as today's claimable slot, and index 4 onward eNone.
                    case EDailyGiftGotStat.eGotZero:
                        if (i < sign.daily_gift_count)
                        {
                            gift.gotStat = EDailyGiftGotStat.eGotTwo;
                        }
                        else if (i == sign.daily_gift_count)
                        {
                            gift.gotStat = (EDailyGiftGotStat)(sign.today);
                        }
                        else
                        {
                            gift.gotStat = EDailyGiftGotStat.eNone;
                        }
                        break;
                    // Example: count 3 with eGotOne gives indices 0 and 1 eGotTwo, index 2
                    // eGotOne, and index 3 onward eNone.
                    case EDailyGiftGotStat.eGotOne:
                    case EDailyGiftGotStat.eGotTwo:
                        if (i < sign.daily_gift_count - 1)
                        {
                            gift.gotStat = EDailyGiftGotStat.eGotTwo;
                        }
                        else if (i == sign.daily_gift_count - 1)
                        {
                            gift.gotStat = (EDailyGiftGotStat)(sign.today);
                        }
                        else
                        {
                            gift.gotStat = EDailyGiftGotStat.eNone;
                        }
                        break;
                    // Any other today value leaves gotStat unassigned here.
                    default: break;
                }
                LocalUserData.GetInstance().dailyGiftList.Add(gift);
            }
            UpdateCount(sign.daily_gift_count);
        }

        /// <summary>
        /// Places one ActivityDailyGift widget under each GiftN slot of the frame, in list order;
        /// the frame prefab needs a child from Gift1 up to GiftN for every entry, because the Find
        /// results are dereferenced directly.
        /// </summary>
        void UpdateDailyGiftList()
        {
            List<DailyGift> datas = LocalUserData.GetInstance().dailyGiftList;

            GetRoot().transform.Find("CheckIn/Label").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(910020, LocalUserData.GetInstance().sign.daily_gift_count.ToString());
            GetRoot().transform.Find("CheckIn/month").gameObject.GetComponent<UILabel>().text = LocalUserData.GetInstance().sign.daily_gift_month.ToString();
            int i = 0;
            foreach (var userData in datas)
            {
                // index is the 0-based list position, while slot names are 1-based, so entry 0
                // goes to Gift1.
                userData.index = i;
                GameObject prefabPar = GetRoot().transform.Find("Gift/Gift" + (i + 1)).gameObject;
                prefabPar.transform.FindChild("GiftUnder").gameObject.SetActive(true);
                // The widget prefab is loaded and AddRef'd once per entry, so each widget adds its
                // own reference.
                AssetRef asstRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/ActivityReward/CheckIn/ActivityDailyGift.prefab");
                asstRef.AddRef();
                // Unity names the clone "ActivityDailyGift(Clone)", which is the name OnCheckIn
                // looks up when it has to find today's widget itself.
                GameObject prefab = UnityEngine.Object.Instantiate(asstRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                prefab.transform.parent = prefabPar.transform;
                // Resetting local position and scale after parenting puts the widget exactly on
                // its slot at unit scale, whatever the parent's transform is.
                prefab.transform.localPosition = Vector3.zero;
                prefab.transform.localScale = Vector3.one;

                OnReFreshDailyGift(userData, prefab);
                i++;
            }
        }

        /// <summary>
        /// Styles one gift widget from its entry: the VIP double-reward text, click routing and
        /// claimed markers, then the item icon and amount.
        /// </summary>
        void OnReFreshDailyGift(GridContentUserData userData, GameObject go_gift)
        {
            DailyGift gift = (DailyGift)userData;
            if (WelfareAwardData.Inst().IsOpenDouble(gift.data))
            {
            	string vipstr = MLangMgr.Inst().GetTextById(70046, gift.data.vip_lv.ToString());
                go_gift.transform.Find("text").gameObject.GetComponent<UILabel>().text = vipstr;
            }
            else
            {
                // Without an open double reward, the VIP sprite and VIP text are both hidden.
                DisenableVIP(go_gift, false);
            }
            BtnMonoHandler mono = go_gift.GetComponent<BtnMonoHandler>();
            BtnPressMonoHandler pdown = go_gift.GetComponent<BtnPressMonoHandler>();
            // EventMsg carries the list index, which matches how OnCheckIn converts its command
            // back to an int to pick the entry.
            mono.EventMsg = gift.index.ToString();
            switch (gift.gotStat)
            {
                // eGotZero leaves the widget's click settings as the prefab has them.
                case EDailyGiftGotStat.eGotZero:
                    break;
                case EDailyGiftGotStat.eGotOne:
                    go_gift.transform.parent.FindChild("GiftGet").gameObject.SetActive(true);
                    break;
                // Fully claimed slots and all other states lose their click event; only claimed
                // ones also show the taken and top sprites.
                case EDailyGiftGotStat.eGotTwo:
                    DisenableToken(go_gift, true);
                    mono.eventID = GUIFrameEventID.eNone;
                    pdown.open = true;
                    break;
                default:
                    mono.eventID = GUIFrameEventID.eNone;
                    pdown.open = true;
                    break;
            }
            int itemId = gift.data.item;
            int num = gift.data.num;
            // check_index is 1-based, one more than the list index.
            pdown.check_index = gift.index + 1;
            EIDType idtype = Formula_cs.GetIdType(itemId);
            UICommonUtil.DrawGiftByType(idtype, itemId, num, go_gift);

        }


        /// <summary>
        /// Picks the button text from sign.today: a check-in text, a text built from the VIP level
        /// of today's gift, or a third text for the eGotTwo state.
        /// </summary>
        void SetBtnLabel()
        {

            PlayerSign sign = LocalUserData.GetInstance().sign;
            UILabel checkBtn = GetRoot().transform.Find("Btn_checkin/checkin").GetComponent<UILabel>();
            switch ((EDailyGiftGotStat)(sign.today))
            {
                case EDailyGiftGotStat.eGotZero:
                    checkBtn.text = MLangMgr.Inst().GetText(910022);//签到
                    break;
                case EDailyGiftGotStat.eGotOne:
                    // In the eGotOne state today's check-in is already counted, so today's entry
                    // is at daily_gift_count - 1; this needs a count of at least 1.
                    DailyGift gift = LocalUserData.GetInstance().dailyGiftList[sign.daily_gift_count - 1];
                    checkBtn.text = MLangMgr.Inst().GetTextById(910661, gift.data.vip_lv.ToString());
                    break;
                case EDailyGiftGotStat.eGotTwo:
                    checkBtn.text = MLangMgr.Inst().GetText(70223);
                    break;
                default: break;
            }
        }

        void OnCheckIn(GameObject go, UnityEngine.Object obj, string command)
        {
            DailyGift dg;
            PlayerSign checkinFinish = LocalUserData.GetInstance().sign;
            Int32 index = Convert.ToInt32(command);

            // Here 99 is not a list index; go is replaced by today's widget, found by its clone
            // name.
            if (index == 99)  //首页免费奖励tips 点击时的情形
            {
                // Computes today's 1-based slot: count 3 with today 0 gives 4, meaning Gift4 and
                // list entry 3, while today 1 keeps 3, meaning entry 2, the same slot GetDatas
                // chose.
                index    = checkinFinish.daily_gift_count;
                if (checkinFinish.today == 0) index++;
                go = GetRoot().transform.Find("Gift/Gift" + index + "/ActivityDailyGift(Clone)").gameObject;
                if ((index - 1) >= LocalUserData.GetInstance().dailyGiftList.Count || index < 1)
                {
                    ZensaRix.Util.Logger.LogWarning("Index - 1 invailid" + index.ToString());
                    return;
                }                
                dg = LocalUserData.GetInstance().dailyGiftList[index - 1];
            }
            else
            {
                // Otherwise command is the 0-based index that OnReFreshDailyGift set as EventMsg.
                if (index >= LocalUserData.GetInstance().dailyGiftList.Count || index < 0)
                {
                    ZensaRix.Util.Logger.LogWarning("Index invailid" + index.ToString());
                    return;
                }   
                dg = LocalUserData.GetInstance().dailyGiftList[index];
            }
                       
            // A today value of 2 stops here with a tip and sends no request.
            if (checkinFinish.today == 2)
            {
                MessageBox.Show(MLangMgr.Inst().GetText(910013), EMsgBoxType.eTips);
                return;
            }

            // With today 1, the entry's vip_lv must not exceed the player's VIP level; otherwise
            // the player is offered the pay frame and no request is sent.
            if (checkinFinish.today == 1 && dg.data.vip_lv > LocalUserData.GetInstance().userListData.vip)
            {
                string txt = MLangMgr.Inst().GetTextById(70312, dg.data.vip_lv.ToString());
                MessageBox.Show(txt, EMsgBoxType.eOkAndCancelBtn, () =>
                {
                    GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.ePayFrame);
                });
                return;
            }

            // The screen stays blocked until the reply arrives, and the callback unblocks it
            // first, whatever the result code.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            // The request carries no index; the reply's Sign gives the month, count and today
            // state that are stored locally.
            CTSsignMonthly msg = new CTSsignMonthly();
            SocketClient.ShareInstance().SendMsg(msg, jd =>
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    STCsignMonthly retMsg = new STCsignMonthly();
                    retMsg.Parse(jd);
                    if (retMsg.code == ErrorCode.OK)
                    {

                        // doubleTimes multiplies the reward amount shown below, so num 5 with
                        // doubleTimes 2 opens the reward frame with 10.
                        int doubleTimes = WelfareAwardData.Inst().UpdateCheckInData(dg.data);                        
                        LocalUserData.GetInstance().sign.daily_gift_month = retMsg.Sign.month;                       
                        LocalUserData.GetInstance().sign.daily_gift_count = retMsg.Sign.cnt;
                        LocalUserData.GetInstance().sign.today = retMsg.Sign.today;
                        checkinFinish = LocalUserData.GetInstance().sign;
                        UpdateCount(checkinFinish.daily_gift_count);
                        BtnMonoHandler mono = go.GetComponent<BtnMonoHandler>();
                        BtnPressMonoHandler pdown = go.GetComponent<BtnPressMonoHandler>();
                        // Only the widget in go is restyled: eGotOne keeps its event on eCheckIn
                        // so it can be clicked again, while eGotTwo marks it taken and clears its
                        // event.
                        switch ((EDailyGiftGotStat)(checkinFinish.today))
                        {
                            case EDailyGiftGotStat.eGotOne:
                                go.transform.parent.FindChild("GiftGet").gameObject.SetActive(true);
                                mono.eventID = GUIFrameEventID.eCheckIn;
                                pdown.open = false;
                                break;
                            case EDailyGiftGotStat.eGotTwo:
                                DisenableToken(go, true);
                                mono.eventID = GUIFrameEventID.eNone;
                                pdown.open = true;
                                break;
                            default: break;
                        }

                        GoToGetGiftFrame(dg.data.item, dg.data.num*doubleTimes);
                     
                        SetBtnLabel();
                        //宫廷金卡领取后，更新福利大厅红点检测状态
                        Event_SignUpdateWellfareRemind evnt = new Event_SignUpdateWellfareRemind();
                        IEventFactory.GetInstance().SendEvent(evnt);
                        // This dispatch also reaches this frame's own updataUIMeta, which
                        // refreshes the home frame.
                        EventSystem.Instance().DispatchEvent("updataMeta", null);
                    }
                    else
                    {
                        // On failure the local sign and widgets stay as they were, and the error
                        // code goes to the "nethint" listeners.
                        EventSystem.Instance().DispatchEvent("nethint", retMsg.code);
                    }
                });


        }

        /// <summary>
        /// Rewrites the count label; it is called after GetDatas and after each successful claim.
        /// </summary>
        void UpdateCount(int count)
        {
            GetRoot().transform.Find("CheckIn/Label").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(910020, count.ToString());
        }

        /// <summary>
        /// Shows or hides the taken and top sprites that mark a slot as fully claimed.
        /// </summary>
        void DisenableToken(GameObject root, bool b)
        {
            root.transform.Find("taken").gameObject.GetComponent<UISprite>().enabled = b;
            root.transform.Find("top").gameObject.GetComponent<UISprite>().enabled = b;
        }


        void OnClickCheckInHelp(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eCheckInHelpFrame);
        }

        /// <summary>
        /// Wraps the single reward in one-element lists for UICommonUtil.ForwardGetGiftFrame.
        /// </summary>
        void GoToGetGiftFrame(int id, int num)
        {
            List<int> itemsList = new List<int>();
            List<int> nums = new List<int>();
            itemsList.Add(id);
            nums.Add(num);
            UICommonUtil.ForwardGetGiftFrame(itemsList, nums);
        }

        /// <summary>
        /// Turns the widget's VIP sprite and VIP text on or off together.
        /// </summary>
        void DisenableVIP(GameObject root, bool b)
        {
            root.transform.Find("vip").gameObject.GetComponent<UISprite>().enabled = b;
            root.transform.Find("text").gameObject.GetComponent<UILabel>().enabled = b;
        }
        void CloseFrame(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        public override void CloseByAndroidBackBtn()
        {
            // The Android back button takes the same BackFrame path as the close event, and
            // CloseFrame ignores the null arguments.
            this.CloseFrame(null, null, string.Empty);
        }
    }
}
