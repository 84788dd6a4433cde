/*
 * Draws the PVP resource-island map and its bottom-right info panel, and handles taps on islands.
 * OnActive subscribes to two event-factory events, the defensive-formation button, the global
 * refresh callback and the PVP count timer. OnDeactive removes the same handlers in the same
 * shape. ShowUIInMap clears the map and draws a flag on each resource island according to who
 * occupies it. RefreshUI fills the panel with the remaining count, a progress bar, the summed
 * outputs and the occupy count. Tapping an island either gathers its output, when it is ours and
 * has output, or opens the stage info frame.
 */
using System;
using System.Collections.Generic;
using ZensaRix.MLan;
using ZensaRix.UI;
using ZensaRix.Util;
using ZensaRix.Res;
using ZensaRix.Event;
using ZensaRix.Db;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.UData;
using Welvavex.Logic.Scene;

namespace Welvavex.Logic.UI.Frame
{
    public class SelectPvpMapFrame : SelectMapBaseFrame
    {
        public SelectPvpMapFrame(int id)
            : base(id)
        {

        }

        
        #region 事件监听
        /// <summary>
        /// Calls base first, then adds the handlers. Each subscription here must have a matching
        /// removal in OnDeactive, or handlers stay attached to static sources after the frame
        /// closes.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();

            
            IEventFactory.GetInstance().RegisterEvent(
                Util.Event_PvpOutcomePeriod.EVENT_ID,
                OnPvpOutcomePeriod);

            IEventFactory.GetInstance().RegisterEvent(
                Util.Event_PvpStageDataChanged.EVENT_ID,
                OnPvpStageDataChanged);

            // A new delegate is built for each add and each remove. Removal still works because C#
            // delegate equality compares the target and the method, not the instance.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSetDefFormation] += new GUIEventMgr.EventFunction(OnSetDefFormation);
            GUIEventMgr.EventRefreshUICB += new GUIEventMgr.EventRefreshUI(RefreshUI);
            ResetPVPCount pvp = ResetPVPCount.GetInstance();
            pvp.timeCb += RefreshUI;

            // On the first visit to the resource feature, shows the unlock tutorial tip through
            // the assistant. The first-click notice itself is only sent when the player taps an
            // island.
            if (Welvavex.Logic.UData.LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHomeRes))
            {
                int tips = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eHomeRes);
                UICommonUtil.ShowAssistant(tips, true, false);
            }
        }

        /// <summary>
        /// Mirrors OnActive in reverse. The handlers are removed before base.OnDeactive runs.
        /// </summary>
        public override void OnDeactive()
        {
            IEventFactory.GetInstance().UnregisterEvent(
                Util.Event_PvpOutcomePeriod.EVENT_ID,
                OnPvpOutcomePeriod);

            IEventFactory.GetInstance().UnregisterEvent(
                Util.Event_PvpStageDataChanged.EVENT_ID,
                OnPvpStageDataChanged);

            GUIEventMgr.funcs[(int)GUIFrameEventID.eSetDefFormation] -= new GUIEventMgr.EventFunction(OnSetDefFormation);
            GUIEventMgr.EventRefreshUICB -= new GUIEventMgr.EventRefreshUI(RefreshUI);
            ResetPVPCount pvp = ResetPVPCount.GetInstance();
            pvp.timeCb -= RefreshUI;

            base.OnDeactive();
        }

       
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The completion callback is passed as a method-name string, not a delegate, so the
            // compiler does not check that name.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/StagePvpMapUI.prefab", this, "OnLoadUIFinished");
        }
        #endregion

       

        /// <summary>
        /// Defensive-formation button. Takes the formation type from mine_def_form in mine config
        /// row 1. It opens the change-formation frame only through IsFirstOpenFormation's callback.
        /// </summary>
        void OnSetDefFormation(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
        {
            mine_config_info.mine_config_info_data mine = mine_config_info.GetDataById(1);
            if (mine == null)
            {
                // If row 1 is missing, the method logs and returns, and the current formation type
                // is left unchanged.
                Logger.LogWarning("Error:mineData is null; mine_config_info.mine_config_info_data not id;id=1");
                return;
            }
            LocalUserData.GetInstance().curFormationtype = (FormationType)mine.mine_def_form;
            Formula_cs.IsFirstOpenFormation(LocalUserData.GetInstance().curFormationtype, delegate()
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eChangeFormArmy, true, null);
            });
        }

        /// <summary>
        /// Both stage events rebuild every island flag before refreshing the panel, because the
        /// panel and the flags read the same stage data.
        /// </summary>
        private void OnPvpStageDataChanged(EventDataBase data)
        {
            ShowUIInMap();
            RefreshUI();
        }

        private void OnPvpOutcomePeriod(EventDataBase data)
        {
            ShowUIInMap();
            RefreshUI();
        }

        /// <summary>
        /// 一键收获
        /// </summary>
        /// <param name="go"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void OnOneKeyGetGold(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // Gold and diamond are handled independently. For example, with gold 0 and diamond 5,
            // "OpenHomeRes" is dispatched for gold while 5 diamonds are credited and the home
            // frame is updated.
            int goldOutput = StageStorage.GetInstance().OutPutAll(EStageOutputType.eGold);
            if (goldOutput > 0)
            {
                HomeFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame) as HomeFrame;
                frame.PlayGetGoldAnim();
                LocalUserData.GetInstance().userListData.gold += goldOutput;
                frame.UpdateResUI();
                frame.RefreshHomeBuildingUI();
            }
            else
                ZensaRix.Event.EventSystem.Instance().DispatchEvent("OpenHomeRes", EStageOutputType.eGold);

            // Same steps as gold: a positive diamond amount is credited locally and the home frame
            // is redrawn, while zero dispatches "OpenHomeRes" with the diamond type.
            int gemOutput = StageStorage.GetInstance().OutPutAll(EStageOutputType.eDiamond);
            if (gemOutput > 0)
            {
                HomeFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame) as HomeFrame;
                frame.PlayGetGemAnim();
                LocalUserData.GetInstance().userListData.diamond += gemOutput;
                frame.UpdateResUI();
                frame.RefreshHomeBuildingUI();
            }
            else
                ZensaRix.Event.EventSystem.Instance().DispatchEvent("OpenHomeRes", EStageOutputType.eDiamond);
        }

        /// <summary>
        /// 选择关卡（选择其它
        /// </summary>
        /// <param name="go"></param>
        public override void OnSelectLevel(UnityEngine.GameObject go)
        {
            // The first-click notice is sent before any validation, so it goes out even if the
            // tapped object has no usable stage data.
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHomeRes))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eHomeRes);
            }
            // curSelectGo is stored before the checks below, so it keeps the tapped object even
            // when the method returns early.
            curSelectGo = go;
            global::UserDataForLevel data = go.GetComponent<global::UserDataForLevel>();
            if (null == data)
            {
                return;
            }
            if (data.stageListData == null)
            {
                return;
            }
            if (data.stageListData.stageInfoData == null)
            {
                return;
            }
            // If the prerequisite PVE stage is not active, text 60002 is shown, filled with the
            // prerequisite's map_id and pos_id, and nothing is gathered or opened.
            if (!IGameMapFactory.GetInstance().IsPveStageActived(data.stageListData.stageInfoData.pre_stage))
            {
                stage_info.stage_info_data preData = stage_info.GetDataById(data.stageListData.stageInfoData.pre_stage);
                MessageBox.Show(ZensaRix.MLan.MLangMgr.Inst().GetTextById(60002, preData.map_id.ToString(), preData.pos_id.ToString()),
                    EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                return;
            }

            // Gathers only when the island is ours and its current outcome is above zero. Every
            // other case falls through to the info frame.
            if (data.stageListData.pvpStageListData.status == (int)EPvpOccupyStatus.eOurOccupied
                && Formula_cs.GetPvpStageOutcome(data.stageListData) > 0)
            {
                UnityEngine.MonoBehaviour child = null;
                // Finds the child sprite named "outcome" so its icon can be hidden after
                // gathering. If none is found, the gather still proceeds.
                foreach (global::UISprite top in curSelectGo.GetComponentsInChildren<global::UISprite>())
                {
                    if (top.gameObject.name == "outcome")
                    {
                        child = top;
                        break;
                    }
                }

                SoundMgr.GetInstance().Play("SE_system_gold.ogg", 0.8f);
                int msgId;
                // Only the diamond output type takes the diamond effect and message 70300. Any
                // other type is treated as gold with message 70189.
                if (data.stageListData.stageInfoData.output_type == (int)EStageOutputType.eDiamond)
                {
                    EffectPlayCenter.GetInstance().PlaySceneEffect("UI/Prefab/Icon/diamond_effect.prefab", go.transform.position);
                    PlayGetGemAnim();
                    msgId = 70300;
                }
                else
                {
                    EffectPlayCenter.GetInstance().PlaySceneEffect("UI/Prefab/Icon/coin_effect.prefab", go.transform.position);
                    PlayGetGoldAnim();
                    msgId = 70189;
                }
               
                MapHandler.GatherStage(data.stageListData);
                if (null != child)
                {
                    child.enabled = false;
                }
                // The shown amount is doubled while the eVariable22 opening is active, so an
                // outcome of 150 is shown as 300.
                int getMoney = Formula_cs.GetPvpStageOutcome(data.stageListData);
                if (Formula_cs.DoubleOpening((int)EFunctionOpeningLimit.eVariable22))
                {
                    getMoney = getMoney * 2;
                }
                MessageBox.Show(ZensaRix.MLan.MLangMgr.Inst().GetTextById(msgId, getMoney.ToString()),
                    EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
            }
            else
            {
                // stageListData is assigned before ForwardFrame, so the info frame already holds
                // the tapped stage when it opens.
                PvpStageInfoFrame frame = (PvpStageInfoFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePvpStageInfoFrame);
                frame.stageListData = data.stageListData;
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePvpStageInfoFrame, false, null);
            }
        }

        public override void ShowUIInMap()
        {
            // Clears the previous map flags first, so redrawing on every event does not stack
            // duplicate flags.
            ResetMapUI();
            List<StageListData> islands = IGameMapFactory.GetInstance().GetResIsland();
            for (int i = 0, count = islands.Count; i < count; i++)
            {
                ShowPvpLevel(islands[i]);
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public override void RefreshUI()
        {
            // The base refresh runs first. Then the labels under Anchor_RB/Map_Info are filled
            // from local user data.
            base.RefreshUI();

            UnityEngine.GameObject root = GetRoot();

            global::UILabel countTimeLab = root.transform.FindChild("Anchor_RB/Map_Info/RemainTime").GetComponent<global::UILabel>();
            countTimeLab.text = LocalUserData.GetInstance().pvpRemainCount.count.ToString();

            global::UIProgressBar progress = root.transform.FindChild("Anchor_RB/Map_Info/Progress Bar").GetComponent<global::UIProgressBar>();
            mine_config_info.mine_config_info_data mine = mine_config_info.GetDataById(1);
            if (progress != null && mine != null)
            {
                // The progress value is the remaining count over the cap from mine config row 1.
                // For example, 3 remaining with a cap of 10 gives 0.3. The cast to float prevents
                // integer division from producing 0.
                progress.value = LocalUserData.GetInstance().pvpRemainCount.count / 
                    (float)mine.get_number_caps;
            }

            int goldOutput = 0;
            int gemOutput = 0;
            // The summed outputs are doubled by the eVariable24 opening, which is a different flag
            // from the eVariable22 used when gathering a single island.
            Formula_cs.GetPvpStageAllOutcome(out goldOutput, out gemOutput);
            bool isDouble = Formula_cs.DoubleOpening((int)EFunctionOpeningLimit.eVariable24);
            int multiple = isDouble ? 2 : 1;
            goldOutput *= multiple;
            gemOutput *= multiple;

            countTimeLab = root.transform.FindChild("Anchor_RB/Map_Info/GetGold").GetComponent<global::UILabel>();
            countTimeLab.text = goldOutput.ToString();

            countTimeLab = root.transform.FindChild("Anchor_RB/Map_Info/GetDiamond").GetComponent<global::UILabel>();
            countTimeLab.text = gemOutput.ToString();

            // 更新占领上限
            root.transform.FindChild("Anchor_RB/vitality/holenum").GetComponent<global::UILabel>().text = IGameMapFactory.GetInstance().GetMineOccupyCount().ToString()+"/"+VIPData.GetInstance().GetMaxMineCount().ToString();
            // The "Double" badge is visible exactly when the panel totals above were doubled.
            root.transform.Find("Anchor_RB/Map_Info/Double").gameObject.SetActive(isDouble);
        }

        /// <summary>
        /// Places the flag through the base helper, then uses the island transform it returns to
        /// bind the stage data. It also hides the lock and enables the box collider so the island
        /// receives taps. It returns the flag object, not the island.
        /// </summary>
        private UnityEngine.GameObject AddPvpFlag2Island(string resPath, UnityEngine.Transform parent, StageListData levelData)
        {
            UnityEngine.GameObject go = null;
            UnityEngine.Transform islandObj = null;
            AddFlag2Island(resPath, parent, out go, out islandObj, string.Empty, 0);

            global::UserDataForLevel data = islandObj.GetComponent(typeof(global::UserDataForLevel)) as global::UserDataForLevel;
            data.stageListData = levelData;
            islandObj.FindChild("Island_lock").gameObject.SetActive(false);
            UnityEngine.BoxCollider Iscol = islandObj.GetComponent(typeof(UnityEngine.BoxCollider)) as UnityEngine.BoxCollider;
            Iscol.enabled = true;
            return go;
        }

        /// <summary>
        /// Switches a flag between two states. When isShow is true, the output icon is shown and
        /// the cooldown labels and countdown are hidden. When it is false, the countdown is shown,
        /// starting from GetOutcomeRemainTime. Output types other than gold or diamond keep the
        /// prefab's sprite name.
        /// </summary>
        private void ShowPvpOut(StageListData data, bool isShow, UnityEngine.GameObject go, EStageOutputType type)
        {
            global::UISprite spr = go.transform.FindChild("outcome").GetComponent<global::UISprite>();
            if (type == EStageOutputType.eGold)
            {
                spr.spriteName = "gold";
            }
            else if (type == EStageOutputType.eDiamond)
            {
                spr.spriteName = "gem";
            }
            spr.enabled = isShow;
                
            global::UILabel lab = go.transform.FindChild("flag_occupy_cd").GetComponent<global::UILabel>(); ;
            lab.enabled = !isShow;

            lab = go.transform.FindChild("text_cd").GetComponent<global::UILabel>();
            lab.enabled = !isShow;
            TimeCountDown timeDown = go.transform.FindChild("text_cd").GetComponent<TimeCountDown>();
            timeDown.durationTime = Formula_cs.GetOutcomeRemainTime(data);
            timeDown.enabled = !isShow;
        }

        /// <summary>
        /// Finds the latest PVE stage and shows the PVP stage it unlocks, but only once every PVE
        /// level in that stage's map is finished, checked via pre_stage.
        /// </summary>
        private void ShowNewPvpLevel()
        {
            StageListData curStage = Welvavex.Logic.Scene.IGameMapFactory.GetInstance().GetLatestPveStage();
            if (null == curStage)
            {
                return;
            }

            // 本区域都通关了才显示pvp
            if (!IGameMapFactory.GetInstance().IsPveLevelFinishedInCurMap(curStage.stageInfoData.pre_stage))
            {
                return;
            }
            StageListData newPvpStage = LocalUserData.GetInstance().GetPvpStageDictById(curStage.stageInfoData.unlock_stage);
                      
            ShowPvpLevel(newPvpStage);
        }

        private void ShowPvpLevel(StageListData pvpData)
        {
            if (pvpData == null)
            {
                return;
            }

            // posDict maps a stage id to its island transform. An id with no island is asserted
            // and skipped, not thrown.
            if (!posDict.ContainsKey(pvpData.stageInfoData.id))
            {
                Logger.Assert(false, "no island posid = " + pvpData.stageInfoData.id);
                return;
            }
            

            UnityEngine.Transform level = posDict[pvpData.stageInfoData.id];

            // 竞技服务器下发pvp 数据，为空的情况，只显示不可选的岛屿
            if (null == pvpData.pvpStageListData)
            {
                // With no PVP data from the server, the island is not enabled and no flag is
                // added. Only the matching child under the prefab's "root" receives the stage
                // data.
                global::UserDataForLevel data = level.GetComponent(typeof(global::UserDataForLevel)) as global::UserDataForLevel;
                if (null != data && null != data.prefab)
                {
                    UnityEngine.Transform trans = null;
                    UnityEngine.Transform root = data.prefab.transform.FindChild("root");
                    trans = root.FindChild(level.name);
                    global::UserDataForLevel temp = trans.GetComponent(typeof(global::UserDataForLevel)) as global::UserDataForLevel;
                    temp.stageListData = pvpData;
                }
                return;
            }


            EnableIsland(posDict[pvpData.stageInfoData.id], true);

            switch ((EPvpOccupyStatus)pvpData.pvpStageListData.status)
            {
                // Our island gets the occupying flag. The output icon is shown when the outcome is
                // positive; otherwise the countdown to the next output is shown.
                case EPvpOccupyStatus.eOurOccupied:
                    UnityEngine.GameObject flag = AddPvpFlag2Island(resPath + "flag_pvp_occupying_island.prefab", level, pvpData);
                    int goldOutpu = 0;
                    EMoneyType emoneyType = EMoneyType.eNone;
                    Formula_cs.GetPvpStageOutcome(pvpData, out goldOutpu, out emoneyType);
                    ShowPvpOut(pvpData, goldOutpu > 0 ? true : false, flag, (EStageOutputType)pvpData.stageInfoData.output_type);

                    break;
                case EPvpOccupyStatus.eOtherOccupied:
                    // Removes any leftover occupying flag of ours from this island before adding
                    // the enemy marker, so the two do not overlap.
                    global::UserDataForLevel ourPvpData = level.gameObject.GetComponent<global::UserDataForLevel>();
                    if (ourPvpData != null)
                    {
                        UnityEngine.Transform obj = ourPvpData.prefab.transform.Find("root/" + level.gameObject.name + "/flag_pvp_occupying_island");
                        if (obj != null)
                        {
                            UnityEngine.Object.Destroy(obj.gameObject);
                        }
                    }

                    UnityEngine.GameObject flag2 = AddPvpFlag2Island("UI/Prefab/Layer_Background/Mine_Enemy.prefab", level, pvpData);
                     flag2.transform.localScale = new UnityEngine.Vector3(0.3f, 0.3f, 1f);
                    //其他玩家占领的矿, 显示玩家的头像
                    global::Mine_Enemy enemy = flag2.GetComponent(typeof(global::Mine_Enemy)) as global::Mine_Enemy;
                    // 显示 pvpData.pvpStageListData 里的数据
                    int cardId = pvpData.pvpStageListData.player_role_id;
                    // The portrait, name and level come from the role found by card id. If no role
                    // is found, the marker shows "DataError!" with an empty icon and level.
                    Welvavex.Logic.UData.RoleData temRoleData = Welvavex.Logic.UData.Formula_cs.GetRoleDataByCardId(cardId);
                    if (null != temRoleData)
                    {
                        flag2.GetComponent<global::EquipUnderHandler>().SetTexture(temRoleData.cardListData.quality);
                        enemy.Icon = "UI/Textures/Potrait/" + temRoleData.roleHeroInfo.icon_name + "_L.png";
                        enemy.Name = pvpData.pvpStageListData.s_player_name;
                        enemy.Lv = pvpData.pvpStageListData.level.ToString();
                    }
                    else
                    {
                        enemy.Icon = string.Empty;
                        enemy.Name = "DataError!";
                        enemy.Lv = string.Empty;
                    }
                    break;
                // Any other status value is asserted and the island stays enabled with no flag.
                default:
                    Logger.Assert(false, "unknow data pvp_stage_list_data.status = " + pvpData.pvpStageListData.status.ToString());
                    break;
            }
        }
        
        #region Android back button, just like ESC key in PC        
        /// <summary>
        /// After the base handling, the back button goes home through the same handler as the
        /// on-screen button, with null and empty arguments.
        /// </summary>
        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();

            OnBack2Home(null, null, string.Empty);
        }
        #endregion
        
    }
}

/// <summary>
/// Activates targetObj when OnAction is called. A null targetObj is ignored, and nothing ever
/// deactivates it.
/// </summary>
public class ShowStageCB : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject targetObj;
    public void OnAction()
    {
        if (null != targetObj)
        {
            targetObj.SetActive(true);
        }
    }
}
