/*
 * Drives a welfare and activity reward window. It builds a left-hand menu of activity tabs, keeps
 * the selected tab in cur_tab, and opens a separate child frame that shows that tab's content. On
 * activation it fills the menu from WelfareAwardData, subscribes to GUIEventMgr events and picks a
 * default tab. It then pushes that tab's quest data into the child frame, activates or refreshes
 * the child, and updates the remind markers; OnDeactive undoes the subscriptions and resets
 * cur_tab to 0. Tab changes come in through OnSelectedTab. RefreshFrame then picks one of three
 * display modes per TabType (BtnToggle, ShowTextOnly or ActPicBtnToggle), and the rule and award
 * handlers reuse those modes when the player presses a button.
 */
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.UI.Frame
{

    /// <summary>
    /// List frame whose grid items are activity tabs. Each item's parent object is renamed BtnItem
    /// plus its act_type, so tabs and their remind markers can later be found by activity type
    /// alone.
    /// </summary>
    public class ActitRewdConl : ListFrameBase
    {

        /// <summary>
        /// Only passes the frame id to ListFrameBase; all setup happens later, in OnInitOnce and
        /// OnActive.
        /// </summary>
        public ActitRewdConl(int id)
            : base(id)
        {
        }

        /// <summary>
        /// Prefab instantiated for every menu entry that LoadLeftMenu keeps; LoadItem fills it in.
        /// </summary>
        private const string REWDITEM = "UI/Prefab/Layer_Background/ActivityReward/ActivityReward_Item.prefab";

        /// <summary>
        /// Format for a tab's remind marker path, where {0} is an act_type. For example, 5 gives
        /// BtnItem5/ActivityReward_Item(Clone)/RemindRoot, which matches the parent name that
        /// LoadItem assigns.
        /// </summary>
        private const string REMINDPATH = "BtnItem{0}/ActivityReward_Item(Clone)/RemindRoot";

        /// <summary>
        /// Prefix joined with an act_type both to name menu entries in LoadItem and to find them in
        /// OpenDefaultFrame, GotoTab and InitRemind; all of these must use the same prefix.
        /// </summary>
        private const string BTNITEMNAME = "BtnItem";

        /// <summary>
        /// act_type values of the tabs actually shown, in the same sorted order the items were
        /// added; OpenDefaultFrame uses its first element as the fallback tab.
        /// </summary>
        private List<int> LeftList = new List<int>();

        /// <summary>
        /// Selected activity type, also cast to TabType to key dataDic and dicFrame. A value of 0
        /// means no tab is chosen yet, which makes OpenDefaultFrame pick one; OnDeactive resets it
        /// to 0.
        /// </summary>
        public int cur_tab = 0;

        /// <summary>
        /// True when at least one done entry of the current tab has a non-empty rewards list;
        /// RefreshFrame recomputes it on every refresh.
        /// </summary>
        private bool hasAwardBtn = false;

        /// <summary>
        /// True when the current tab's first quest has a nonzero des text id. It is set in
        /// RefreshFrame and read by BtnToggle and by both button handlers.
        /// </summary>
        private bool hasRuleBtn = false;
        /// <summary>
        /// Sets the window prefab path, then runs the base one-time initialisation.
        /// </summary>
        public override void OnInitOnce()
        {
            framePrefabFile = "UI/Prefab/Layer_Background/ActivityReward/ActivityRewardFarme.prefab";
            base.OnInitOnce();
        }

        /// <summary>
        /// Always asks for a background behind this window.
        /// </summary>
        public override bool IsNeedShowBg()
        {
            return true;
        }

        /// <summary>
        /// Order matters here. The menu must exist before OpenDefaultFrame reads LeftList and looks
        /// up menu items. SetFrameData needs cur_tab to be chosen first. GotoLeftChildFrame then
        /// opens or refreshes the child frame, and InitRemind reads the final cur_tab.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();

            LoadLeftMenu();
            // Registered here and unregistered in OnDeactive, so the remind checks live only while
            // the window is active.
            RemindJudge.GetInstance().RegisterRemindJudge_Wellfare();

            // Every += below has a matching -= in OnDeactive. Dropping either side would leave
            // this frame receiving events after it closes, or would add the handler a second time
            // on the next activation.
            GUIEventMgr.EventRefreshUICB += InitRemind;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] += CloseFrame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardList_Tab] += OnSelectedTab;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eActivityRule] += OnActivityRule;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eActivityGetAward] += OnGetActivityAward;

            OpenDefaultFrame();
            SetFrameData();
            GotoLeftChildFrame();
            InitRemind();
        }

        /// <summary>
        /// Passes the current tab's activity data, together with the quest of its first done entry,
        /// to the tab's child frame through IWelfareFrame.SetData. It returns silently if the tab
        /// has no frame mapping, and logs a warning if the frame is missing or is not an
        /// IWelfareFrame.
        /// </summary>
        private void SetFrameData()
        {
            //set frame data

            if (WelfareAwardData.Inst().dataDic.ContainsKey(cur_tab))
            {
                WelfAcvitityData acviyData = WelfareAwardData.Inst().dataDic[cur_tab];
                // The id of the first done entry selects the quest; no other done entries are
                // passed on here.
                ActivityQuestData actQuest = WelfareAwardData.Inst().ActivityQuestsDic[acviyData.activityData.dones[0].id];
                if (!WelfareAwardData.Inst().dicFrame.ContainsKey((TabType)cur_tab))
                {
                                    return;
                }
                // dicFrame maps a TabType to a frame id. The as cast yields null when the
                // registered frame does not implement IWelfareFrame, which the check below
                // catches.
                IWelfareFrame tempFram = GUIFrameMgrFactory.GetInstance().GetFrame((int)WelfareAwardData.Inst().dicFrame[(TabType)cur_tab]) as IWelfareFrame;
                if (tempFram == null)
                {
                    Logger.LogWarning("Error:IWelfareFrame frame is null");
                    return;
                }
                tempFram.SetData(actQuest, acviyData);
            }
            else
            {
                Logger.LogWarning("Error: cur_tab data is null");
            }
        }

        /// <summary>
        /// Redraws the window header for cur_tab and decides which buttons and child panels are
        /// visible. It runs either directly or as the activation callback from GotoLeftChildFrame,
        /// so the child frame exists when the display modes below reach into it.
        /// </summary>
        private void RefreshFrame()
        {
            if (GetRoot() == null)
            {
                Logger.LogWarning("Error:getroot() is null");
                return;
            }

            // This check and the dicFrame check below guard everything that follows, because those
            // lines index dataDic and dicFrame with cur_tab.
            if (!WelfareAwardData.Inst().dataDic.ContainsKey(cur_tab))
            {
                Logger.LogWarning("Error:WelfareAwardData.GetInstance ().dataDic not contains key ;key=" + cur_tab);
                return;
            }

            if (!WelfareAwardData.Inst().dicFrame.ContainsKey((TabType)cur_tab))
            {
                Logger.LogWarning("Error:WelfareAwardData.Inst ().dicFrame not contains key ;key=" + cur_tab);
                return;
            }

            //set name & time
            DateTime curdata = Formula_cs.GetLongToDateTime(LocalUserData.GetInstance().realToServerTime);
            // Builds the date from the year, month and day of server time, each followed by a
            // localized separator (text ids 50001, 50002 and 50003). The result is inserted into
            // text 72001 for the today label.
            string curdatastr = curdata.Year.ToString() + MLangMgr.Inst().GetText(50001) + curdata.Month.ToString() + MLangMgr.Inst().GetText(50002) + curdata.Day.ToString() + MLangMgr.Inst().GetText(50003);
            GetRoot().transform.FindChild("Window/today").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(72001,curdatastr);
            GetRoot().transform.FindChild("Window/title").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(72000);


            // hasRuleBtn is only updated when the tab has at least one done entry; otherwise the
            // field keeps the value from an earlier tab.
            if (WelfareAwardData.Inst().dataDic.ContainsKey(cur_tab))
            {
                WelfAcvitityData acviyData = WelfareAwardData.Inst().dataDic[cur_tab];
                if (acviyData != null && acviyData.activityData.dones != null && 0 < acviyData.activityData.dones.Count)
                {
                    ActivityQuestData actQuest = WelfareAwardData.Inst().ActivityQuestsDic[acviyData.activityData.dones[0].id];
                    GetRoot().transform.FindChild("Window/name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText (actQuest.localData.name);
                    // A des of 0 means the quest has no rule text, so no rule button is offered.
                    hasRuleBtn = (0 == actQuest.localData.des ? false : true); 
                }

            }
            


            // Reset before the scan so that a tab without rewards does not inherit true from the
            // previously shown tab.
            hasAwardBtn = false;
            // Stops at the first done entry whose rewards list is non-null and non-empty. If every
            // entry's rewards list is null or empty, the flag stays false.
            for (int i = 0, count = WelfareAwardData.Inst().dataDic[cur_tab].activityData.dones.Count; i < count; i++ )
            {
                if (null != WelfareAwardData.Inst().dataDic[cur_tab].activityData.dones[i].rewards
                    && 0 < WelfareAwardData.Inst().dataDic[cur_tab].activityData.dones[i].rewards.Count)
                {
                    hasAwardBtn = true;
                    break;
                }
            }

            // Most tabs go through BtnToggle(!hasAwardBtn). With rewards, show is false: rule_btn
            // follows hasRuleBtn, gift_btn is hidden, and awardinfo and the list are shown.
            // Without rewards, both buttons are hidden and the text panel is shown. Add-reward and
            // shop tabs are text-only, and picture tabs use ControlActPicToggle.
            switch ((TabType)cur_tab)
            {
                case TabType.None:
                    BtnToggle (!hasAwardBtn);
                    break;

                case TabType.RewardDay:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.StartServerRewardsTabindex:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.SevenContinueLogin:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.FirstPay:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.SinglePayAward:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.SumPayAward:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.RechargeRebate:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.TotalExpense:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.OpenServerFoundation:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.GacheDouble:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.DaySign:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.WorldBossAddReward:
                    ShowTextOnly();
                    break;

                case TabType.GuardTowerAddReward:
                    ShowTextOnly();
                    break;

                case TabType.GachaAddReward:
                    ShowTextOnly();
                    break;

                case TabType.GivePower:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.AllWelfare:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.TeamLevel:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.TeamForces:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.TeamRushLevel:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.GenPveDoubleDrop:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.HardPveDoubleDrop:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.PvpDoubleDrop:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.WorldBossDoubleDrop:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.TowerDoubleDrop: 
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.ResPvpDoubleDrop:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.GoldPveDoubleDrop:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.ExpPveDoubleDrop:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.ExchangeCode:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.ShowActPic1:
                    ControlActPicToggle();
                    break;

                case TabType.ShowActPic2:
                    ControlActPicToggle();
                    break;

                case TabType.ShowActPic3:
                    ControlActPicToggle();
                    break;

                case TabType.ShowActPic4:
                    ControlActPicToggle();
                    break;

                case TabType.ShowActPic5:
                    ControlActPicToggle();
                    break;

                case TabType.HolidayAddLanding:
                    BtnToggle(!hasAwardBtn);
                    break;

                case TabType.ShopMustReward:
                    ShowTextOnly();
                    break;

                case TabType.ArrivalReward:
                    ControlActPicToggle();
                    break;

                // eMax marks the end of the enum rather than a real tab, so nothing is changed.
                case TabType.eMax:
                    break;

                // Any value outside the listed cases leaves the buttons as they were and only logs
                // a warning.
                default:
                    Logger.LogWarning("error: Unknown TabType = " + cur_tab);
                    break;
            }
        }

        /// <summary>
        /// 根据活动类型判断是否显示活动介绍或领取按钮
        /// </summary>
        private void ControlActPicToggle()
        {
            // Picture mode is turned on when the first quest's pic is neither empty nor the
            // literal "0". ActPicBtnToggle repeats the same test as pic_show to decide on the gift
            // button.
            WelfAcvitityData acviyData = WelfareAwardData.Inst().dataDic[cur_tab];
            ActivityQuestData actQuest = WelfareAwardData.Inst().ActivityQuestsDic[acviyData.activityData.dones[0].id];
            ActPicBtnToggle(!string.IsNullOrEmpty(actQuest.localData.pic) && actQuest.localData.pic != "0");
        }

        /// <summary>
        /// 控制活动显示图片或跳转按钮
        /// </summary>
        /// <param name="show"></param>
        private void ActPicBtnToggle(bool show)
        {

            // show picks the award side of a picture tab. rule_btn appears only with show and a
            // nonzero des; gift_btn appears only without show and with a picture, so the two are
            // never active together. Example: show true, a nonzero des and pic set gives rule_btn
            // on, gift_btn off, text hidden and awardinfo shown.
            WelfAcvitityData acviyData = WelfareAwardData.Inst().dataDic[cur_tab];
            ActivityQuestData actQuest = WelfareAwardData.Inst().ActivityQuestsDic[acviyData.activityData.dones[0].id];
            bool pic_show = (!String.IsNullOrEmpty(actQuest.localData.pic) && actQuest.localData.pic != "0");
            bool btn_show = (0 == actQuest.localData.des ? false : true); 

            GetRoot().transform.FindChild("rule_btn").gameObject.SetActive(show && btn_show);
            GetRoot().transform.FindChild("gift_btn").gameObject.SetActive(!show && pic_show);

            // The child frame's text and awardinfo nodes are optional; each one is toggled only if
            // it exists under the child's root.
            var frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)WelfareAwardData.Inst().dicFrame[(TabType)cur_tab]);
            if (frame == null || null == frame.GetRoot())
            {
                Logger.LogWarning("Error:frame.GetRoot () is null");
                return;
            }

            if (null != frame.GetRoot().transform.FindChild("text"))
            {
                frame.GetRoot().transform.FindChild("text").gameObject.SetActive(!show);
            }

            if (null != frame.GetRoot().transform.FindChild("awardinfo"))
            {
                frame.GetRoot().transform.FindChild("awardinfo").gameObject.SetActive(show);
            }
        }

        /// <summary>
        /// 控制 活动规则 和 领取奖励 都有的按钮切换
        /// </summary>
        private void BtnToggle(bool show)
        {
            // show true selects the text view: rule_btn is hidden, and gift_btn is shown only when
            // rewards exist. show false selects the award view: rule_btn is shown if the tab has
            // rule text, and gift_btn is hidden. With hasAwardBtn false and show true, both
            // buttons end up hidden.
            GetRoot().transform.FindChild("rule_btn").gameObject.SetActive(!show && hasRuleBtn);
            GetRoot().transform.FindChild("gift_btn").gameObject.SetActive(show && hasAwardBtn);
            var frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)WelfareAwardData.Inst().dicFrame[(TabType)cur_tab]);
            // The scroll bars are made transparent with alpha 0 only when the child root has both
            // of them.
            if (frame.GetRoot ().transform.FindChild("ScrollBarBig")!=null && frame.GetRoot().transform.FindChild("ScrollBarSmall")!=null)
            {
                frame.GetRoot().transform.FindChild("ScrollBarBig").GetComponent<UIScrollBar>().alpha = 0f;
                frame.GetRoot().transform.FindChild("ScrollBarSmall").GetComponent<UIScrollBar>().alpha = 0f;
            }

            if (frame == null || null == frame.GetRoot())
            {
                Logger.LogWarning("Error:frame.GetRoot () is null");         
                return;
            }

            if (null != frame.GetRoot().transform.FindChild("text"))
            {
                frame.GetRoot().transform.FindChild("text").gameObject.SetActive(show);
            }

            if (null != frame.GetRoot().transform.FindChild("awardinfo"))
            {
                frame.GetRoot().transform.FindChild("awardinfo").gameObject.SetActive(!show);
            }

            // Only IWelfareFrame children have a list to toggle; other frames get just the text
            // and awardinfo toggles above.
            IWelfareFrame tempFrame = frame as IWelfareFrame;
            if (tempFrame!=null)
            {
                tempFrame.SetListShow(!show);
            }

        }


        /// <summary>
        /// 显示文字
        /// </summary>
        private void ShowTextOnly()
        {            
            // Text-only mode hides both window buttons. It then puts the child into text view:
            // text shown, awardinfo and the list hidden, and the scroll bars transparent when both
            // are present.
            GetRoot().transform.FindChild("rule_btn").gameObject.SetActive(false);
            GetRoot().transform.FindChild("gift_btn").gameObject.SetActive(false);

            var frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)WelfareAwardData.Inst().dicFrame[(TabType)cur_tab]);
            if (frame.GetRoot().transform.FindChild("ScrollBarBig") != null && frame.GetRoot().transform.FindChild("ScrollBarSmall") != null)
            {
                frame.GetRoot().transform.FindChild("ScrollBarBig").GetComponent<UIScrollBar>().alpha = 0f;
                frame.GetRoot().transform.FindChild("ScrollBarSmall").GetComponent<UIScrollBar>().alpha = 0f;
            }

            if (frame == null || null == frame.GetRoot())
            {
                Logger.LogWarning("Error:frame.GetRoot () is null");
                return;
            }

            if (null != frame.GetRoot().transform.FindChild("text"))
            {
                frame.GetRoot().transform.FindChild("text").gameObject.SetActive(true);
            }

            if (null != frame.GetRoot().transform.FindChild("awardinfo"))
            {
                frame.GetRoot().transform.FindChild("awardinfo").gameObject.SetActive(false);
            }

            IWelfareFrame tempFrame = frame as IWelfareFrame;
            if (tempFrame != null)
            {
                tempFrame.SetListShow(false);
            }
        }

        //打开默认界面
        private void OpenDefaultFrame()
        {
            // With no menu entries there is nothing to select, so cur_tab keeps whatever value it
            // had.
            if (null == LeftList || 0 >= LeftList.Count)
            {
                Logger.LogWarning("error:list is null");
                return;
            }

            // A nonzero cur_tab that was set before activation is kept; only its menu toggle is
            // checked.
            if (0 != cur_tab)
            {
                Transform tTempTran = gridGo.transform.FindChild(BTNITEMNAME + cur_tab + "/ActivityReward_Item(Clone)");
                if (null != tTempTran)
                {
                    tTempTran.GetComponent<UIToggle>().Set(true);
                }
            }
            else
            {
                // Starts from the first sorted tab. The chain below then overrides it with the
                // first type, in this fixed order, for which WelfareAwardData returns true. Type 1
                // is tested with HasDealRewardday and the others with HasDealActivityType. For
                // example, if types 2 and 7 both return true and 1 does not, tab 2 is chosen.
                cur_tab = LeftList[0];

                if (WelfareAwardData.Inst().HasDealRewardday(1))
                {
                    cur_tab = 1;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(2))
                {
                    cur_tab = 2;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(3))
                {
                    cur_tab = 3;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(5))
                {
                    cur_tab = 5;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(6))
                {
                    cur_tab = 6;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(7))
                {
                    cur_tab = 7;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(8))
                {
                    cur_tab = 8;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(9))
                {
                    cur_tab = 9;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(14))
                {
                    cur_tab = 14;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(15))
                {
                    cur_tab = 15;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(16))
                {
                    cur_tab = 16;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(17))
                {
                    cur_tab = 17;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(28))
                {
                    cur_tab = 28;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(30))
                {
                    cur_tab = 30;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(31))
                {
                    cur_tab = 31;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(32))
                {
                    cur_tab = 32;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(33))
                {
                    cur_tab = 33;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(34))
                {
                    cur_tab = 34;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(35))
                {
                    cur_tab = 35;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(36))
                {
                    cur_tab = 36;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(37))
                {
                    cur_tab = 37;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(38))
                {
                    cur_tab = 38;
                }
                else if (WelfareAwardData.Inst().HasDealActivityType(39))
                {
                    cur_tab = 39;
                }

                // Checks the chosen entry's UIToggle so it shows as selected in the menu; this is
                // skipped if no such entry exists in the grid.
                Transform tTempTran = gridGo.transform.FindChild(BTNITEMNAME + cur_tab + "/ActivityReward_Item(Clone)");
                if (null != tTempTran)
                {
                    tTempTran.GetComponent<UIToggle>().Set(true);
                }
            }
        }

        /// <summary>
        /// Rebuilds LeftList and the menu from the grouped quests, sorted with ActiviSort. An entry
        /// is skipped when dataDic has no data for its act_type, when act_type is 20 or 4, when
        /// sort_id is -1, or when the activity is outside its date range.
        /// </summary>
        private void LoadLeftMenu()
        {
            LeftList.Clear();
            
            List<ActivityQuestData> listTemp = WelfareAwardData.Inst().GetActivityGroupByType();

            if (null == listTemp || 0 >= listTemp.Count)
            {
                Logger.LogWarning("error:list is null");
                return;
            }

            listTemp.Sort(WelfareAwardData.Inst ().ActiviSort);

            for (int i = 0, count = listTemp.Count; i < count; i++)
            {
                // Created before the filters run, so entries that are skipped simply discard it.
                ActitRewdData tTempData = new ActitRewdData();
                if (!WelfareAwardData.Inst().dataDic.ContainsKey(listTemp[i].localData.act_type)
                    || 20 == listTemp[i].localData.act_type
                    || -1 == listTemp[i].localData.sort_id) 
                {
                    continue;
                }

                WelfAcvitityData temp = WelfareAwardData.Inst().dataDic[listTemp[i].localData.act_type];
                // Dates are checked only when both dateBegin and dateEnd are non-empty. Both ends
                // are inclusive, because an entry is skipped only when server time is strictly
                // before the begin or strictly after the end.
                DateTime curdatetime = Formula_cs.GetLongToDateTime(LocalUserData.GetInstance().realToServerTime);
                if (!String.IsNullOrEmpty(temp.activityData.dateBegin)
                    && !String.IsNullOrEmpty(temp.activityData.dateEnd)
                    && (curdatetime < Formula_cs.ConvertStringToDateTime(temp.activityData.dateBegin)
                    || curdatetime > Formula_cs.ConvertStringToDateTime(temp.activityData.dateEnd)))
                {
                    continue;
                }

                tTempData.data = listTemp[i];

                if (4 == tTempData.data.localData.act_type)
                {
                    continue;
                }

                // LeftList is appended in the same order the items are added to the grid, so
                // LeftList[0] is the first visible tab.
                LeftList.Add(listTemp[i].localData.act_type);
                AddItem(REWDITEM, tTempData, LoadItem, true);
            }
            CenterListerCamera();
        }

        /// <summary>
        /// Callback used by AddItem to fill one menu card. The act_type is stored as the button's
        /// EventMsg string, the same text form that OnSelectedTab parses back into an int. The card
        /// also gets its localized name and an optional icon.
        /// </summary>
        private void LoadItem(GridContentUserData userData, GameObject card)
        {
            ActitRewdData data = userData as ActitRewdData;
            if (null == data)
            {
                Logger.LogWarning("Error: ActitRewdData is null");
                return;
            }
            card.GetComponent<BtnMonoHandler>().EventMsg = data.data.localData.act_type.ToString();
            card.transform.FindChild("item/ActivityReward_notice").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(data.data.localData.name);

            // An icon that is empty, or "0" after trimming, leaves the texture component
            // untouched.
            if (!string.IsNullOrEmpty (data.data.localData.icon) && data.data.localData.icon.Trim() != "0")
            {
                card.transform.FindChild("item/texture").GetComponent<UITextureWrap>().textureFileName = "UI/Textures/Activity/" + data.data.localData.icon;

                // The coroutine runs on the texture component itself and, after 0.3 seconds, snaps
                // the texture back to its local origin.
                card.transform.FindChild("item/texture").GetComponent<UITextureWrap>().StartCoroutine(ResetPostion(card.transform.FindChild("item/texture")));
            }
            // Renaming the parent to BtnItem plus act_type is what lets OpenDefaultFrame, GotoTab
            // and InitRemind find this card by activity type.
            card.transform.parent.name = BTNITEMNAME + data.data.localData.act_type.ToString();
            
        }

        /// <summary>
        /// Waits 0.3 seconds, then zeroes the local position. It skips this if the transform was
        /// destroyed in the meantime, since Unity's null comparison is true for destroyed objects.
        /// </summary>
        private IEnumerator ResetPostion(Transform tTexture)
        {
            yield return new WaitForSeconds(0.3f);

            if (null != tTexture)
            {
                tTexture.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Mirrors OnActive: it unregisters the reminders and handlers, then hides the current
        /// child frame. HideItemFrame must run while cur_tab still names that tab. Only afterwards
        /// is cur_tab reset to 0, so the next activation picks a default tab again.
        /// </summary>
        public override void OnDeactive()
        {
            RemindJudge.GetInstance().UnRegisterRemindJudge_Wellfare();

            GUIEventMgr.EventRefreshUICB -= InitRemind;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] -= CloseFrame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardList_Tab] -= OnSelectedTab;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eActivityRule] -= OnActivityRule;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eActivityGetAward] -= OnGetActivityAward;
 
            HideItemFrame();
            cur_tab = 0;
            base.OnDeactive();
        }

        /// <summary>
        /// Runs on each UI refresh event and after tab changes. It updates the remind marker of
        /// every listed tab that is present in the grid and skips missing entries. Each call passes
        /// cur_tab and the tab's own type. Type 1 uses the reward-day remind type, types 30 to 34
        /// each have their own picture type, 39 uses the arrival type, and every other listed type
        /// shares eWellfareStarServer.
        /// </summary>
        public void InitRemind()
        {
            Transform remind_RewardDay = gridGo.transform.FindChild(string.Format(REMINDPATH, 1));
            if (null != remind_RewardDay)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eWellfareRewardDay, new WelfRemindParam(cur_tab, 1), remind_RewardDay.gameObject, false);
            }

            Transform remindar_Startd = gridGo.transform.FindChild(string.Format(REMINDPATH, 2));
            if (null != remindar_Startd)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eWellfareStarServer, new WelfRemindParam(cur_tab, 2), remindar_Startd.gameObject, false);
            }

            Transform remindar_SevenLand = gridGo.transform.FindChild(string.Format(REMINDPATH, 3));
            if (null != remindar_SevenLand)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eWellfareStarServer, new WelfRemindParam(cur_tab, 3), remindar_SevenLand.gameObject, false);
            }

            Transform remindar_FristPay = gridGo.transform.FindChild(string.Format(REMINDPATH, 5));
            if (null != remindar_FristPay)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eWellfareStarServer, new WelfRemindParam(cur_tab, 5), remindar_FristPay.gameObject, false);
            }

            Transform remindar_SinglePayAward = gridGo.transform.FindChild(string.Format(REMINDPATH, 6));
            if (null != remindar_SinglePayAward)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eWellfareStarServer, new WelfRemindParam(cur_tab, 6), remindar_SinglePayAward.gameObject, false);
            }

            Transform remindar_SumPayAward = gridGo.transform.FindChild(string.Format(REMINDPATH, 7));
            if (null != remindar_SumPayAward)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eWellfareStarServer, new WelfRemindParam(cur_tab, 7), remindar_SumPayAward.gameObject, false);
            }

            Transform remindar_RechargeRebate = gridGo.transform.FindChild(string.Format(REMINDPATH, 8));
            if (null != remindar_RechargeRebate)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eWellfareStarServer, new WelfRemindParam(cur_tab, 8), remindar_RechargeRebate.gameObject, false);
            }

            Transform remindar_TotalExpense = gridGo.transform.FindChild(string.Format(REMINDPATH, 9));
            if (null != remindar_TotalExpense)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eWellfareStarServer, new WelfRemindParam(cur_tab, 9), remindar_TotalExpense.gameObject, false);
            }

            Transform remindar_OpenServerFoundation = gridGo.transform.FindChild(string.Format(REMINDPATH, 14));
            if (null != remindar_OpenServerFoundation)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eWellfareStarServer, new WelfRemindParam(cur_tab, 14), remindar_OpenServerFoundation.gameObject, false);
            }

            Transform remindar_DaySign = gridGo.transform.FindChild(string.Format(REMINDPATH, 15));
            if (null != remindar_DaySign)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eWellfareStarServer, new WelfRemindParam(cur_tab, 15), remindar_DaySign.gameObject, false);
            }

            Transform remindar_GivePower = gridGo.transform.FindChild(string.Format(REMINDPATH, 16));
            if (null != remindar_GivePower)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eWellfareStarServer, new WelfRemindParam(cur_tab, 16), remindar_GivePower.gameObject, false);
            }

            Transform remindar_AllWelfare = gridGo.transform.FindChild(string.Format(REMINDPATH, 17));
            if (null != remindar_AllWelfare)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eWellfareStarServer, new WelfRemindParam(cur_tab, 17), remindar_AllWelfare.gameObject, false);
            }

            Transform remindar_ExchangeCode = gridGo.transform.FindChild(string.Format(REMINDPATH, 28));
            if (null != remindar_ExchangeCode)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eWellfareStarServer, new WelfRemindParam(cur_tab, 28), remindar_ExchangeCode.gameObject, false);
            }

            Transform remindar_AT_PIC1 = gridGo.transform.FindChild(string.Format(REMINDPATH, 30));
            if (null != remindar_AT_PIC1)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eShowActPic1, new WelfRemindParam(cur_tab, 30), remindar_AT_PIC1.gameObject, false);
            }

            Transform remindar_AT_PIC2 = gridGo.transform.FindChild(string.Format(REMINDPATH, 31));
            if (null != remindar_AT_PIC2)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eShowActPic2, new WelfRemindParam(cur_tab, 31), remindar_AT_PIC2.gameObject, false);
            }

            Transform remindar_AT_PIC3 = gridGo.transform.FindChild(string.Format(REMINDPATH, 32));
            if (null != remindar_AT_PIC3)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eShowActPic3, new WelfRemindParam(cur_tab, 32), remindar_AT_PIC3.gameObject, false);
            }

            Transform remindar_AT_PIC4 = gridGo.transform.FindChild(string.Format(REMINDPATH, 33));
            if (null != remindar_AT_PIC4)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eShowActPic4, new WelfRemindParam(cur_tab, 33), remindar_AT_PIC4.gameObject, false);
            }

            Transform remindar_AT_PIC5 = gridGo.transform.FindChild(string.Format(REMINDPATH, 34));
            if (null != remindar_AT_PIC5)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eShowActPic5, new WelfRemindParam(cur_tab, 34), remindar_AT_PIC5.gameObject, false);
            }

            Transform remindar_AT_ARRIVAL = gridGo.transform.FindChild(string.Format(REMINDPATH, 39));
            if (null != remindar_AT_ARRIVAL)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eArrivalBattle, new WelfRemindParam(cur_tab, 39), remindar_AT_ARRIVAL.gameObject, false);
            }

        }

        /// <summary>
        /// Handles eFrame_Close and the Android back button. It steps the frame manager back, then
        /// hides the child frame of the current tab.
        /// </summary>
        public void CloseFrame(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
            HideItemFrame();
        }

        /// <summary>
        /// Deactivates the current tab's child frame through the frame manager.
        /// IsOwnOpenCloseAnimation is switched on only for the duration of the Deactive call and
        /// switched off right after. If the frame is not a GUIFrameDefaultImpl, nothing is
        /// deactivated.
        /// </summary>
        public void HideItemFrame()
        {
            if (WelfareAwardData.Inst().dicFrame.ContainsKey((TabType)cur_tab))
            {
                int key = ((int)WelfareAwardData.Inst().dicFrame[(TabType)cur_tab]);
                var FrameBase = GUIFrameMgrFactory.GetInstance().GetFrame(key) as GUIFrameDefaultImpl;
                if (FrameBase == null)
                {
                    return;
                }
                FrameBase.IsOwnOpenCloseAnimation = true;
                GUIFrameMgrFactory.GetInstance().Deactive(key, true, null);
                FrameBase.IsOwnOpenCloseAnimation = false;
            }
            else
            {
                Logger.LogWarning("Error:WelfareAwardData.GetInstance ().dicFrame not Contains Key; key=" + cur_tab);
            }            
        }
        /// <summary>
        /// 子界面响应‘领取’按钮
        /// </summary>
        private void OnGetActivityAward(GameObject go, UnityEngine.Object obj, string command)
        {
            // Handles the award button raised by a child frame. Standard tabs switch to the award
            // view only when they have both a rule and an award button; otherwise the display
            // stays as RefreshFrame left it. Text-only tabs stay text-only.
            switch ((TabType)cur_tab)
            {
                case TabType.None:                    
                case TabType.RewardDay:                    
                case TabType.StartServerRewardsTabindex:
                case TabType.SevenContinueLogin:
                case TabType.FirstPay:
                case TabType.SinglePayAward:
                case TabType.SumPayAward:
                case TabType.RechargeRebate:
                case TabType.TotalExpense:
                case TabType.OpenServerFoundation:
                case TabType.GacheDouble:                    
                case TabType.DaySign:                    
                case TabType.GivePower:
                case TabType.AllWelfare:
                case TabType.TeamLevel:
                case TabType.TeamForces:
                case TabType.TeamRushLevel:
                case TabType.GenPveDoubleDrop:
                case TabType.HardPveDoubleDrop:
                case TabType.PvpDoubleDrop:
                case TabType.WorldBossDoubleDrop:
                case TabType.TowerDoubleDrop:
                case TabType.ResPvpDoubleDrop:
                case TabType.GoldPveDoubleDrop:
                case TabType.ExpPveDoubleDrop:
                case TabType.ExchangeCode:
                case TabType.HolidayAddLanding:
                    if (hasRuleBtn && hasAwardBtn)
                    {
                        BtnToggle(false);
                    }
                    
                    break;

                case TabType.WorldBossAddReward:
                case TabType.GuardTowerAddReward:
                case TabType.GachaAddReward:
                case TabType.ShopMustReward:
                    ShowTextOnly();
                    break;

                case TabType.ShowActPic1:
                case TabType.ShowActPic2:
                case TabType.ShowActPic3:
                case TabType.ShowActPic4:
                case TabType.ShowActPic5:
                case TabType.ArrivalReward:
                    // true puts picture tabs on their award side, hiding the text node and showing
                    // awardinfo.
                    ActPicBtnToggle(true);
                    break;

                case TabType.eMax:
                    break;

                default:
                    ZensaRix.Util.Logger.LogWarning("error : Unknow TabType : " + cur_tab);
                    break;
            }
        }

        /// <summary>
        /// 子界面响应‘规则’按钮，将奖励界面转到文字说明
        /// </summary>
        private void OnActivityRule(GameObject go, UnityEngine.Object obj, string command)
        {
            // Counterpart of OnGetActivityAward with the same case grouping, but it selects the
            // text side: BtnToggle(true) for standard tabs and ActPicBtnToggle(false) for picture
            // tabs. Unknown types are ignored without a log.
            switch ((TabType)cur_tab)
            {
                case TabType.None:
                case TabType.RewardDay:
                case TabType.StartServerRewardsTabindex:
                case TabType.SevenContinueLogin:
                case TabType.FirstPay:
                case TabType.SinglePayAward:
                case TabType.SumPayAward:
                case TabType.RechargeRebate:
                case TabType.TotalExpense:
                case TabType.OpenServerFoundation:
                case TabType.GacheDouble:
                case TabType.DaySign:
                case TabType.GivePower:
                case TabType.AllWelfare:
                case TabType.TeamLevel:
                case TabType.TeamForces:
                case TabType.TeamRushLevel:
                case TabType.GenPveDoubleDrop:
                case TabType.HardPveDoubleDrop:
                case TabType.PvpDoubleDrop:
                case TabType.WorldBossDoubleDrop:
                case TabType.TowerDoubleDrop:
                case TabType.ResPvpDoubleDrop:
                case TabType.GoldPveDoubleDrop:
                case TabType.ExpPveDoubleDrop:
                case TabType.ExchangeCode:
                case TabType.HolidayAddLanding:
                    if (hasRuleBtn && hasAwardBtn)
                    {
                        BtnToggle(true);
                    }
                    break;

                case TabType.WorldBossAddReward:
                case TabType.GuardTowerAddReward:
                case TabType.GachaAddReward:
                case TabType.ShopMustReward:
                    ShowTextOnly();
                    break;
                case TabType.ShowActPic1:
                case TabType.ShowActPic2:
                case TabType.ShowActPic3:
                case TabType.ShowActPic4:
                case TabType.ShowActPic5:
                case TabType.ArrivalReward:
                    ActPicBtnToggle(false);
                    break;
                case TabType.eMax:
                    break;
                default:
                    break;
            }
        }

        //用于指引
        public void GotoTab(string tabid)
        {
            // Selects a tab by its act_type string, exactly as if its menu button had been
            // pressed. It then checks the matching menu toggle so the list shows the tab as
            // selected.
            OnSelectedTab(null, null, tabid);

            Transform tTempTran = gridGo.transform.FindChild(BTNITEMNAME + tabid.ToString() + "/ActivityReward_Item(Clone)");
            if (null != tTempTran)
            {
                UIToggle tTempToggle = tTempTran.GetComponent<UIToggle>();
                if(null != tTempToggle)
                {
                    tTempToggle.Set(true);
                }
            }
        }

        /// <summary>
        /// Returns for an empty command, a parsed id of -1, the tab that is already selected, or a
        /// tab without a frame mapping. Otherwise it switches cur_tab, pushes the new data and then
        /// refreshes the display.
        /// </summary>
        private void OnSelectedTab(GameObject go, UnityEngine.Object obj, string command)
        {
            if (string.IsNullOrEmpty(command))
            {
                return;
            }

            int id = -1;
            int.TryParse(command, out id);

            if (id == -1)
            {
                return;
            }

            if (cur_tab == id)
            {
                return;
            }

            if (!WelfareAwardData.Inst().dicFrame.ContainsKey((TabType)id))
            {
                return;
            }
            // The old child frame is hidden only when the new tab uses a different frame id. Tabs
            // that share a frame keep it open and only receive new data.
            if (WelfareAwardData.Inst().dicFrame.ContainsKey((TabType)cur_tab)
                && (WelfareAwardData.Inst().dicFrame[(TabType)cur_tab] != WelfareAwardData.Inst().dicFrame[(TabType)id]))
            {
                HideItemFrame();
            }
            // temp_id keeps the old tab for the shared-frame check below, because cur_tab has to
            // change before SetFrameData runs.
            int temp_id = cur_tab;
            cur_tab = id;
            SetFrameData();
            // When the old and new tabs share a frame and that frame is an ActivityShowPicFrame,
            // it is refreshed explicitly, because it stays active and is not reopened.
            if (WelfareAwardData.Inst().dicFrame.ContainsKey((TabType)temp_id)
                && (WelfareAwardData.Inst().dicFrame[(TabType)temp_id] == WelfareAwardData.Inst().dicFrame[(TabType)id]
                && (temp_id != id)))
            {
                var frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)WelfareAwardData.Inst().dicFrame[(TabType)cur_tab]);
                if (frame is ActivityShowPicFrame)
                {
                    var activityFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)WelfareAwardData.Inst().dicFrame[(TabType)cur_tab]) as ActivityShowPicFrame;
                    activityFrame.Refresh();               
                }
            }

            // Reminders and the child frame are updated last, once cur_tab holds the new tab,
            // since both read it.
            InitRemind();

            GotoLeftChildFrame();
        }

        /// <summary>
        /// If the tab's child frame is already active, RefreshFrame runs at once. Otherwise the
        /// frame is activated with RefreshFrame as its callback, so the header and buttons are set
        /// only after the child exists. Tabs without a frame mapping are ignored.
        /// </summary>
        private void GotoLeftChildFrame()
        {
            if (!WelfareAwardData.Inst().dicFrame.ContainsKey((TabType)cur_tab))
            {
                return;
            }
            if (GUIFrameMgrFactory.GetInstance().IsActive((int)WelfareAwardData.Inst().dicFrame[(TabType)cur_tab], false))
            {
                RefreshFrame();
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().Active((int)WelfareAwardData.Inst().dicFrame[(TabType)cur_tab], new ZensaRix.Util.Void_Void(RefreshFrame));
            }
        }

        /// <summary>
        /// Runs the base back-button handling first, then the normal close path, which also hides
        /// the child frame.
        /// </summary>
        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            CloseFrame(null,null,string.Empty );
        }
    }
}
