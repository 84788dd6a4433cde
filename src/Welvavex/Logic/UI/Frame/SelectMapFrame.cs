/*
 * Runs the stage-map selection screen on top of SelectMapBaseFrame. OnActive subscribes to the
 * arrow, difficulty and map-box GUI events and to the game-map change event, and OnDeactive
 * removes the same handlers. RefreshUI reads the current map and difficulty from IGameMapFactory
 * to set the map name, the previous, next and hard buttons, the route lines, the star boxes and
 * the star progress bar. ShowUIInMap places level flags, boss flags and feature-unlock icons on
 * the map islands through posDict. Arrow and difficulty clicks change map through
 * panComp.PanMovePage or SetCurMap, and OnMapChange calls Refresh. First-time tutorials for the
 * boxes and for hard mode are started here and toggle NewbieCommon.FORBID_TOUCH_LEVEL.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Db;
using ZensaRix.Res;
using Welvavex.Logic;
using Welvavex.Logic.UData;
using UnityEngine;
using Welvavex.Logic.Scene;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Logic.Story;
using ZensaRix.UI;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Stage;
using ZensaRix.MLan;
using ZensaRix.Time;
using ZensaRix.Util;
using ZensaRix.Event;

namespace Welvavex.Logic.UI.Frame
{
    public class SelectMapFrame : SelectMapBaseFrame
    {
        /// <summary>
        /// Prefab file name that ShowFeatureUnlockIcon appends to resPath to build the
        /// feature-unlock flag's load path.
        /// </summary>
        private const string FLAG_UNLOCK_FEATURE = "flag_unlock_feature.prefab";

        /// <summary>
        /// Read only by UpdateMapBoxState, where a true value stops the first-map box tutorials
        /// from starting.
        /// </summary>
        private bool show_feature = false;
        public EStageDifficulty diff = EStageDifficulty.eNormal;

        /// <summary>
        /// Child paths of the two difficulty tabs under the frame root. ChangeDiffBtn picks one by
        /// difficulty, and RefreshUI shows or hides the hard tab through hardBtnPath.
        /// </summary>
        public string normalBtnPath = "Anchor_BC/Banner/BannerBtn1";
        public string hardBtnPath = "Anchor_BC/Banner/BannerBtn2";

        /// <summary>
        /// Constant copy of the hard tab path, used by UnlockNewFeatureBtn as the key in posDic.
        /// </summary>
        public const string Btn_HardLevel = "Anchor_BC/Banner/BannerBtn2";

        /// <summary>
        /// Fixed denominators for the star slider in UpdateMapBoxState: 30 on normal and 12 on
        /// hard. The label next to the slider instead takes its total from
        /// Formula_cs.GetMapTotalStar.
        /// </summary>
        private static int normalMaxStar = 30;
        private static int hardMaxStar = 12;

        /// <summary>
        /// Timer handle that OnDeactive removes from TimerFactory; it starts at -1.
        /// </summary>
        int tiemrId = -1;

        /// <summary>
        /// Must be true for UpdateMapBoxState to start a box tutorial; OnDeactive sets it back to
        /// true for the next activation.
        /// </summary>
        public bool show_box = true;

        /// <summary>
        /// Maps a UI path to that object's world position. UnlockNewFeatureBtn clears and refills
        /// it on each activation.
        /// </summary>
        public Dictionary<string, Vector3> posDic = new Dictionary<string, Vector3>();

        public SelectMapFrame(int id):base(id)
        {

        }

        public override void OnInitOnce()
        {
            base.OnInitOnce();
            
        }

        public override void OnActive()
        {
            base.OnActive();
            // Each handler added here has a matching removal in OnDeactive. Removing a new
            // delegate instance works because C# delegate equality compares target and method, not
            // the instance.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectMapArrows] += new GUIEventMgr.EventFunction(OnArrows);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectMapDifficult] += new GUIEventMgr.EventFunction(OnSelectDifficult);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClickMapBox] += new GUIEventMgr.EventFunction(OnClickMapBox);
            IEventFactory.GetInstance().RegisterEvent(Util.Event_ChangeGameMap.EVENT_ID, OnMapChange);
            // Called after the base activation so GetRoot can supply the hard tab transform whose
            // position is recorded.
            UnlockNewFeatureBtn();
        }

        public override void OnDeactive()
        {
            // Re-arms the box tutorial check for the next time the frame opens.
            show_box = true;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectMapArrows] -= new GUIEventMgr.EventFunction(OnArrows);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectMapDifficult] -= new GUIEventMgr.EventFunction(OnSelectDifficult);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClickMapBox] -= new GUIEventMgr.EventFunction(OnClickMapBox);
            TimerFactory.GetInstance().Remove(tiemrId);
            IEventFactory.GetInstance().UnregisterEvent(Util.Event_ChangeGameMap.EVENT_ID, OnMapChange);
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            // Loads the stage map UI prefab synchronously and passes it to the base
            // OnLoadUIFinished with an empty name.
            OnLoadUIFinished(string.Empty, IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/StageMapUI.prefab", true));
        }

        public override void RefreshUI()
        {
            base.RefreshUI();

            //current map name
            GameObject root = GetRoot();
            UILabel lable_map_name = root.transform.FindChild("Anchor_TC/Map_Name/Label").GetComponent<UILabel>();
            // Map row for the current map id; the label is set only when both the label and this
            // row exist.
            map_info.map_info_data data = map_info.GetDataById(IGameMapFactory.GetInstance().GetCurMap());
            if (null != lable_map_name && null != data)
            {
                lable_map_name.text = MLangMgr.Inst().GetText(data.map_name);
            }
            //Prev Btn
            bool prev_visible = (IGameMapFactory.GetInstance().GetPreviousMap() != IGameMapFactory.GetInstance().GetCurMap());
            root.transform.FindChild("Anchor_L/Btn_Previous").gameObject.SetActive(prev_visible);

            //Next Btn
            root.transform.FindChild("Anchor_R/Btn_Next").gameObject.SetActive(CanShowNextBtn());

            //Hard Btn 
            EStageDifficulty curDiff = IGameMapFactory.GetInstance().GetCurMapDifficulty();
            // Switches the current difficulty to hard so the checks below run in hard context, and
            // restores it at the line that sets curDiff. Without that restore, the player would be
            // left on hard. The hard tab needs all three checks: map 1 can be activated on hard,
            // the first stage can be activated, and the hard feature is unlocked.
            IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eHard);
            bool isHardBtnVisible = (ELogicErrorCode.eSucceed == IGameMapFactory.GetInstance().CanMapBeActived(1, (int)EStageDifficulty.eHard)) &&
                (ELogicErrorCode.eSucceed == IGameMapFactory.GetInstance().CanPveStageBeActived(IGameMapFactory.GetInstance().GetFirstStageId())) &&
                (Formula_cs.IsFeatureUnlock(EHomeFeature.eMapDiffHard));
            root.transform.FindChild(hardBtnPath).gameObject.SetActive(isHardBtnVisible);

            IGameMapFactory.GetInstance().SetCurMapDifficulty(curDiff);
            // The normal tab's selected state is always refreshed. The hard tab is refreshed only
            // when it is visible, because its transform is inactive otherwise.
            ChangeDiffBtn(EStageDifficulty.eNormal, curDiff == EStageDifficulty.eNormal);
            if (isHardBtnVisible)
            {
                ChangeDiffBtn(EStageDifficulty.eHard, curDiff == EStageDifficulty.eHard);
                //hard抖动提示
                if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eMapDiffHard))
                {
                    GetRoot().transform.Find("Anchor_BC/Banner/BannerBtn2/UI_home_effect001").gameObject.SetActive(true);
                }
            }

            // Shows the elite route line on hard and the normal route line on normal.
            MapWayChange();

            UpdateMapBoxState();
            // Drop info stored in LocalUserData. When its ishow flag is set, the flag moves to the
            // stage the drop points at.
            DropInfoData DropdataInfo = LocalUserData.GetInstance().dropInfodata;
            if (DropdataInfo.ishow)
            {
                ShowHomeMap_SeleFrag(DropdataInfo.pveStageId, DropdataInfo.pveMapId, 
                    DropdataInfo.pvePosId, EStageDifficulty.eNormal);
            }
        }

        /// <summary>
        /// Hides the flag on the island of the latest reached stage in the current map, then shows
        /// the flag at posId on mapid. The order matters: if both calls hit the same island, the
        /// later call with showFrag true wins and the flag stays visible.
        /// </summary>
        public void ShowHomeMap_SeleFrag(int stageId, int mapid, int posId, EStageDifficulty mapDiff = EStageDifficulty.eNormal)
        {
            int curPveStagePos_id = IGameMapFactory.GetInstance().GetLatestPveStage().stageInfoData.pos_id;
            int lastId = IGameMapFactory.GetInstance().GetCurMap();

            GetLatestFlag(lastId, curPveStagePos_id, false);
            GetLatestFlag(mapid, posId, true);
        }

        public void GetLatestFlag(int lastMapid, int stageMapId,bool showFrag)
        {
            // The first argument is a map id and the second is a level position id used in the
            // "guanqia" child name. The map row for the current difficulty gives map_res_id, which
            // names the Levels_Group child under the StageHome map root.
            map_info.map_info_data dataInfo = Formula_cs.GetMapInfo(lastMapid, (int)IGameMapFactory.GetInstance().GetCurMapDifficulty());
            if (!Logger.Assert(null != dataInfo, "no map_res_Id!"))
            {
                return;
            }

            Transform parent = StageHome.GetInstance().GetMapRootGo().transform.FindChild("Levels_Group/map" + dataInfo.map_res_id);
            if (null != parent)
            {
                Transform stageLevel = parent.FindChild("guanqia" + stageMapId);
                CloneAndHangFlag2Island(stageLevel,showFrag);
            }
            else
            {
                Logger.LogWarning("Warning! Last map[" + lastMapid + "] Levels_Group/map" + lastMapid + " not exist!");
            }
        }

        /// <summary>
        /// Makes sure the island has a copy under the "root" child of its UserDataForLevel prefab,
        /// reusing an existing child with the same name so repeated calls never duplicate it. It
        /// then ensures a level flag sits at uiPoint/flagPoint and sets the flag's "flag" child
        /// active according to showFrag. Nothing happens when the island has no UserDataForLevel or
        /// no prefab.
        /// </summary>
        public void CloneAndHangFlag2Island(Transform parent, bool showFrag)
        {
            string flagPoint = @"uiPoint/flagPoint";

            Transform newIsland = null;
            UserDataForLevel met = parent.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel;
            if (null != met && null != met.prefab)
            {
                Transform root = met.prefab.transform.FindChild("root");
                // Assigns and tests in one step; a new copy is made only when no child with the
                // island's name exists under root yet.
                if (null == (newIsland = root.FindChild(parent.gameObject.name)))
                {
                    GameObject go = UnityEngine.Object.Instantiate(parent.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
                    newIsland = go.transform;
                    go.name = parent.gameObject.name;
                    newIsland.parent = root;
                    // World position is set after parenting, so the copy lands exactly where the
                    // source island is.
                    newIsland.position = parent.position;
                }

                Transform newFlag = newIsland.FindChild(flagPoint + "/flag_pve_level_island/flag");
                if (null == newFlag)
                {
                    // Loads the level flag prefab from the base class resPath, then parents the
                    // instance to the flagPoint child and places it at that child's world
                    // position.
                    AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(resPath + "flag_pve_level_island.prefab", true);
                    GameObject go = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                    go.name = assetRef.Asset.name;

                    go.transform.parent = newIsland.FindChild(flagPoint);
                    go.transform.position = newIsland.FindChild(flagPoint).position;

                    go.transform.FindChild("flag").gameObject.SetActive(showFrag);
                }
                else
                {
                    // The flag's parent is the flag prefab instance. If that parent is inactive,
                    // toggling the child would have no visible effect in Unity, so the parent is
                    // switched on first.
                    GameObject flagRoot = newFlag.transform.parent.gameObject;
                    if (!flagRoot.activeSelf)
                    {
                        flagRoot.SetActive(true);
                    }
                    newFlag.transform.gameObject.SetActive(showFrag);
                }

                
            }
        }

        public void MapWayChange()
        {
            // Local difficulty read fresh from IGameMapFactory. Any difficulty other than normal
            // or hard hides both route lines.
            EStageDifficulty diff = IGameMapFactory.GetInstance().GetCurMapDifficulty();

            StageHome.GetInstance().chapter_lineElite.SetActive(diff == EStageDifficulty.eHard);
            StageHome.GetInstance().chapter_line.SetActive(diff == EStageDifficulty.eNormal);
        }


        public void UpdateMapBoxState()
        {
            if(null == GetRoot())
            {
                Logger.Assert(false, " selectMap  root is null for UpdateMapBoxState! ");
            }
            int curMapid = IGameMapFactory.GetInstance().GetCurMap();
            EStageDifficulty curDiff = IGameMapFactory.GetInstance().GetCurMapDifficulty();
            int curStar = IGameMapFactory.GetInstance().GetMapCurStar(curMapid, (int)curDiff);

            // Each call shows or hides one box and returns true only when that box can be opened
            // now.
            bool basic1 = SetBoxInfo("Anchor_RB/Box1", curMapid, curDiff, EBoxType.eCopBox);

            bool basic2 = SetBoxInfo("Anchor_RB/Box2", curMapid, curDiff, EBoxType.eSilBox);

            bool hard1 = SetBoxInfo("Anchor_RB/Box3", curMapid, curDiff, EBoxType.eGoldBox);

            // Tutorials run only on map 1 at normal difficulty. The else-if chain gives priority
            // to Box1, then Box3, then Box2, so at most one tutorial starts per refresh. For
            // example, if both Box1 and Box3 can be opened, only the Box1 tutorial runs.
            if (show_box && !show_feature &&
                1 == curMapid &&
                EStageDifficulty.eNormal == curDiff)
            {
                if (basic1) 
                {
                    if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBox1))
                    {
                        //开启通行证不能点击引导
                        Step_EnableColliders go =
                          new Step_EnableColliders() { _colliderID = ENewbieColliderID.eBox1 };
                        go.Enter();
                        NewbieCommon.FORBID_TOUCH_LEVEL = true;
                        // Shows the assistant with a hand on Box1. The click raises eClickMapBox,
                        // which reaches OnClickMapBox.
                        Step_ShowAssistantNHand showNHand = new Step_ShowAssistantNHand()
                        {
                            sessionId = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eBox1),
                            mClickToDeactive = true,
                            frameEventId = GUIFrameEventID.eClickMapBox,
                            _frameID = GUIFrameID.eSelectMapFrame,
                            hand_root = "Anchor_RB/Box1"
                        };
                        showNHand.Enter();
                    }
                }
                else if (hard1)
                {
                    if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBox3))
                    {
                        List<int> len = new List<int>();
                        int id = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eBox3);
                        len.Add(id);
                        UICommonUtil.ShowAssistant(ref len);
                        // The dialogue-end slot holds a single callback, so this assignment
                        // replaces any earlier one. The callback clears the slot and reports the
                        // first click to the server.
                        DialogueSystemEventMgr.onAssistantDialogueEndCB = OnBox3AssistantDialogueEndCB;
                    }
                }
                else if (basic2)
                {
                    if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBox2))
                    {
                        List<int> len = new List<int>();
                        int id = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eBox2);
                        len.Add(id);
                        UICommonUtil.ShowAssistant(ref len);
                        DialogueSystemEventMgr.onAssistantDialogueEndCB = OnBox2AssistantDialogueEndCB;
                    }
                }
            }

            UILabel star_num_lable = GetRoot().transform.FindChild("Anchor_RB/Blood/Star_Num").GetComponent(typeof(UILabel)) as UILabel;
            // Label text is current stars over the map total for the difficulty, for example "7 /
            // 30".
            star_num_lable.text = curStar.ToString() + " / " + Formula_cs.GetMapTotalStar(curMapid, curDiff);

            UISlider star_slider = GetRoot().transform.FindChild("Anchor_RB/Blood").GetComponent(typeof(UISlider)) as UISlider;
            if (null != star_slider)
            {
                int star = 0;
                if (curDiff == EStageDifficulty.eNormal)
                {
                    star = normalMaxStar;
                }
                else if (curDiff == EStageDifficulty.eHard)
                {
                    star = hardMaxStar;
                }
                // Fraction for the slider. For example, 9 stars on hard gives 9 / 12 = 0.75.
                float t = curStar / (float)star;

                star_slider.value = t;
            }
        }

        /// <summary>
        /// Looks up the box and its BoxStateMono under the frame root, and returns false with an
        /// assert if either is missing. A star requirement of zero or less hides the box. Otherwise
        /// it shows the box, passes the requirement and open state to SetInfo, and returns true
        /// only for eOpenEnable.
        /// </summary>
        bool SetBoxInfo(string boxPath, int mapId, EStageDifficulty diff, EBoxType boxType)
        {
            Transform boxTran = GetRoot().transform.FindChild(boxPath);
            if(null == boxTran)
            {
                Logger.Assert(false, " box tran is Null! ");
                return false;
            }
            BoxStateMono boxMono = boxTran.GetComponent(typeof(BoxStateMono)) as BoxStateMono;
            if(null == boxMono)
            {
                Logger.Assert(false, " boxMono tran is Null! ");
                return false;
            }
            int starNeeded = Formula_cs.GetBoxStarOpenNeeded(mapId, diff, boxType);
            if(0 >= starNeeded)
            {
                boxMono.Show(false);
                return false;
            }
            boxMono.Show(true);
            EOpenState isBoxOpen = Formula_cs.IsBoxOpenEnable(mapId, diff, boxType);
            boxMono.SetInfo(starNeeded, isBoxOpen, boxType);
            if(isBoxOpen == EOpenState.eOpenEnable)
            {
                return true;
            }

            return false;
        }

        void OnBox1AssistantDialogueEndCB()
        {
            DialogueSystemEventMgr.onAssistantDialogueEndCB = null;
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBox1))
            {
            }
        }

        /// <summary>
        /// Clears the shared callback slot before anything else, so a later dialogue end does not
        /// run this again. The server is told only if the feature still counts as a first click.
        /// </summary>
        void OnBox2AssistantDialogueEndCB()
        {
            DialogueSystemEventMgr.onAssistantDialogueEndCB = null;
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBox2))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eBox2);
            }
        }

        void OnBox3AssistantDialogueEndCB()
        {
            DialogueSystemEventMgr.onAssistantDialogueEndCB = null;
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBox3))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eBox3);
            }
        }

        /// <summary>
        /// Returns quietly when the root is not loaded yet. Otherwise it picks the tab path by
        /// difficulty and sets that tab's selected look.
        /// </summary>
        void ChangeDiffBtn(EStageDifficulty diff, bool selected)
        {
            if (null == GetRoot())
            {
                return;
            }
            string path = (diff == EStageDifficulty.eNormal) ? normalBtnPath : hardBtnPath;
            GameObject root = GetRoot();
            TabSelectedMono mono = root.transform.FindChild(path).GetComponent(typeof(TabSelectedMono)) as TabSelectedMono;

            mono.Selected(selected);
        }

        /// <summary>
        /// The command string carries the numeric box type.
        /// </summary>
        void OnClickMapBox(GameObject go, UnityEngine.Object obj, string command)
        {
            int boxType = -1;
            Int32.TryParse(command, out boxType);
            if(-1 == boxType)
            {
                Logger.Assert(false, " command is invalid! ");
                return;
            }

            // During the first-map Box1 tutorial, this click reopens all colliders, lifts
            // FORBID_TOUCH_LEVEL and closes the assistant popup that UpdateMapBoxState opened.
            if(EBoxType.eCopBox == (EBoxType)boxType &&
                1 == IGameMapFactory.GetInstance().GetCurMap() &&
                EStageDifficulty.eNormal == IGameMapFactory.GetInstance().GetCurMapDifficulty() &&
                LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBox1))
            {
                //开启通行证能点击引导
                Step_EnableColliders ot = new Step_EnableColliders() { type = (int)EColliderState.eAllOpen };
                ot.Enter();
                NewbieCommon.FORBID_TOUCH_LEVEL = false;
                if(GUIFrameMgrFactory.GetInstance().IsActive((int)GUIFrameID.eAssistantPopUpFrame))
                {
                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eAssistantPopUpFrame);
                }
            }

            int curMapid = IGameMapFactory.GetInstance().GetCurMap();
            EStageDifficulty curDiff = IGameMapFactory.GetInstance().GetCurMapDifficulty();
            MapBoxInfoFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eMapBoxFrame) as MapBoxInfoFrame;
            if(null == frame)
            {
                Logger.Assert(false, " MapBoxInfoFrame is Null!! ");
                return;
            }
            // Map, difficulty and box type are handed over before ForwardFrame, so the box frame
            // has its data when it opens.
            frame.SetActiveNecessaryData(curMapid, curDiff, (EBoxType)boxType);
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eMapBoxFrame);
        }

        /// <summary>
        /// On normal, the next button needs the last PVE stage of the current map to be activated.
        /// On hard, it needs the whole current map cleared. Any other difficulty returns false.
        /// </summary>
        bool CanShowNextBtn()
        {
            EStageDifficulty dif = IGameMapFactory.GetInstance().GetCurMapDifficulty();
            if(EStageDifficulty.eNormal == dif)
            {
                int stageId = IGameMapFactory.GetInstance().GetLastPveStageInMap(IGameMapFactory.GetInstance().GetCurMap());
                return IGameMapFactory.GetInstance().IsPveStageActived(stageId);
            }
            else if(EStageDifficulty.eHard == dif)
            {
                return IGameMapFactory.GetInstance().IsCurMapAllCleared();
            }
            return false;
        }

        void OnArrows(GameObject go, UnityEngine.Object obj, string command)
        {
            // Input is ignored while the camera is still panning.
            if (panComp.cameraMoveing) //镜头移动终止时才可以玩家操作
            {
                return;
            }
            
            // Starts at 1, so a command other than "next" or "previous" pans to map 1.
            int new_id = 1;
            if (command == "next")//向后翻
            {
                int curMapid = IGameMapFactory.GetInstance().GetCurMap();
                new_id = IGameMapFactory.GetInstance().GetNextMap();
                // GetNextMap returning the current id means there is no reachable next map. The
                // player instead gets the limit message for the following map; for example, on map
                // 5 the message is built for map 6.
                if (curMapid == new_id)//说明是最后一张图了，但是该图有未开解锁的boss待引导
                {
                    PlayerLevelLimit(new_id + 1);
                    return;
                }
            }
            else if (command == "previous") //向前翻
            {
                new_id = IGameMapFactory.GetInstance().GetPreviousMap();
            }
            panComp.PanMovePage(new_id);
        }

        /// <summary>
        /// Registered for the change-game-map event in OnActive; any map change reruns Refresh.
        /// </summary>
        void OnMapChange(EventDataBase eData)
        {
            Refresh();
        }

        void OnSelectDifficult(GameObject go, UnityEngine.Object obj, string command)
        {
            if (panComp.cameraMoveing) //镜头移动终止时才可以玩家操作
            {
                return;
            }
            int id = 1;
            SysUtil.TryParseIntValue(command, out id);

            EStageDifficulty curDiff = IGameMapFactory.GetInstance().GetCurMapDifficulty();


            // Clicking the tab that is already selected does nothing.
            if (id == (int)curDiff)
            {
                return;
            }

            //难度翻转抖动驱动
            if (id == (int)EStageDifficulty.eHard && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eMapDiffHard))
            {
                Step_EnableColliders step =
                  new Step_EnableColliders() { type = (int)EColliderState.eAllOpen };
                step.Enter();
                NewbieCommon.FORBID_TOUCH_LEVEL = false;
                GetRoot().transform.Find("Anchor_BC/Banner/BannerBtn2/UI_home_effect001").gameObject.SetActive(false);
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eMapDiffHard);
            }

            int preMapid = IGameMapFactory.GetInstance().GetCurMap();

            // The new difficulty is set before the map lookup and the activation check, so both
            // are evaluated for it. On failure the old difficulty is restored and, when the cause
            // is player level, the limit message is shown.
            IGameMapFactory.GetInstance().SetCurMapDifficulty((EStageDifficulty)id);

            int mapIdx = GameMapCommonUtil.GetInstance().GetMapIdx_Diff((EStageDifficulty)id);
            // A result of -1 from GetMapIdx_Diff falls back to the latest map.
            if (-1 == mapIdx)
            {
                mapIdx = IGameMapFactory.GetInstance().GetLatestMap();
            }
            ELogicErrorCode ret = ELogicErrorCode.eSucceed;
            if ((ret = IGameMapFactory.GetInstance().CanMapBeActived(mapIdx, id)) != ELogicErrorCode.eSucceed)
            {
                if (ELogicErrorCode.ePlayerLevelNotEnough == ret)
                {
                    PlayerLevelLimit(mapIdx);
                }
                IGameMapFactory.GetInstance().SetCurMapDifficulty(curDiff);
                return;
            }

            // If the target map is already on screen, only the current map is set. Otherwise the
            // camera pans to it.
            if (mapIdx == preMapid)
            {
                IGameMapFactory.GetInstance().SetCurMap(mapIdx);
            }
            else
            {
                panComp.PanMovePage(mapIdx, true);
            }
        }
        /// <summary>
        /// Chooses one tip from the map row. Map ids from 19 up get text 70158. On hard, when the
        /// player level already meets level_limit, text 70254 is shown. Otherwise text 70165 is
        /// shown with the limit filled in; for example, a level_limit of 25 inserts "25". Nothing
        /// appears if the map row is missing.
        /// </summary>
        void PlayerLevelLimit(int mapId)
        {
            map_info.map_info_data data = Formula_cs.GetMapInfo(mapId,
                (int)IGameMapFactory.GetInstance().GetCurMapDifficulty());
            if (null != data)
            {
                string str;
                if (19 <= mapId)
                {
                    str = MLangMgr.Inst().GetText(70158);
                    MessageBox.Show(str, EMsgBoxType.eTips);
                    return;
                }
                if (IGameMapFactory.GetInstance().GetCurMapDifficulty() == EStageDifficulty.eHard &&
                    data.level_limit <= LocalUserData.GetInstance().userListData.level)
                {
                    str = MLangMgr.Inst().GetText(70254);
                    MessageBox.Show(str, EMsgBoxType.eTips);
                    return;
                }

                str = MLangMgr.Inst().GetTextById(70165, data.level_limit.ToString());
                MessageBox.Show(str, EMsgBoxType.eTips);
            }
        }

        public override void OnSelectLevel(GameObject go)
        {
            // notRaycast comes from the base class and blocks selection while it is set.
            if (notRaycast) return;

            base.OnSelectLevel(go);

            UserDataForLevel met = go.GetComponent<UserDataForLevel>();
            if (null == met)
            {
                return;
            }

            // An island without stage data shows text 70166 and stops.
            if (null == met.stageListData)
            {
                MessageBox.Show(MLangMgr.Inst().GetTextById(70166), EMsgBoxType.eTips);
                return;
            }

            // Stages of type 3 return here without opening the stage info frame.
            if (3 == met.stageListData.stageInfoData.type)//boss
            {
                return;
            }

            Logger.LogMsg("Island Name : " + go.name);
            Logger.LogMsg(met.prefab.name);
            if (null != met.stageListData)
                Logger.LogMsg(met.stageListData.pveStageListData.stage_id.ToString());
            else
                Logger.LogMsg("NO");
            OnOpenPveLevelFrame();
        }

        /// <summary>
        /// ResetMapUI clears earlier markers. Each reached stage is then drawn by type, and the
        /// latest stage is drawn again through ShowNewPveLevel. Finally, stages of this map not yet
        /// reached, on the current difficulty, are scanned in order until one of them places a
        /// feature-unlock icon; after that no further icons are added.
        /// </summary>
        public override void ShowUIInMap()
        {
            ResetMapUI();
            bool bShowUnlockFeatureFlag = false;

            SortedDictionary<int, StageListData> data = IGameMapFactory.GetInstance().GetCurMapLevelData();

            // Column names and types passed to GetStageInfoByMapId for reading the stage rows.
            Dictionary<string, string> fieldsType = new Dictionary<string, string>() 
            { 
                { "difficulty", "int" },
                { "id", "int" },
                { "pos_id", "int" }
            };
            List<stage_info.stage_info_data> stageInfoList = Formula_cs.GetStageInfoByMapId(IGameMapFactory.GetInstance().GetCurMap(),fieldsType);

            if (null == data || 0 >= data.Count)
            {
                return;
            }

            foreach(KeyValuePair<int, StageListData> levels in data)
            {
                StageListData pd = levels.Value;
                switch((ELevelType)pd.stageInfoData.type)
                {
                    case ELevelType.ePveLevel:
                        ShowPveLevel(pd);
                        break;
                    case ELevelType.ePveMBoss:
                    case ELevelType.ePveLBoss:
                        ShowPveBossLevel(pd);
                        break;
                    case ELevelType.ePvpLevel:
                        break;
                    default:
                        break;
                }
            }

            ShowNewPveLevel();

            //特性解锁图标
            if (null == stageInfoList || 0 >= stageInfoList.Count)
            {
                return;
            }

            foreach (stage_info.stage_info_data item in stageInfoList)
            {
                // A stage id already present in the reached-stage data needs no unlock icon.
                if (data.ContainsKey(item.id))
                {
                    //说明已解锁
                    continue;
                }
                if ((int)IGameMapFactory.GetInstance().GetCurMapDifficulty() != item.difficulty)
                {
                    continue;
                }
                if (!bShowUnlockFeatureFlag)
                {
                    bShowUnlockFeatureFlag = ShowFeatureUnlockIcon(item.id, item.pos_id);
                }
            }
        }

        /// <summary>
        /// Places an icon only for the first feature of the stage with a non-zero msg_levelup and
        /// returns true, or returns false when none qualifies. If item.pic exists in the UnlockUI
        /// atlas, the framed icon is shown at scale 1. Otherwise the HomeMenuUI atlas is used
        /// without a frame at scale 1.5.
        /// </summary>
        bool ShowFeatureUnlockIcon(int id, int pos_id)
        {
            bool ret = false;

            List<feature_unlock_info.feature_unlock_info_data> data = Formula_cs.GetNewFeatureByStage(id);
            if (null == data || data.Count <= 0)
            {
                return ret;
            }

            foreach(feature_unlock_info.feature_unlock_info_data item in data)
            {

                if (0 != item.msg_levelup)//避免【头衔】特性的显示
                {
                    GameObject go = AddNewFeature2Island(resPath + FLAG_UNLOCK_FEATURE, posDict[pos_id], flagChildPoint, 5);

                    var iconAtlas = go.transform.Find("root/icon").gameObject.GetComponent<AtlasMono>();
                    var iconSprite = go.transform.Find("root/icon").gameObject.GetComponent<UISprite>();
                    iconSprite.atlas = iconAtlas.UnlockUI;
                    if (null != iconSprite.atlas.GetSprite(item.pic))
                    {
                        go.transform.Find("root/frame").gameObject.GetComponent<UISprite>().enabled = true;
                        go.transform.Find("root/icon").localScale = Vector3.one;
                    }
                    else
                    {
                        iconSprite.atlas = iconAtlas.HomeMenuUI;
                        go.transform.Find("root/frame").gameObject.GetComponent<UISprite>().enabled = false;
                        go.transform.Find("root/icon").localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    }

                    go.transform.Find("root/icon").gameObject.GetComponent<UISprite>().spriteName = item.pic;
                    // Stores the localized feature name on the NewFeatureMono of the placed flag.
                    go.GetComponent<NewFeatureMono>().feature_name = MLangMgr.Inst().GetText(item.msg_levelup);

                    ret = true;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Works on curSelectGo from the base class. Stage data is fetched fresh from LocalUserData
        /// by stage id and put on PveStageInfoFrame before that frame is forwarded.
        /// </summary>
        void OnOpenPveLevelFrame()
        {
            if (null == curSelectGo)
            {
                return;
            }

            UserDataForLevel data = curSelectGo.GetComponent<UserDataForLevel>();
            if (!Logger.Assert(null != data, "error! not found UserDataForLevel!"))
            {
                return;
            }

            if (null != data.stageListData)
            {
                PveStageInfoFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePveStageInfoFrame) as PveStageInfoFrame;
                frame.stageListData = LocalUserData.GetInstance().GetPveStageDataById(data.stageListData.stageInfoData.id);

                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePveStageInfoFrame);
            }
            else
            {
                Logger.Assert(false, "error! UserDataForLevel missing data");
            }
        }

        /// <summary>
        /// Finds the boss flag under the island's copy at root/{island name}/{bossChildPoint}. It
        /// returns null when the island has no UserDataForLevel or the path does not exist.
        /// </summary>
        Transform GetFlagTran(Transform aFlagTran)
        {
            string flag_boss = @"flag_pve_occupied_boss_island";
            UserDataForLevel par = aFlagTran.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel;
            if (null == par)
            {
                return null;
            }
            Transform parent = par.prefab.transform.FindChild(@"root/" + aFlagTran.name + @"/" + bossChildPoint + @"/" + flag_boss);
            if (null == parent)
            {
                return null;
            }
            return parent;
        }

        /// <summary>
        /// For i from 1 to starMax, star i shows when i is at most starNum and its "_bg" node shows
        /// otherwise. It stops at the first missing star node. For example, starNum 2 with starMax
        /// 3 lights star1 and star2 and shows star3_bg.
        /// </summary>
        void AddStar(GameObject go, int starNum, int starMax)
        {
            for (int i = 1; i <= starMax; i++)
            {
                if (null == go.transform.FindChild(@"star" + i))
                {
                    return;
                }

                GameObject star = go.transform.FindChild(@"star" + i).gameObject;
                GameObject star_bg = go.transform.FindChild(@"star" + i + "_bg").gameObject;

                star.SetActive(i <= starNum);
                star_bg.SetActive(!(i <= starNum));
            }
        }

        /// <summary>
        /// The latest reached stage is drawn only when it lies on the current map; ShowPveLevel
        /// also filters it by difficulty.
        /// </summary>
        void ShowNewPveLevel()
        {
            StageListData data = IGameMapFactory.GetInstance().GetLatestPveStage();
            if(null == data)
            {
                return;
            }
            if (IGameMapFactory.GetInstance().GetCurMap() == data.stageInfoData.map_id)
            {
                ShowPveLevel(data);
            }
        }

        /// <summary>
        /// Skips stages of another difficulty and position ids missing from posDict. For a stage
        /// that is not the latest, the flag is hidden, stars 1 to 3 are lit up to the earned count
        /// and the background shows if any star was earned; for example, 2 stars lights star1 and
        /// star2. For the latest stage, only the flag is shown.
        /// </summary>
        void ShowPveLevel(StageListData data)
        {
            if (null == data || (int)IGameMapFactory.GetInstance().GetCurMapDifficulty() != data.pveStageListData.difficulty)
            {
                return;
            }
            int posId = data.stageInfoData.pos_id;
            StageListData _tmp = IGameMapFactory.GetInstance().GetLatestPveStage();
            if (null == _tmp)
            {
                return;
            }
            string flagName = @"flag_pve_level_island.prefab";
            if (!posDict.ContainsKey(posId))
            {
                Logger.LogMsg("POSID : " + posId.ToString());
                return;
            }
            GameObject go = AddFlag2Island(resPath + flagName, posDict[posId], data, flagChildPoint);
            EnableIsland(posDict[posId], true);

            if (data.stageInfoData.id != _tmp.stageInfoData.id)
            {
                go.transform.FindChild("flag").gameObject.SetActive(false);
                int star = data.pveStageListData.star;
                for (int i = 1; i <= 3; i++)
                {
                    Transform _starLight = go.transform.FindChild("star" + i.ToString());
                    if (null == _starLight)
                    {
                        continue;
                    }
                    _starLight.GetComponent<UISprite>().enabled = i <= star ? true : false;
                }

                Transform starbg = go.transform.FindChild("starBgRoot/starbg");
                if (null != starbg)
                {
                    starbg.GetComponent<UISprite>().enabled = star > 0 ? true : false;
                }
            }
            else
            {
                go.transform.FindChild("flag").gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Draws a boss flag with the same star rule as ShowPveLevel, but this prefab has no flag
        /// child and its starbg sits directly under the flag.
        /// </summary>
        void ShowPveBossLevel(StageListData data)
        {
            if (null == data)
            {
                return;
            }
            int _posId = data.stageInfoData.pos_id;
            string flag_boss = @"flag_pve_occupied_boss_island";
            EStageDifficulty curMapDif = IGameMapFactory.GetInstance().GetCurMapDifficulty();
            if (data.stageInfoData.difficulty != (int)curMapDif)
            {
                return;
            }
            string _flagName = flag_boss + ".prefab";
            GameObject go = AddFlag2Island(resPath + _flagName, posDict[_posId], data, bossChildPoint);

            int star = data.pveStageListData.star;
            for (int i = 1; i <= 3; i++)
            {
                Transform _starLight = go.transform.FindChild("star" + i.ToString());
                if (null == _starLight)
                {
                    continue;
                }
                _starLight.GetComponent<UISprite>().enabled = i <= star ? true : false;
            }

            EnableIsland(posDict[_posId], true);

            Transform starbg = go.transform.FindChild("starbg");
            if (null != starbg)
            {
                starbg.GetComponent<UISprite>().enabled = star > 0 ? true : false;
            }
        }

        /// <summary>
        /// posDic is cleared first because Dictionary.Add throws on a duplicate key, and this runs
        /// on every activation.
        /// </summary>
        void UnlockNewFeatureBtn()
        {
            posDic.Clear();

            posDic.Add(Btn_HardLevel, GetRoot().transform.Find(Btn_HardLevel).position);
        }
    }
}
