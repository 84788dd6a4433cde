/*
 * Shows the player's daily missions as a list, lets them claim rewards for finished ones, and
 * jumps to other frames on a go-to event. OnActive subscribes the handlers to GUIEventMgr,
 * registers recData with FrameRecover and builds the list from LocalUserData.dailyMissions;
 * OnDeactive removes the same handlers. OnReFreshDailyQuest binds each card and stores the mission
 * id as its button message, which OnClickDone reads back to claim that mission. A successful claim
 * replaces both LocalUserData mission collections, the list and the id-keyed dictionary, with the
 * server's list and then rebuilds the view. The eDailyQuestGoTo event carries a numeric type that
 * DailyQuest2OtherFrame maps to another frame.
 */
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Res;
using ZensaRix.NetWork;
using Welvavex.Logic.Frame;
using Welvavex.Logic.UData;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Scene;
using ZensaRix.Event;
using System.Collections.Generic;
using Welvavex.Logic.Util;
using Welvavex.Logic.NetWork;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.UI.Frame
{
    public class DailyQuestFrame : ListFrameBase
    {
        /// <summary>
        /// The same instance is handed to FrameRecover.CacheFrame on every activation, so whatever
        /// state it holds carries over between openings of this frame.
        /// </summary>
        DailyQuestFrameRecData recData = new DailyQuestFrameRecData();
        public DailyQuestFrame(int id) : base(id)
        {
        }

        public override bool IsCustomOpenCloseAnimation()
        {
            return false;
        }

        public override bool IsReleaseAfterDeactive()
        {
            return false;
        }

        public override void OnInitOnce()
        {
            // The prefab path is assigned before the base call so it is in place when base
            // initialisation runs.
            framePrefabFile = "UI/Prefab/Layer_Background/DailyQuestFrame.prefab";
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();

            // Each handler added here is removed in OnDeactive. Removing with a new delegate works
            // because C# delegates for the same method on the same object compare equal.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClickDailyQuestDone] += new GUIEventMgr.EventFunction(OnClickDone);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseDailyQuest] += new GUIEventMgr.EventFunction(OnClose);
			GUIEventMgr.funcs [(int)GUIFrameEventID.eDailyQuestGoTo] += new GUIEventMgr.EventFunction (OnDailyQuestGoTo);
            // Both the general UI refresh and the after-purchase refresh rebuild the list.
            GUIEventMgr.EventRefreshUICB += new GUIEventMgr.EventRefreshUI(UpdateQuestList);
            GUIEventMgr.EventRefreshUIAfterBuyCB += new GUIEventMgr.EventRefreshUIAfterBuy(UpdateQuestList);

            // Registers recData under this frame's id and starts recovery. OnClose later calls
            // BackCache, and ShowAttr removes the entry instead.
            FrameRecover.Inst().CacheFrame(GUIFrameID.eDailyQuestFrame, recData);
            FrameRecover.Inst().StartRecover();

            UpdateQuestList();

            // On the first visit to the daily quest feature, the assistant shows the feature's
            // unlock tutorial message. The server is only told about that first click when the
            // frame closes.
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eDailyQuest))
            {
                int msgID = Formula_cs.GetFeatureUnlockTutorialMsg( EHomeFeature.eDailyQuest );

                UICommonUtil.ShowAssistant(msgID, true);
            }
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClickDailyQuestDone] -= new GUIEventMgr.EventFunction(OnClickDone);
		    GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseDailyQuest] -= new GUIEventMgr.EventFunction(OnClose);
			GUIEventMgr.funcs [(int)GUIFrameEventID.eDailyQuestGoTo] -= new GUIEventMgr.EventFunction (OnDailyQuestGoTo);
            GUIEventMgr.EventRefreshUICB -= new GUIEventMgr.EventRefreshUI(UpdateQuestList);
            GUIEventMgr.EventRefreshUIAfterBuyCB -= new GUIEventMgr.EventRefreshUIAfterBuy(UpdateQuestList);
           
            // If the feature still counts as never clicked, the server is told about this first
            // visit. UpdateNewFeature runs on every close regardless.
            if (Welvavex.Logic.UData.LocalUserData.GetInstance().IsFirstClickFeature(Welvavex.Logic.UData.EHomeFeature.eDailyQuest))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(Welvavex.Logic.UData.EHomeFeature.eDailyQuest);
            }
            UICommonUtil.UpdateNewFeature();
            // base.OnDeactive is called last, after the handlers are removed and the feature
            // notice is sent.
            base.OnDeactive();
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            asset.AddRef();

            GameObject go = InstantiateFrame(asset.Asset);

            SetRoot(go);
        }

        /// <summary>
        /// Public entry point so other code can trigger the same rebuild as the refresh events.
        /// </summary>
        public void UpdateDailyQuestList()
        {
            UpdateQuestList();
        }

        private void UpdateQuestList()
        {
            // Splits missions into claimable and in-progress lists and hands each to
            // ShowQuestList, claimable first. A mission is skipped when it has no table data or
            // when its open_level is above the user's level (open_level 10 at level 8 is hidden, 8
            // at level 8 is shown). The mission with data id 30 is also skipped while its
            // mission.done is 0.
            List<DailyMissionData> doneList = new List<DailyMissionData>();
            List<DailyMissionData> undoneList = new List<DailyMissionData>();
            doneList.Clear();
            undoneList.Clear();
            foreach (DailyMissionData dailyData in LocalUserData.GetInstance().dailyMissions)
            {
                if(dailyData.data == null)
                {
                    continue;
                }
                int openlv = dailyData.data.open_level;
                if (openlv > LocalUserData.GetInstance().userListData.level)
                {
                    continue;
                }
                if (dailyData.data.id == 30 && dailyData.mission.done == 0)
                {
                    continue;
                }

                // The stored done flag decides the list here, while OnReFreshDailyQuest recomputes
                // completion with Formula_cs.DailyMissionDone to pick the card's click event.
                if ( dailyData.done )
                {
                    doneList.Add(dailyData);
                }
                else
                {
                    undoneList.Add(dailyData);
                }
            }

            if (doneList.Count > 0)
            {
                ShowQuestList(doneList);
            }

            if (undoneList.Count > 0)
            {
                ShowQuestList(undoneList);
            }
            CenterListerCamera();
            // The NuDaily child under the root is shown only when both lists are empty, that is,
            // when no mission passed the filters.
            GetRoot().transform.FindChild("NuDaily").gameObject.SetActive((doneList.Count <= 0 && !(undoneList.Count > 0)));
        }

		/// <summary>
		/// The command string is a numeric EDailyQuest2OtherFrame value; for example "5" parses to
		/// 5 and is passed on to DailyQuest2OtherFrame. A non-numeric command only logs a warning
		/// and returns.
		/// </summary>
		void OnDailyQuestGoTo( GameObject go, Object obj, string command )
		{
			int param = 0;
			if( !int.TryParse(command,out param) )
			{
				Logger.LogWarning("Error:OnDailyQuestGoTo command conver to int error.command="+command);
				return;
			}

			EDailyQuest2OtherFrame goType = (EDailyQuest2OtherFrame)param;
			DailyQuest2OtherFrame( (int)goType );

		}

        /// <summary>
        /// Leaves through the frame recovery cache, clears HomeFrame.SHOW_DAILY_QUESTS and goes
        /// back to the previous frame. The arguments are not read, which lets the Android back
        /// button pass nulls.
        /// </summary>
        private void OnClose(GameObject go, Object obj, string command)
        {
            FrameRecover.Inst().BackCache();
            HomeFrame.SHOW_DAILY_QUESTS = false;
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }


        private void OnClickDone( GameObject go, Object obj, string command )
		{
		    // command is the mission id that OnReFreshDailyQuest stored on the card's button.
		    // int.Parse throws if it is not an integer, and an id missing from dailyMissionsDic is
		    // logged and ignored.
		    int _index = int.Parse(command);
            if (!LocalUserData.GetInstance().dailyMissionsDic.ContainsKey(_index))
            {
                Logger.LogMsg("_index not found : " + _index);
                return;
            }
            // Captured before sending, so the response callback still has the clicked mission for
            // the gift frame.
            DailyMissionData __data = LocalUserData.GetInstance().dailyMissionsDic[_index];



    

            CTSgetDailyGift request = new CTSgetDailyGift();
            request.DailyID = _index;

            // The callback runs when the server's reply arrives. Only code OK changes local state;
            // any other code is dispatched as a "nethint" event carrying that code.
            SocketClient.ShareInstance().SendMsg(request, (SimpleJson.JsonObject jd) =>
            {
                STCgetDailyGift data = new STCgetDailyGift();
                data.Parse(jd);
                if (data.code == ErrorCode.OK)
                {

                    // For the mission with data id 30, the gift amount comes from mission.done;
                    // for example, done 40 sets num1 to 40. Other missions keep their table num1.
                    __data.data.num1 = __data.data.id == 30 ? __data.mission.done : __data.data.num1;
                    GoToGetGiftFrame(__data);

                    // Both collections are cleared and refilled from the server's Daily list
                    // together, so the list and the dictionary keyed by mission id hold the same
                    // entries. Dictionary.Add throws if the reply repeats a mission id.
                    LocalUserData.GetInstance().dailyMissions.Clear();
                    LocalUserData.GetInstance().dailyMissionsDic.Clear();

                    if (data.Daily.Count > 0)
                    {
                        foreach (playerMission pm in data.Daily)
                        {
                            ZensaRix.Db.daily_reward_info.daily_reward_info_data daily = Formula_cs.GetAllDailyQuestInfoById(pm.id);
                            DailyMissionData dailydata = new DailyMissionData();
                            dailydata.mission = pm;
                            dailydata.data = daily;
                            dailydata.done = Formula_cs.DailyMissionDone(dailydata);
                            LocalUserData.GetInstance().dailyMissions.Add(dailydata);
                            LocalUserData.GetInstance().dailyMissionsDic.Add(dailydata.mission.id, dailydata);
                        }
                    }
                    // The view is rebuilt only after the collections are refilled, and only then
                    // is the reloaded list announced.
                    UpdateQuestList();
                    Event_QuestListLoaded questLoaded = new Event_QuestListLoaded();
                    IEventFactory.GetInstance().SendEvent(questLoaded);

                    Formula_cs.UpdateUI();
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", data.code);
                }
            });
        }

        private void GoToGetGiftFrame(DailyMissionData _data)
        {
            UICommonUtil.PREVENT_ONCLICK = true;
            UICommonUtil.ForwardGetGiftFrame(_data);
        }

        void ShowQuestList(List<DailyMissionData> list)
        {
            // Sorts the given list in place by ascending sort_id, then adds one card per mission,
            // each bound through OnReFreshDailyQuest.
            list.Sort(SortDailyQuests);

            foreach (DailyMissionData uData in list)
            {
                AddCardSoul("UI/Prefab/Layer_Background/Quest/DailyQuest.prefab", uData, OnReFreshDailyQuest);
            }
        }

        public void OnReFreshDailyQuest(GridContentUserData userData, GameObject go_intelligence)
        {
            // Fills the card through UICommonUtil.MakeDailyQuest, stores the mission id as the
            // button message, and picks the done or undone click event. It then repositions the
            // UIGrid two levels above the card.
            DailyMissionData dailyData = (DailyMissionData)userData;
            UICommonUtil.MakeDailyQuest( dailyData, go_intelligence );
	
			BtnMonoHandler btnHandler = go_intelligence.GetComponent<BtnMonoHandler>();
			btnHandler.EventMsg = dailyData.mission.id.ToString();
            if (Formula_cs.DailyMissionDone(dailyData))
            {
                btnHandler.eventID = ZensaRix.UI.GUIFrameEventID.eClickDailyQuestDone;
            }
            else
            {
                btnHandler.eventID = ZensaRix.UI.GUIFrameEventID.eClickDailyQuestUndone;
            }
            (go_intelligence.gameObject.transform.parent.transform.parent.GetComponent(typeof(UIGrid)) as UIGrid).Reposition();
        }

        public void AddCardSoul(string itemPrefabFile, GridContentUserData aData, UIGridContent.RefreshContentCallback callbacktion)
        {
            AddItem(itemPrefabFile, aData, callbacktion, true);
        }

        /// <summary>
        /// Orders by ascending sort_id: a with 3 and b with 5 returns -1, so a comes first. Equal
        /// ids return 0, and List.Sort keeps no guaranteed order for them.
        /// </summary>
        public int SortDailyQuests(DailyMissionData a, DailyMissionData b)
        {
            int for1 = a.data.sort_id;
            int for2 = b.data.sort_id;
            if (for1 == for2)
                return 0;
            if (for1 > for2)
                return 1;
            if (for1 < for2)
                return -1;
            return 0;
        }

        public override bool IsNeedShowBg()
        {
            return true;
        }

        void DailyQuest2OtherFrame( int type )
        {
            // Maps a go-to type to a destination; types not listed match no case and do nothing.
            // Several destinations are gated by UICommonUtil.UnlockNewFeature and do nothing when
            // it returns false.
            switch( type )
            {
            // eVIP and ePay open the same pay frame and differ only in IsOpenVipFrame, which is
            // true here and false for ePay.
            case (int)EDailyQuest2OtherFrame.eVIP:
                {
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.ePayFrame/*121*/);

            VIPData.GetInstance().IsOpenVipFrame = true;
                }break;
            
            case (int)EDailyQuest2OtherFrame.eFormation:
                {
            // The formation frame is only configured if it already exists, but it is forwarded to
            // either way.
            ChangeFormFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eChangeFormArmy/*73*/) as ChangeFormFrame;
            if (frame != null)
            {
                frame.isEditChange = true;
                LocalUserData.GetInstance().curFormationtype = FormationType.ePveAct;
            }
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eChangeFormArmy/*73*/);
                }break;

            // eRune, eResources, eGold and eDayTask all go to the activity frame, passing
            // firstIndex 2, 1, 0 and 0 respectively.
            case (int)EDailyQuest2OtherFrame.eRune:
                {
                    DailyQuest2Acitvity(2);
                }break;

            case (int)EDailyQuest2OtherFrame.eResources:
                {
                DailyQuest2Acitvity( 1 );
                }break;

            case (int)EDailyQuest2OtherFrame.eGold:
                {
                DailyQuest2Acitvity(0);
                }  break;

            case (int)EDailyQuest2OtherFrame.eElite:
                {
                // Elite needs the hard map difficulty feature unlocked. The current difficulty is
                // switched to hard before going to the latest map.
                if( UICommonUtil.UnlockNewFeature( EHomeFeature.eMapDiffHard, true ) )
                {
                    IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eHard);
                    UICommonUtil.GoToMap(IGameMapFactory.GetInstance().GetLatestMap(), EStageDifficulty.eHard);
                }
                }break;

            case (int)EDailyQuest2OtherFrame.eEquip:
                {
                    GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eSelectMapFrame, true);
                }break;
            case (int)EDailyQuest2OtherFrame.eGeneral:
                {  
                IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eNormal);
                UICommonUtil.GoToMap(IGameMapFactory.GetInstance().GetLatestMap(), EStageDifficulty.eNormal);
                }break;

            case (int)EDailyQuest2OtherFrame.eLuckyShop:
                {

                    if( UICommonUtil.UnlockNewFeature( EHomeFeature.eHomeShop, true ) )
                    {
                        arenaHandler.ShowRankList(0, (int)ShopType.eMysterious);
                    }
                }
                break;
            case (int)EDailyQuest2OtherFrame.eTask:
                {
                    GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eMailCommonTabFrame, true);
                }
                break;
            case (int)EDailyQuest2OtherFrame.eLootGem:
                {
                    if( UICommonUtil.UnlockNewFeature( EHomeFeature.eHomeRes, true ) )
                    {
                        StageHome.GetInstance().ShowHome2Map(IGameMapFactory.GetInstance().GetCurMapPosIdxByMapType(EMapType.ePvpMap),
                                                             EStageDifficulty.eNormal, Welvavex.Logic.UData.EFrom.eHome);
                    }
                }break;

            case (int)EDailyQuest2OtherFrame.ePay:
                {  
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.ePayFrame/*121*/);

            VIPData.GetInstance().IsOpenVipFrame = false;
                }  break;

            case (int)EDailyQuest2OtherFrame.eMatch:
                {  
            if( UICommonUtil.UnlockNewFeature( EHomeFeature.eHomeArena, true ) )
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eArenaFrame);
            }
                }  break;

            case (int)EDailyQuest2OtherFrame.eDayTask:
                {
                    DailyQuest2Acitvity(0);
                }break;

            case (int)EDailyQuest2OtherFrame.eBuyGold:
                {  
            UICommonUtil.OnBuyGold(null, null, string.Empty);
                }break;

            case (int)EDailyQuest2OtherFrame.eBuyPower:
                {  
            UICommonUtil.OnBuyPower(null, null, string.Empty);
                }break;

            case (int)EDailyQuest2OtherFrame.eFaith:
                {
            if( UICommonUtil.UnlockNewFeature( EHomeFeature.eDefendTower, true ) )
            {
                DottFrame dottFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eDottFrame) as DottFrame;
                // ActivityId is assigned before the frame is forwarded to, so it is already set
                // when that frame opens.
                dottFrame.ActivityId = 99999999;
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eDottFrame/*118*/);
            }
                }break;

            case (int)EDailyQuest2OtherFrame.eWorldBoss:
                {
                    if( UICommonUtil.UnlockNewFeature( EHomeFeature.eWorldBoss, true ) )
                    {
                        GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eWorldBossEntryFrame);
                    }
                }break;

            // eRisingStar, eArmy and eMainFormAttri all open the card attribute frame through
            // ShowAttr.
            case (int)EDailyQuest2OtherFrame.eRisingStar:
            case (int)EDailyQuest2OtherFrame.eArmy:
                {
                ShowAttr();
                }  break;

            case (int)EDailyQuest2OtherFrame.eMainFormAttri:
                {
                ShowAttr();
                }  break;
            }
        }

        void DailyQuest2Acitvity( int i = 0 )
        {
            // Every activity destination is gated on the eGoldInstance feature, whatever index is
            // passed.
            if( !UICommonUtil.UnlockNewFeature( EHomeFeature.eGoldInstance, true ) )
            {//未开启提示
                return;
            }

            GameActivityFrame activityFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGameActivityFrame/*114*/) as GameActivityFrame;

            if(activityFrame == null)
            {
                Logger.Assert(false,"Error: GameActivityFrame is null");
                return;
            }
            // firstIndex is set before forwarding so the activity frame opens with it. A missing
            // frame asserts and returns without forwarding.
            activityFrame.firstIndex = i;
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGameActivityFrame/*114*/);
        }

        void ShowAttr()
        {
            // Drops this frame's FrameRecover entry and sets SHOW_DAILY_QUESTS to true, the
            // opposite of what OnClose does. The attribute frame's page, content and frame type
            // fields are set, in PvE formation mode, before it is forwarded to.
            FrameRecover.Inst().RemoveCaChe(GUIFrameID.eDailyQuestFrame);
            HomeFrame.SHOW_DAILY_QUESTS = true;
            TabCardEquipAttr tabCardEquipAttr = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardAttrWithEquip/*79*/) as TabCardEquipAttr;
            Welvavex.Logic.UData.LocalUserData.GetInstance().curFormationtype = Welvavex.Logic.UData.FormationType.ePveAct;
            tabCardEquipAttr.Page = 0;
            tabCardEquipAttr.ContentType = 1;
            tabCardEquipAttr.cardEquipment.page = 0;
            tabCardEquipAttr.cardEquipment.frameType = 1;
            tabCardEquipAttr.FrameType = 1;

            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eCardAttrWithEquip); 
        }

        public override void CloseByAndroidBackBtn()
        {
            // The Android back button closes the same way as the close event.
            base.CloseByAndroidBackBtn();
            OnClose(null, null, string.Empty);
        }
        
    }
}
