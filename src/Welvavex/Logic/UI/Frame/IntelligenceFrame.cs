/*
 * Shows the player's PVP battle reports from LocalUserData as a list on the left and the selected
 * report's details on the right. OnActive subscribes four handlers, rebuilds the rows through
 * updateIntelligenceList (ReFreshIntelligences is passed as the per-row fill callback), hides the
 * detail panel and then selects the first report. Selecting a row stores its report id in page,
 * fills the detail panel, marks an unread report read locally, tells the server with
 * CTSreadPvpHistory and recounts unread reports. The collect button sends CTSgetPvpResource and,
 * on success, shows the reward and swaps in the other button. OnDeactive removes the same four
 * handlers, so activation and deactivation must stay paired or each click would be handled more
 * than once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using ZensaRix.NetWork;
using SimpleJson;
using Welvavex.Logic.Scene;
using Welvavex.Logic.Stage;
using ZensaRix.Event;
using ZensaRix.MLan;

namespace Welvavex.Logic.UI.Frame
{
    public class IntelligenceFrame : ListFrameBase, TabContentFrameBase
    {
        /// <summary>
        /// Maps a report id (Intelligence_data.id) to its row GameObject; it is cleared and
        /// refilled on every updateIntelligenceList call, so stale rows never stay in it.
        /// </summary>
        public Dictionary<int, GameObject> intelligenceGoDic = new Dictionary<int, GameObject> ();
        /// <summary>
        /// Unread reports counted while rows are filled or by UpdateCount; shown as "unread/total"
        /// in left/num.
        /// </summary>
        int intelligence_unread_count;
        /// <summary>
        /// Holds the id of the last clicked report, not a list index; it starts at 0 and
        /// NewIntelligenceReFreshUI uses it to reselect that report.
        /// </summary>
        int page;
        /// <summary>
        /// Null until SetWidget is called; ReFresh checks for null before using it.
        /// </summary>
        protected TabWidgets tabWidget = null;

        public IntelligenceFrame(int id) : base(id)
        {
            
        }

        public override void OnInitOnce ()
        {
            // Set before base.OnInitOnce runs so the base call sees this prefab path.
            framePrefabFile = "UI/Prefab/Layer_Background/Intelligence/IntelligenceFrame.prefab";
            base.OnInitOnce ();
        }

        public override void OnActive ()
        {
            base.OnActive ();
            GUIEventMgr.funcs [(int)GUIFrameEventID.eClickIntelligenceItem] += OnClickIntelligenceItem;
            GUIEventMgr.funcs [(int)GUIFrameEventID.eClickIntelligenceRevenge] += OnClickIntelligenceRevenge;
            GUIEventMgr.funcs [(int)GUIFrameEventID.eGetPVPRes] += OnGetPVPRes;
            GUIEventMgr.EventRefreshUICB += NewIntelligenceReFreshUI;
            updateIntelligenceList ();
            // Runs after the rows are built, so the right panel and both buttons start hidden
            // until a report is selected.
            ClearIntelligenceContent ();
            List<IntelligenceData> intelligenceLists = LocalUserData.GetInstance ().intelligenceLists;
            // With no reports the detail panel stays hidden and nothing is selected.
            if (intelligenceLists == null || intelligenceLists.Count < 1)
                return;
            // The first report is auto-selected; go and obj are passed as null because the handler
            // does not use them, but it still marks that report read and syncs it.
            int internalId = intelligenceLists [0].Intelligence_data.id;
            OnClickIntelligenceItem (null, null, internalId.ToString ());
            // Only the row toggle is set here; the detail panel was already filled by the call
            // above.
            if (intelligenceGoDic.ContainsKey (internalId)) {
                UIToggle uiItemWrap = intelligenceGoDic [internalId].transform.GetComponent (typeof(UIToggle)) as UIToggle;
                uiItemWrap.value = true;
            }
        }

        public override void OnDeactive ()
        {
            GUIEventMgr.funcs [(int)GUIFrameEventID.eClickIntelligenceItem] -= OnClickIntelligenceItem;
            GUIEventMgr.funcs [(int)GUIFrameEventID.eClickIntelligenceRevenge] -= OnClickIntelligenceRevenge;
            GUIEventMgr.funcs [(int)GUIFrameEventID.eGetPVPRes] -= OnGetPVPRes;
            GUIEventMgr.EventRefreshUICB -= NewIntelligenceReFreshUI;
            base.OnDeactive ();
        }

        void NewIntelligenceReFreshUI ()
        {
            updateIntelligenceList ();
            // Nothing more is done unless page still names a report whose row was rebuilt by
            // updateIntelligenceList.
            if (!intelligenceGoDic.ContainsKey (page))
                return;
            // The row toggle is checked before the list is tested, so the highlight comes back
            // even when the later early return fires.
            UIToggle uiItemWrap = intelligenceGoDic[page].transform.GetComponent (typeof(UIToggle)) as UIToggle;
            uiItemWrap.value = true;
            List<IntelligenceData> intelligenceLists = LocalUserData.GetInstance ().intelligenceLists;
            if (intelligenceLists == null || intelligenceLists.Count < 1)
                return;
            // Re-selecting the stored id refills the detail panel and sends
            // Event_ReceiveIntelligence again before the tab widget is refreshed.
            OnClickIntelligenceItem (null, null, page.ToString());
            ReFresh ();
        }

        void OnClickIntelligenceItem (GameObject go, UnityEngine.Object obj, string command)
        {
            // command is the row's EventMsg, the report id as text; a non-numeric string makes
            // int.Parse throw.
            page = int.Parse (command);
            updateIntelligenceContent (page);
            // Indexing the dictionary throws if the id is missing, so intelligenceListsDic must
            // hold every id that appears in intelligenceLists.
            IntelligenceData data = LocalUserData.GetInstance ().intelligenceListsDic [page];
            // Only the first click on an unread report changes the flag, hides its tag, sends the
            // server sync and recounts; clicking a read report sends nothing to the server.
            if (data.Intelligence_data.isread == 0) {
                data.Intelligence_data.isread = 1;
                UpdateNew (intelligenceGoDic [page], false);
                IntelligenceStatusSync (page);
                UpdateCount ();
            }
            // Sent on every click, whether or not the report was unread.
            Event_ReceiveIntelligence evt = new Event_ReceiveIntelligence();
            IEventFactory.GetInstance().SendEvent(evt);
        }

        void OnClickIntelligenceRevenge (GameObject go, UnityEngine.Object obj, string command)
        {
            // The command is ignored; the button just opens the PVP map at its current position.
            StageHome.GetInstance ().ShowHome2Map(IGameMapFactory.GetInstance ().GetCurMapPosIdxByMapType (EMapType.ePvpMap), EStageDifficulty.eNormal, EFrom.eHome);
        }

        private void OnGetPVPRes(GameObject go, UnityEngine.Object obj, string command)
        {
            // command is the report id placed in GetResButton's EventMsg by EnableGetResBtn.
            int intelligenceId = int.Parse(command);
            // The screen stays blocked until the reply arrives; both reply branches unblock it.
            UIUtil.BlockScreenForWaiting (true,EEvent_WaitingBlockState.eDelayCard);
            CTSgetPvpResource sendTSGetPvpResource = new CTSgetPvpResource ();
            sendTSGetPvpResource.Id = intelligenceId;
            SocketClient.ShareInstance ().SendMsg (sendTSGetPvpResource, (JsonObject jd) => {
                STCgetPvpResource stcGetPvpResource = new STCgetPvpResource ();
                stcGetPvpResource.Parse (jd);
                if(stcGetPvpResource.code == ErrorCode.OK){
                    UIUtil.BlockScreenForWaiting (false,EEvent_WaitingBlockState.eDelayCard);
                    List<int> idTypeList = new List<int>();
                    List<int> idNumList = new List<int>();
                    IntelligenceData data = LocalUserData.GetInstance().intelligenceListsDic[intelligenceId];
                    // Report type 1 gives item id 9001 and type 2 gives 9002, the same numbers
                    // used as text ids for the Res_Robbed label.
                    if(data.Intelligence_data.type == 1)
                    {
                        idTypeList.Add(9001);
                    }
                    else if(data.Intelligence_data.type == 2)
                    {
                        idTypeList.Add(9002);
                    }
                    // res is passed as it is; the doubling from DoubleOpening only affects the
                    // amount shown in the detail label.
                    idNumList.Add(data.Intelligence_data.res);
                    UICommonUtil.ForwardGetGiftFrame(idTypeList,idNumList);
                    // After collecting, the collect button is hidden and Button is shown with the
                    // report's sid, matching the got != 0 state in updateIntelligenceContent.
                    EnableGetResBtn(false);
                    EnableBtn(true,data.Intelligence_data.sid);
                }
                else{
                    UIUtil.BlockScreenForWaiting (false,EEvent_WaitingBlockState.eDelayCard);
                    // Failure codes go out as a "nethint" event instead of being shown here.
                    EventSystem.Instance().DispatchEvent("nethint", stcGetPvpResource.code);
                }
            });
        }

        public void updateIntelligenceList ()
        {
            // Rows are rebuilt from scratch, so the grid, the id map and the unread count all
            // restart empty.
            ClearGrid ();
            List<IntelligenceData> intelligenceLists = LocalUserData.GetInstance ().intelligenceLists;
            int intelligenceCount = intelligenceLists.Count;
            intelligence_unread_count = 0;
            intelligenceGoDic.Clear();
            foreach (IntelligenceData intelligenceData in intelligenceLists) {
                AddItem ("UI/Prefab/Layer_Background/Intelligence/Intelligence.prefab", intelligenceData, ReFreshIntelligences, true);

            }
            // The label reads unread over total, e.g. 3 unread of 10 reports gives "3/10"; the
            // unread part is only what ReFreshIntelligences has counted by this point.
            root.transform.FindChild ("left/num").gameObject.GetComponent<UILabel> ().text = intelligence_unread_count.ToString () + "/" + intelligenceCount.ToString ();
            CenterListerCamera ();
        }

        /// <summary>
        /// Fills one row: records it in intelligenceGoDic, sets title, subtitle, unread tag and
        /// time, and sets the click message to the report id.
        /// </summary>
        void ReFreshIntelligences (GridContentUserData userData, GameObject go_intelligence)
        {
            IntelligenceData intelligenceData = (IntelligenceData)userData;
            int intelligenceId = intelligenceData.Intelligence_data.id;
            // A repeated id replaces the earlier row, so the map keeps the last row built for that
            // id.
            if(!intelligenceGoDic.ContainsKey(intelligenceId)){
                intelligenceGoDic.Add(intelligenceId, go_intelligence);
            }
            else{
                intelligenceGoDic[intelligenceId] = go_intelligence;
            }
            int p_type = intelligenceData.Intelligence_data.p_type;
            int type = intelligenceData.Intelligence_data.type;
            int result = intelligenceData.Intelligence_data.result;
            int isread = intelligenceData.Intelligence_data.isread;
            EIntelligenceTitle title = EIntelligenceTitle.eNone;
            EIntelligenceSubTitle subTitle = EIntelligenceSubTitle.eNone;
            // result selects failure (0) or success (1) and p_type selects defense (0) or attack
            // (1); e.g. result 1, p_type 0 gives eDefenseSucceed, while other values leave eNone.
            if(result==0){
                if(p_type==0){
                    title = EIntelligenceTitle.eDefenseFailure;
                }
                else if(p_type==1){
                    title = EIntelligenceTitle.eAttackFailure;
                }
                // For a failed battle the subtitle tells which mine was attacked; for a successful
                // one it tells which mine was attacked by the player.
                if(type==1){
                    subTitle = EIntelligenceSubTitle.eGoldMineAttacked;
                }
                else if(type==2){
                    subTitle = EIntelligenceSubTitle.eGemMineAttacked;
                }
            }
            else if(result==1){
                if(p_type==0){
                    title = EIntelligenceTitle.eDefenseSucceed;
                }
                else if(p_type==1){
                    title = EIntelligenceTitle.eAttackSucceed;
                }
                if(type==1){
                    subTitle = EIntelligenceSubTitle.eAttackGoldMine;
                }
                else if(type==2){
                    subTitle = EIntelligenceSubTitle.eAttackGemMine;
                }
            }
            // The enum values are cast to text ids for MLangMgr.
            go_intelligence.transform.FindChild ("GameObject/name").gameObject.GetComponent<UILabel> ().text = MLangMgr.Inst ().GetText ((int)title);
            go_intelligence.transform.FindChild ("GameObject/content").gameObject.GetComponent<UILabel> ().text = MLangMgr.Inst ().GetText ((int)subTitle);
            // An isread value other than 0 or 1 leaves the tag and background as they are.
            if(isread==0){
                intelligence_unread_count++;
                UpdateNew(go_intelligence, true);
            }
            else if(isread==1){
                UpdateNew(go_intelligence, false);
            }
            go_intelligence.transform.FindChild ("GameObject/time").gameObject.GetComponent<UILabel> ().text = UICommonUtil.GetUnixTimeStamp (intelligenceData.Intelligence_data.gapTime);
            // With eventID eClickIntelligenceItem, the click reaches OnClickIntelligenceItem,
            // which parses this id string.
            go_intelligence.GetComponent<BtnMonoHandler> ().EventMsg = string.Empty + intelligenceId;
            go_intelligence.GetComponent<BtnMonoHandler> ().eventID = GUIFrameEventID.eClickIntelligenceItem;
        }

        /// <summary>
        /// true shows the unread Tag and enables the dark background sprite; false hides both.
        /// </summary>
        void UpdateNew(GameObject go, bool b){
            if(b){
                go.transform.FindChild ("GameObject/Tag").gameObject.SetActive(true);
                go.transform.FindChild ("GameObject/under_black").gameObject.GetComponent<UISprite> ().enabled = true;
            }
            else{
                go.transform.FindChild ("GameObject/Tag").gameObject.SetActive(false);
                go.transform.FindChild ("GameObject/under_black").gameObject.GetComponent<UISprite> ().enabled = false;
            }
        }

        void ClearIntelligenceContent ()
        {
            // Called with the default false, so right/background is hidden.
            SetActiveIntelligenceContent ();
            EnableBtn (false);
            EnableGetResBtn (false);
        }

        void SetActiveIntelligenceContent(bool b = false){
            GetRoot ().transform.Find ("right/background").gameObject.SetActive (b);
        }

        /// <summary>
        /// Showing the button also writes the report id into its EventMsg for OnGetPVPRes; hiding
        /// leaves the old EventMsg in place.
        /// </summary>
        void EnableGetResBtn (bool b, int id = -1)
        {
            if (b) {
                root.transform.FindChild ("right/GetResButton").gameObject.SetActive (b);
                root.transform.FindChild ("right/GetResButton").gameObject.GetComponent<BtnMonoHandler> ().EventMsg = id.ToString ();
            } else {
                root.transform.FindChild ("right/GetResButton").gameObject.SetActive (b);
            }
        }

        /// <summary>
        /// Same pattern as EnableGetResBtn; callers here pass the report's sid as the message.
        /// </summary>
        void EnableBtn (bool b, int id = -1)
        {
            if (b) {
                root.transform.FindChild ("right/Button").gameObject.SetActive (b);
                root.transform.FindChild ("right/Button").gameObject.GetComponent<BtnMonoHandler> ().EventMsg = id.ToString ();
            } else {
                root.transform.FindChild ("right/Button").gameObject.SetActive (b);
            }
        }

        void updateIntelligenceContent (int id)
        {
            // The panel is shown again because ClearIntelligenceContent hid it.
            if (!GetRoot ().transform.Find ("right/background").gameObject.activeInHierarchy)
                GetRoot ().transform.Find ("right/background").gameObject.SetActive (true);
            // Unlike the row, the detail panel derives only the title; the subtitle is not shown
            // here.
            IntelligenceData intelligenceData = LocalUserData.GetInstance ().intelligenceListsDic [id];
            EIntelligenceTitle title = EIntelligenceTitle.eNone;
            int p_type = intelligenceData.Intelligence_data.p_type;
            int type = intelligenceData.Intelligence_data.type;
            int result = intelligenceData.Intelligence_data.result;
            if (result == 0) {
                if (p_type == 0) {
                    title = EIntelligenceTitle.eDefenseFailure;
                } else if (p_type == 1) {
                    title = EIntelligenceTitle.eAttackFailure;
                }
            } else if (result == 1) {
                if (p_type == 0) {
                    title = EIntelligenceTitle.eDefenseSucceed;
                } else if (p_type == 1) {
                    title = EIntelligenceTitle.eAttackSucceed;
                }
            }
            root.transform.FindChild ("right/background/Intelligence_name").gameObject.GetComponent<UILabel> ().text = MLangMgr.Inst ().GetText ((int)title);

            //我方矿坑名
            root.transform.FindChild ("right/background/Mine_name").gameObject.GetComponent<UILabel> ().text = MLangMgr.Inst ().GetText (Formula_cs.GetPVEStoryById (intelligenceData.Intelligence_data.sid).name);

            //产量显示
            if (type == 1) {
                root.transform.FindChild ("right/background/Mine_Output_Hour").gameObject.GetComponent<UILabel> ().text = MLangMgr.Inst ().GetText (70414);
            } else if (type == 2) {
                root.transform.FindChild ("right/background/Mine_Output_Hour").gameObject.GetComponent<UILabel> ().text = MLangMgr.Inst ().GetText (70415);
            }
            // Output period and amount come from the stage data for sid and fill the two values of
            // text 910734.
            string outputMinute = Formula_cs.GetPVEStoryById (intelligenceData.Intelligence_data.sid).output_period.ToString ();
            string outputNum = Formula_cs.GetPVEStoryById (intelligenceData.Intelligence_data.sid).output_num.ToString ();
            root.transform.FindChild ("right/background/Mine_Output_Hour_Num").gameObject.GetComponent<UILabel> ().text = MLangMgr.Inst ().GetTextById (910734, outputMinute, outputNum);

            //对方信息
            root.transform.FindChild ("right/background/Enemy_Name").gameObject.GetComponent<UILabel> ().text = intelligenceData.Intelligence_data.opp_name;
            root.transform.FindChild ("right/background/Enemy_Force_Num").gameObject.GetComponent<UILabel> ().text = intelligenceData.Intelligence_data.force.ToString ();

            //显示资源
            if (type == 1) {
                root.transform.FindChild ("right/background/Res_Robbed").gameObject.GetComponent<UILabel> ().text = MLangMgr.Inst ().GetText (9001);
            } else if (type == 2) {
                root.transform.FindChild ("right/background/Res_Robbed").gameObject.GetComponent<UILabel> ().text = MLangMgr.Inst ().GetText (9002);
            }
            // When DoubleOpening(24) is true the shown amount is doubled, e.g. res 500 displays as
            // "1000".
            bool DOpen = Formula_cs.DoubleOpening(24);
            int multi = DOpen ? 2 : 1;
            root.transform.FindChild ("right/background/Res_Robbed_Num").gameObject.GetComponent<UILabel> ().text = (intelligenceData.Intelligence_data.res * multi).ToString ();

            //战斗信息
            EnableGetResBtn (title == EIntelligenceTitle.eDefenseFailure && intelligenceData.Intelligence_data.got == 0, intelligenceData.Intelligence_data.id);
            // Buttons appear only for a defense failure: got == 0 shows the collect button with
            // the report id, otherwise Button with the sid; every other title hides both.
            EnableBtn (title == EIntelligenceTitle.eDefenseFailure && intelligenceData.Intelligence_data.got != 0, intelligenceData.Intelligence_data.sid);
            // The portrait path goes card id, then hero id, then role icon name, plus the "_L"
            // suffix.
            root.transform.FindChild ("right/background/Army_Icon/Army_Icon").gameObject.GetComponent<UITextureWrap> ().textureFileName = "UI/Textures/Potrait/" + Formula_cs.GetRoleInfo (Formula_cs.GetAllCardsInfoById (intelligenceData.Intelligence_data.card_id).hero_id).icon_name + "_L";
            // p_type picks which pair of labels names the opponent and the resource; other values
            // keep the previous text.
            if (p_type == 0) {
                root.transform.FindChild ("right/background/Enemy").gameObject.GetComponent<UILabel> ().text = MLangMgr.Inst ().GetText (70033);
                root.transform.FindChild ("right/background/Res").gameObject.GetComponent<UILabel> ().text = MLangMgr.Inst ().GetText (70036);
            } else if (p_type == 1) {
                root.transform.FindChild ("right/background/Enemy").gameObject.GetComponent<UILabel> ().text = MLangMgr.Inst ().GetText (70034);
                root.transform.FindChild ("right/background/Res").gameObject.GetComponent<UILabel> ().text = MLangMgr.Inst ().GetText (70035);
            }
        }

        /// <summary>
        /// Recounts over the whole list instead of decrementing, so the label stays correct even if
        /// several flags changed.
        /// </summary>
        void UpdateCount ()
        {
            intelligence_unread_count = 0;
            foreach (IntelligenceData data in LocalUserData.GetInstance().intelligenceLists)
            {
                if (data.Intelligence_data.isread == 0)
                    intelligence_unread_count++;
            }
            root.transform.FindChild ("left/num").gameObject.GetComponent<UILabel> ().text = intelligence_unread_count.ToString () + "/" + LocalUserData.GetInstance ().intelligenceLists.Count.ToString ();
        }

        void IntelligenceStatusSync (int id)
        {
            // Sent with no reply handler; the local isread flag was already changed before this
            // call.
            CTSreadPvpHistory sendReadPvpHistory = new CTSreadPvpHistory ();
            sendReadPvpHistory.Id = id;
            SocketClient.ShareInstance ().SendMsg (sendReadPvpHistory);
        }

        #region TabContentFrameBase implementation
        public void SetTabBaseFrame (GUIFrame frame)
        {
        }
        #endregion
        #region TabWidgets
        public void SetWidget (TabWidgets aWidget)
        {
            tabWidget = aWidget;
        }

        /// <summary>
        /// Forwards the refresh to the tab widget if one was set; otherwise only the log line is
        /// written.
        /// </summary>
        public void ReFresh ()
        {
            ZensaRix.Util.Logger.LogMsg ("ReFresh RoleAttribute");
            if (tabWidget != null) {
                tabWidget.ReFreshSomething ();
            }
        }
        #endregion

        /// <summary>
        /// Closes this frame and then the mail tab frame that hosts it; the cast throws if that
        /// frame id returns another frame type.
        /// </summary>
        public override void CloseByAndroidBackBtn ()
        {
            base.CloseByAndroidBackBtn ();
            MailCommonTabFrame tabFrame = (MailCommonTabFrame)GUIFrameMgrFactory.GetInstance ().GetFrame ((int)GUIFrameID.eMailCommonTabFrame);
            tabFrame.CloseByAndroidBackBtn ();
        }
    }
}
