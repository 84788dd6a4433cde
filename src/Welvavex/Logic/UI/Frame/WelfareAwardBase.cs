/*
 * A list frame for one welfare activity tab. It shows descriptive text, an optional tips line and
 * action button, and a sorted list of reward quests whose claim buttons send a request to the
 * server. SetData only stores the quest and activity. OnActive subscribes the button events,
 * renders the text (which decides btnShow and txtShow), picks the small or big scroll view from
 * those flags, then rebuilds the list. RefreshRewards sorts the tab's quests into buckets, and
 * each row is filled by OnReFreshAward through ShowAwardBtn and ShowItem. A successful claim
 * updates quest.serverData in place and redraws only the clicked row.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Db;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class WelfareAwardBase : ListFrameBase ,IWelfareFrame
    {
        public WelfareAwardBase(int id)
            : base(id)
        {
        }
        /// <summary>
        /// Only quests whose act_type equals this tab value are listed. Subclasses override it to
        /// pick the tab.
        /// </summary>
        protected virtual TabType curtabType { get; set; }
        /// <summary>
        /// SetFrameText sets these two flags, and OnActive reads them to choose the scroll view, so
        /// the text must be rendered first.
        /// </summary>
        private bool btnShow = false;
        private bool txtShow = false;
        private ActivityQuestData done;
        private WelfAcvitityData data;
        public override void OnInitOnce()
        {
            // Assigned before calling the base, so the path is already set while base
            // initialisation runs.
            framePrefabFile = "UI/Prefab/Layer_Background/ActivityReward/ActivityRewardInfo.prefab";
            base.OnInitOnce();
        }
        /// <summary>
        /// Stores the pair without drawing anything; the frame uses it on its next activation.
        /// </summary>
        public void SetData(ActivityQuestData _done, WelfAcvitityData _data)
        {
            done = _done;
            data = _data;
        }
        public virtual void SetFrameText(ActivityQuestData done, WelfAcvitityData data)
        {
            // With a missing argument the method logs and returns, leaving the previous text and
            // the btnShow and txtShow flags unchanged.
            if (done == null || data == null)
            {
                ZensaRix.Util.Logger.LogWarning("done is null");
                return;
            }
            // A nonzero text id switches each part on. For example, action 0 with tips 5 hides the
            // button and shows the tips, keeps note_down visible, and leads OnActive to the small
            // scroll view.
            btnShow = done.localData.action != 0;
            txtShow = done.localData.tips != 0;
            GetRoot().transform.FindChild("awardinfo/note").gameObject.SetActive(done.localData.explan != 0);
            // Each date needs at least five '/'-separated parts, which supply the ten placeholders
            // used by both the explanation and the description.
            string[] start = data.activityData.dateBegin.Split('/');
            string[] end = data.activityData.dateEnd.Split('/');
            GetRoot().transform.FindChild("awardinfo/note/note_txt").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(done.localData.explan,new string[] 
																			  {start[0],start[1],start[2],start[3],start[4],
																			   end[0],end[1],end[2],end[3],end[4]});
            GetRoot().transform.FindChild("text/ContentPanel/Text/text").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(done.localData.des,new string[] 
																			  {start[0],start[1],start[2],start[3],start[4],
																			   end[0],end[1],end[2],end[3],end[4]});
            GetRoot().transform.FindChild("awardinfo/note_down/text").gameObject.SetActive(txtShow);

            // The tips text is formatted with the player's level as its only argument.
            GetRoot().transform.FindChild("awardinfo/note_down/text").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(done.localData.tips, new string[] { LocalUserData.GetInstance().userListData.level.ToString() });
            GetRoot().transform.FindChild("awardinfo/note_down/pay_btn").gameObject.SetActive(btnShow);
            // The goto_ui value travels as the button's event message string to the action
            // handler.
            GetRoot().transform.FindChild("awardinfo/note_down/pay_btn").GetComponent<BtnMonoHandler>().EventMsg = done.localData.goto_ui.ToString();
            GetRoot().transform.FindChild("awardinfo/note_down/pay_btn/name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(done.localData.action);
            GetRoot().transform.FindChild("awardinfo/note_down").gameObject.SetActive(btnShow || txtShow);
        }
        private void SelectScrollView(bool smallOrBig)
        {
            // True selects ScrollViewSmall and false selects ScrollViewBig.
            string name = smallOrBig ? "ScrollViewSmall" : "ScrollViewBig";
            // Overwrites the inherited scrollView and gridGo fields, so the list is built in the
            // chosen view.
            scrollView = root.transform.FindChild(name).GetComponent<UIScrollView>();
            gridGo = scrollView.transform.FindChild("Grid").GetComponent<UIGrid>();
        }
        public void SetListShow(bool show)
        {
            if (scrollView != null)
            {
                scrollView.gameObject.SetActive(show);
            }
        }
        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eWelfareAward] += OnClickWelfareAward;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eWelfareAwardUndone] += OnClickWelfareAwardUndone;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOperateAction] += OnClickAction;
            // The text must be set before SelectScrollView, because the choice of view depends on
            // the flags set here.
            SetFrameText(done, data);
            SelectScrollView(btnShow || txtShow);
            RefreshRewards();
        }
        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eWelfareAward] -= OnClickWelfareAward;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eWelfareAwardUndone] -= OnClickWelfareAwardUndone;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOperateAction] -= OnClickAction;
            base.OnDeactive();
        }
        protected virtual void OnClickAction(GameObject go, object obj, string command)
        {
            WelfareUIUtil.Inst().OnClickAction(go, obj, command);
        }
        protected void OnClickWelfareAwardUndone(GameObject go, UnityEngine.Object obj, string command)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips);
        }
        protected virtual void OnClickWelfareAward(GameObject go, UnityEngine.Object obj, string command)
        {
            int id = -1;
            // The command is the quest id that OnReFreshAward wrote into the row button's
            // EventMsg. Non-numeric input is logged and ignored.
            if (!int.TryParse(command, out id))
            {
                ZensaRix.Util.Logger.LogWarning("Error:command convert to int error;command=" + command);
                return;
            }
            // The dictionary indexer throws KeyNotFoundException for an id that is not present.
            ActivityQuestData quest = WelfareAwardData.Inst().ActivityQuestsDic[id];
            // The VIP requirement is checked before the level requirement. For example, a player
            // at VIP 2 claiming a VIP 3 quest sees message 72005 with "3" and sends no request.
            if (LocalUserData.GetInstance().userListData.vip < quest.localData.vip)
            {
                MessageBox.Show(MLangMgr.Inst().GetTextById(72005, new string[] { quest.localData.vip.ToString() }), EMsgBoxType.eOkBtn);
                return;
            }
            if (LocalUserData.GetInstance().userListData.level < quest.localData.open_level)
            {
                MessageBox.Show(MLangMgr.Inst().GetTextById(72004, new string[] { quest.localData.open_level.ToString() }), EMsgBoxType.eOkBtn);
                return;
            }
            // The screen stays blocked until the reply arrives, and the callback unblocks it first
            // on both success and error.
            UIUtil.BlockScreenForWaiting(true);
            CTSgetActivityGift msg = new CTSgetActivityGift();
            msg.ActivityID = id;
            SocketClient.ShareInstance().SendMsg(msg, delegate(SimpleJson.JsonObject jd)
            {
                UIUtil.BlockScreenForWaiting(false);
                STCgetActivityGift st = new STCgetActivityGift();
                st.Parse(jd);
                if (st.code == ErrorCode.OK)
                {
                    UICommonUtil.ForwardGetGiftFrame(st.Rewards);
                    // go is the clicked button. Its collider is turned off against a second claim,
                    // and its parent row is redrawn from the server's new status.
                    go.GetComponent<BoxCollider>().enabled = false;
                    quest.serverData = st.NewStatus;
                    ShowAwardBtn(quest, WelfareAwardData.Inst().GetActivitySeting(quest.localData.act_type, quest.localData.id), go.transform.parent.gameObject);
                    HomeFrame mainbase = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame) as HomeFrame;
                    if (mainbase != null && mainbase.GetRoot() != null)
                    {
                        // The home frame is refreshed only when it exists and has a root.
                        mainbase.OnEventRefreshOprationUICB();
                    }
                }
                else
                {
                    // A failure code is forwarded as a "nethint" event instead of being shown
                    // here.
                    ZensaRix.Event.EventSystem.Instance().DispatchEvent("nethint", st.code);
                }

            });
        }


        private void GoToGetGiftFrame(quest_activity_info.quest_activity_info_data data)
        {
            UICommonUtil.ForwardGetGiftFrame(data);
        }
        protected virtual void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject go = InstantiateFrame(asset.Asset);
            SetRoot(go);
        }
        /// <summary>
        /// Rebuilds the list from scratch after clearing the grid.
        /// </summary>
        void RefreshRewards()
        {
            ClearGrid();
            List<ActivityQuestData> hasGet = new List<ActivityQuestData>();
            List<ActivityQuestData> canGet = new List<ActivityQuestData>();
            List<ActivityQuestData> cannotGet = new List<ActivityQuestData>();
            foreach (KeyValuePair<int, ActivityQuestData> kv in WelfareAwardData.Inst().ActivityQuestsDic)
            {
                if (kv.Value.localData.act_type != (int)curtabType) continue;
                activityDone sd = WelfareAwardData.Inst().GetActivitySeting(kv.Value.localData.act_type, kv.Value.localData.id);
                if (sd == null)
                {
                    ZensaRix.Util.Logger.LogWarning("Error:done is null");
                    continue;
                }
                // A get_num of 0 means the claim count is unlimited. With get_num 2 and times 2,
                // the quest is exhausted and counts as claimed. Otherwise, done 5 against goal 10
                // is not reached; done at or above the goal with sts 0 is claimable, and any other
                // sts counts as claimed.
                if (kv.Value.localData.get_num == 0 || kv.Value.serverData.times < kv.Value.localData.get_num)
                {

                    if (kv.Value.serverData.done >= sd.goal)
                    {
                        if (kv.Value.serverData.sts == 0)
                        {
                            canGet.Add(kv.Value);//已达成,未领奖
                        }
                        else
                        {
                            hasGet.Add(kv.Value);//已领奖
                        }
                    }
                    else
                    {
                        cannotGet.Add(kv.Value);//未达成
                    }
                }
                else
                {
                    hasGet.Add(kv.Value);//可领次数已用完
                }
            }
            hasGet.Sort(WelfareAwardData.Inst().ActiviSort);
            canGet.Sort(WelfareAwardData.Inst().ActiviSort);
            cannotGet.Sort(WelfareAwardData.Inst().ActiviSort);
            // Rows are added with claimable first, then not reached, then claimed, each group
            // sorted by ActiviSort.
            LoadListData(canGet);
            LoadListData(cannotGet);
            LoadListData(hasGet);
            CenterListerCamera();
        }
        void LoadListData(List<ActivityQuestData> list)
        {
            foreach (ActivityQuestData quest in list)
            {
                if (quest.localData.act_type != (int)curtabType) continue;
                AddItem("UI/Prefab/Layer_Background/ActivityReward/Quest/ActivityQuestFrame.prefab"
                    , quest, OnReFreshAward, true);
            }
        }
        /// <summary>
        /// Sets the row to one of three states: claimable, already claimed, or locked because the
        /// goal is not met. A null setting logs and leaves the row untouched.
        /// </summary>
        protected void ShowAwardBtn(ActivityQuestData actData, activityDone done, GameObject go)
        {
            if (done == null)
            {
                ZensaRix.Util.Logger.LogWarning("Error:done is null");
                return;
            }
            if (actData.serverData.done >= done.goal)
            {
                if (actData.serverData.sts == 0)
                {
                    // Only this state turns the claim button's collider back on; OnReFreshAward
                    // disables it by default.
                    go.transform.Find("btn").GetComponent<BoxCollider>().enabled = true;//领取
                    go.transform.FindChild("btn/getgift").gameObject.SetActive(true);//领取
                    go.transform.FindChild("btn/alreadyicon").gameObject.SetActive(false);//已领取
                    go.transform.FindChild("Button_Lock").gameObject.SetActive(false);//未达成
                }
                else
                {
                    go.transform.FindChild("btn/getgift").gameObject.SetActive(false);
                    go.transform.FindChild("btn/alreadyicon").gameObject.SetActive(true);
                    go.transform.FindChild("Button_Lock").gameObject.SetActive(false);
                    // Removing the handler stops the claimed row from sending further events.
                    GameObject.Destroy(go.GetComponent<BtnMonoHandler>());
                }
            }
            else
            {
                go.transform.FindChild("btn/getgift").gameObject.SetActive(false);
                go.transform.FindChild("btn/alreadyicon").gameObject.SetActive(false);
                go.transform.FindChild("Button_Lock").gameObject.SetActive(true);
                // In the locked state the row's own collider stays enabled while the claim
                // button's collider remains off.
                go.GetComponent<BoxCollider>().enabled = true;
            }
        }
        public void OnReFreshAward(GridContentUserData userData, GameObject go)
        {
            go.transform.Find("title/explain").gameObject.SetActive(false);
            ActivityQuestData kv = (ActivityQuestData)userData;
            activityDone sd = WelfareAwardData.Inst().GetActivitySeting(kv.localData.act_type, kv.localData.id);
            if (sd == null)
            {
                ZensaRix.Util.Logger.LogWarning("Error:done is null");
                return;
            }
            go.transform.Find("title/text").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(kv.localData.gift_name1, new string[] { sd.goal.ToString() });

            // Disabled by default and re-enabled only by ShowAwardBtn when the quest is claimable.
            go.transform.Find("btn").GetComponent<BoxCollider>().enabled = false;//领取
            // Stores the quest id that OnClickWelfareAward parses when this button is clicked.
            go.transform.Find("btn").GetComponent<BtnMonoHandler>().EventMsg = kv.localData.id.ToString();
            // Uses the same exhaustion test as RefreshRewards, so rows with no claims left always
            // show as claimed.
            if (kv.localData.get_num == 0 || kv.serverData.times < kv.localData.get_num)
            {
                ShowAwardBtn(kv, sd, go);
            }
            else
            {
                go.transform.FindChild("btn/getgift").gameObject.SetActive(false);
                go.transform.FindChild("btn/alreadyicon").gameObject.SetActive(true);
                go.transform.FindChild("Button_Lock").gameObject.SetActive(false);
                GameObject.Destroy(go.GetComponent<BtnMonoHandler>());
            }
            // With no reward list, the four item slots are left as the prefab has them.
            if (sd.rewards == null)
                return;
            for (int i = 1; i <= 4; i++)
            {
                ShowItem(go, sd , i );
            }
        }
        void ShowItem(GameObject go, activityDone done, int num)
        {
            GameObject item = go.transform.Find("item/item" + num.ToString()).gameObject;
            // Slots map to rewards one-to-one. With 2 rewards, item1 and item2 draw rewards[0] and
            // rewards[1], and item3 and item4 get their colliders turned off.
            if ( num <= done.rewards.Count )
            {
                EIDType type = Formula_cs.GetIdType( done.rewards[num - 1].id);
                UICommonUtil.DrawGiftByType( type, done.rewards[num - 1].id, done.rewards[num - 1].num, item );
            }
            else
            {
                item.GetComponent<BoxCollider>().enabled = false;
            }
        }
        /// <summary>
        /// Androidback键处理
        /// </summary>
        public override void CloseByAndroidBackBtn()
        {
            ActitRewdConl myframe = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eActivReward) as ActitRewdConl;
            myframe.CloseByAndroidBackBtn();
        }
    }
}
