/*
 * Shows the player's quest list as a scrolling grid and handles taps on its entries. Activation
 * subscribes four GUI event handlers and builds the list from LocalUserData's missions, and
 * OnDeactive unsubscribes them again. Each grid cell carries its mission id as the button message,
 * and OnClickDone and OnQuestGoTo parse that id back. Claiming a finished quest sends a gift
 * request, then keeps the missions list and missionsDic in step with the reply before rebuilding
 * the grid.
 */
namespace Welvavex.Logic.UI.Frame
{
	using System;
	using System.Collections.Generic;
	using ZensaRix.Event;
	using ZensaRix.NetWork;
	using ZensaRix.UI;
	using ZensaRix.Db;
	using ZensaRix.Util;
	using Welvavex.Logic.Scene;
	using Welvavex.Logic.UData;
	using Welvavex.Logic.Util;
	using SimpleJson;
	using UnityEngine;

	public class QuestFrame : ListFrameBase
	{
		/// <summary>
		/// Cell objects passed to OnReFreshQuest, collected as the grid fills them and emptied by
		/// ReleaseList before each rebuild.
		/// </summary>
		private List<GameObject> listQuest = new List<GameObject>();

		public QuestFrame(int id) : base(id)
		{
		}

		public override bool IsNeedShowBg()
		{
			return true;
		}

		public override bool IsCustomOpenCloseAnimation()
		{
			return false;
		}

		public override void OnInitOnce()
		{
			this.framePrefabFile = "UI/Prefab/Layer_Background/QuestFrame.prefab";
			base.OnInitOnce();
		}

		public override void OnActive()
		{
			base.OnActive();
			// Each handler added here has a matching removal in OnDeactive; adding it again
			// without that removal would make one click run the handler twice.
			GUIEventMgr.funcs[(int)GUIFrameEventID.eClickQuestDone] += new GUIEventMgr.EventFunction(this.OnClickDone);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eClickQuestUndone] += new GUIEventMgr.EventFunction(this.OnClickUndone);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseQuest] += new GUIEventMgr.EventFunction(this.OnClose);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eQuestGoTo] += new GUIEventMgr.EventFunction(this.OnQuestGoTo);
			this.UpdateQuestList();
		}

		public override void OnDeactive()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.eClickQuestDone] -= new GUIEventMgr.EventFunction(this.OnClickDone);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eClickQuestUndone] -= new GUIEventMgr.EventFunction(this.OnClickUndone);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseQuest] -= new GUIEventMgr.EventFunction(this.OnClose);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eQuestGoTo] -= new GUIEventMgr.EventFunction(this.OnQuestGoTo);
			base.OnDeactive();
		}

		private void ReleaseList()
		{
			this.ClearGrid();
			if (0 < this.listQuest.Count)
			{
				this.listQuest.Clear();
			}
		}

		/// <summary>
		/// Rebuilds the grid from the local missions, adding unfinished quests first and finished
		/// ones after, with each group sorted by sort_id on its own.
		/// </summary>
		private void UpdateQuestList()
		{
			this.ReleaseList();
			this.ClearGrid();
			List<MissionData> list = new List<MissionData>();
			List<MissionData> list2 = new List<MissionData>();
			// A null mission list only asserts, and the grid stays empty after the clears above.
			if (LocalUserData.GetInstance().missions == null)
			{
				Logger.Assert(false, "error! missionList = null");
			}
			else
			{
				using (List<MissionData>.Enumerator enumerator = LocalUserData.GetInstance().missions.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						MissionData current = enumerator.Current;
						// Null entries are asserted and skipped, so the rest of the list still
						// shows.
						if (current == null)
						{
							Logger.Assert(false, "error! mission item =null");
						}
						else
						{
							int open_level = current.data.open_level;
							// Quests above the user's level stay hidden: open_level 10 is skipped
							// at level 8 and shown from level 10 on.
							if (open_level <= LocalUserData.GetInstance().userListData.level)
							{
								if (current.done)
								{
									list.Add(current);
								}
								else
								{
									list2.Add(current);
								}
							}
						}
					}
				}
				// Empty groups are not passed on, so no cells are added and no centering runs for
				// them.
				if (list2.Count > 0)
				{
					this.ShowQuestList(list2);
				}
				if (list.Count > 0)
				{
					this.ShowQuestList(list);
				}
			}
		}

		/// <summary>
		/// Ignores its arguments, so CloseByAndroidBackBtn can call it with nulls.
		/// </summary>
		private void OnClose(GameObject go, UnityEngine.Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance().BackFrame();
		}

		private void OnQuestGoTo(GameObject go, UnityEngine.Object obj, string command)
		{
			// The command is the mission id written into EventMsg by OnReFreshQuest; int.Parse
			// throws if it is not a number.
			int key = int.Parse(command);
			MissionData mission = LocalUserData.GetInstance().missionsDic[key];
			// The quest frame is closed before any jump, so a quest type that none of the checks
			// below matches just returns to the previous frame.
			GUIFrameMgrFactory.GetInstance().BackFrame();
			// Level-clear quests go to the stage named by obj_num, level-count quests go to the
			// latest map at the matching difficulty, gacha quests go to their gacha tab, and hero
			// evolve quests go to the advance screen.
			QuestType questType = (QuestType)mission.data.obj_type;
			if (questType == QuestType.eFinishHardLevel)
			{
				int obj_num = mission.data.obj_num;
				// obj_num is used as a story stage id here, and its map_id picks the map that
				// holds that stage.
				int map_id = Formula_cs.GetPVEStoryById(obj_num).map_id;
				UICommonUtil.GoToMapLevel(obj_num, map_id, EStageDifficulty.eHard);
			}
			if (questType == QuestType.eFinishEasyLevel)
			{
				int obj_num2 = mission.data.obj_num;
				int map_id2 = Formula_cs.GetPVEStoryById(obj_num2).map_id;
				UICommonUtil.GoToMapLevel(obj_num2, map_id2, EStageDifficulty.eNormal);
			}
			if (questType == QuestType.eFinishHardLevelTimes)
			{
				// The current difficulty is set before the latest map is read and opened.
				IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eHard);
				int latestMap = IGameMapFactory.GetInstance().GetLatestMap();
				UICommonUtil.GoToMap(latestMap, EStageDifficulty.eHard);
			}
			if (questType == QuestType.eFinishEasyLevelTimes)
			{
				IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eNormal);
				int latestMap2 = IGameMapFactory.GetInstance().GetLatestMap();
				UICommonUtil.GoToMap(latestMap2, EStageDifficulty.eNormal);
			}
			if (questType == QuestType.eDiamondGachaTimes)
			{
				UICommonUtil.GoToGacha(GachaFrame.EWhereToGo.eDiamond);
			}
			if (questType == QuestType.eFreeGachaTimes)
			{
				UICommonUtil.GoToGacha(GachaFrame.EWhereToGo.eFree);
			}
			if (questType == QuestType.eFaithGachaTimes)
			{
				UICommonUtil.GoToGacha(GachaFrame.EWhereToGo.eFaith);
			}
			if (questType == QuestType.eFinishHeroBlueEvolveNum || questType == QuestType.eFinishHeroGreenEvolveNum || questType == QuestType.eFinishHeroPurpleEvolveNum)
			{
				UICommonUtil.GoToAdvanceHero();
			}
		}

		/// <summary>
		/// Claims the reward of a finished quest: it blocks the screen, sends the mission id to the
		/// server and applies the reply in the callback.
		/// </summary>
		private void OnClickDone(GameObject go, UnityEngine.Object obj, string command)
		{
			// The block is lifted on the OK path, on an error code, and when the id is unknown
			// and nothing is sent.
			UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eNotCard);
			int _index = int.Parse(command);
			// Captured by the callback and filled only after the server answers OK.
			MissionData _mission = null;
			if (LocalUserData.GetInstance().missionsDic.ContainsKey(_index))
			{
				CTSgetMissionGift cTSgetMissionGift = new CTSgetMissionGift();
				cTSgetMissionGift.MissionID = _index;
				// The callback runs when the reply arrives, after this method has already
				// returned.
				SocketClient.ShareInstance().SendMsg(cTSgetMissionGift, delegate(JsonObject jd)
				{
					STCgetMissionGift sTCgetMissionGift = new STCgetMissionGift();
					sTCgetMissionGift.Parse(jd);
					if (sTCgetMissionGift.code == ErrorCode.OK)
					{
						// The mission is looked up again inside the callback, and the gift frame
						// opens with it before it is removed from both missionsDic and missions.
						_mission = LocalUserData.GetInstance().missionsDic[_index];
						this.GoToGetGiftFrame(_mission);
						LocalUserData.GetInstance().missionsDic.Remove(_index);
						LocalUserData.GetInstance().missions.Remove(_mission);
						// The reply may carry more mission states. Known ids get their done flag
						// and computed state updated. Unknown ids become new MissionData entries
						// added to both collections, so the two stay in step.
						if (sTCgetMissionGift.Mission.Count > 0)
						{
							using (List<playerMission>.Enumerator enumerator = sTCgetMissionGift.Mission.GetEnumerator())
							{
								while (enumerator.MoveNext())
								{
									playerMission current = enumerator.Current;
									quest_info.quest_info_data allQuestInfoById = Formula_cs.GetAllQuestInfoById(current.id);
									if (LocalUserData.GetInstance().missionsDic.ContainsKey(current.id))
									{
										MissionData missionData = LocalUserData.GetInstance().missionsDic[current.id];
										missionData.mission.done = current.done;
										// MissionData.done is recomputed by Formula_cs.MissionDone
										// rather than copied from the server flag.
										missionData.done = Formula_cs.MissionDone(missionData);
									}
									else
									{
										MissionData missionData2 = new MissionData();
										missionData2.mission = current;
										missionData2.data = allQuestInfoById;
										missionData2.done = Formula_cs.MissionDone(missionData2);
										LocalUserData.GetInstance().missions.Add(missionData2);
										LocalUserData.GetInstance().missionsDic.Add(missionData2.mission.id, missionData2);
									}
								}
							}
						}
						// The grid is rebuilt from the updated collections. Then listeners get
						// Event_QuestListLoaded and the home info is refreshed, and only after
						// that is the screen block lifted.
						this.ReleaseList();
						this.UpdateQuestList();
						Event_QuestListLoaded event_QuestListLoaded = new Event_QuestListLoaded();
						IEventFactory.GetInstance().SendEvent(event_QuestListLoaded);
						UICommonUtil.UpdateHomeInfo();
						UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
					}
					else
					{
						UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
						// The error code goes to the nethint listeners for display, and the local
						// missions stay unchanged.
						EventSystem.Instance().DispatchEvent("nethint", sTCgetMissionGift.code);
					}
				});
			}
			else
			{
				UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
			}
		}

		/// <summary>
		/// Sets PREVENT_ONCLICK, which makes OnClickUndone skip its tips box while the flag stays
		/// true, then opens the gift frame for the claimed mission.
		/// </summary>
		private void GoToGetGiftFrame(MissionData _data)
		{
			UICommonUtil.PREVENT_ONCLICK = true;
			UICommonUtil.ForwardGetGiftFrame(_data);
		}

		/// <summary>
		/// Sorts the given list in place, adds one quest prefab cell per mission with
		/// OnReFreshQuest as the fill callback, then recentres the list camera.
		/// </summary>
		private void ShowQuestList(List<MissionData> list)
		{
			// List.Sort is not stable, so quests with equal sort_id may come out in any order.
			list.Sort(new Comparison<MissionData>(this.SortQuests));
			using (List<MissionData>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MissionData current = enumerator.Current;
					base.AddItem("UI/Prefab/Layer_Background/Quest/quest.prefab", current, new UIGridContent.RefreshContentCallback(this.OnReFreshQuest), true);
				}
			}
			this.CenterListerCamera();
		}

		/// <summary>
		/// Fills a grid cell: it draws the mission, stores the mission id as the button message and
		/// sends a tap to the done or undone handler according to the mission's done state.
		/// </summary>
		public void OnReFreshQuest(GridContentUserData userData, GameObject go_intelligence)
		{
			MissionData missionData = (MissionData)userData;
			UICommonUtil.MakeQuest(missionData, go_intelligence);
			BtnMonoHandler btnMonoHandler = go_intelligence.GetComponent<BtnMonoHandler>();
			btnMonoHandler.EventMsg = missionData.mission.id.ToString();
			if (missionData.done)
			{
				btnMonoHandler.eventID = GUIFrameEventID.eClickQuestDone;
			}
			else
			{
				btnMonoHandler.eventID = GUIFrameEventID.eClickQuestUndone;
			}
			// The grid two levels up is repositioned after each cell is filled, so the layout
			// follows the new content.
			this.listQuest.Add(go_intelligence);
			(go_intelligence.transform.parent.parent.GetComponent(typeof(UIGrid)) as UIGrid).Reposition();
		}

		private void OnClickUndone(GameObject go, UnityEngine.Object obj, string command)
		{
			// While a claim has set PREVENT_ONCLICK, taps on unfinished quests show nothing;
			// otherwise a tips box with an error string from Formula_cs appears.
			if (!UICommonUtil.PREVENT_ONCLICK)
			{
				MessageBox.Show(Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
			}
		}

		/// <summary>
		/// Orders by ascending sort_id: 3 against 7 gives -1, so 3 comes first, and equal ids give
		/// 0.
		/// </summary>
		public int SortQuests(MissionData a, MissionData b)
		{
			int sort_id = a.data.sort_id;
			int sort_id2 = b.data.sort_id;
			if (sort_id == sort_id2)
			{
				return 0;
			}
			if (sort_id > sort_id2)
			{
				return 1;
			}
			if (sort_id < sort_id2)
			{
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// Runs the base back-button handling, then leaves the frame through OnClose.
		/// </summary>
		public override void CloseByAndroidBackBtn()
		{
			base.CloseByAndroidBackBtn();
			this.OnClose(null, null, string.Empty);
		}
	}
}
