/*
 * Shows the victory screen after a battle. OnLoadAsset loads the BattleResultWin prefab
 * asynchronously, and OnLoadFinished places a 3D model taken from the battle's last-attack record.
 * On activation the frame fills in level, stars, mission results, gold and experience from
 * BattleData. OnActive registers click handlers on the shared GUIEventMgr slots and OnDeactive
 * removes them, so the two must always run in pairs. When the player's level has risen past the
 * level stored in BattleData, the exit buttons stay hidden until a timer hands both levels to
 * PlayerLevelUpFrame and ShowEndButton brings the buttons back. Button handlers first try GoHome
 * and otherwise choose the next step by stage type.
 */
using System;
using UnityEngine;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.MLan;
using ZensaRix.Util;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.UData;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Scene;

namespace Welvavex.Logic.UI.Frame
{
    public class BattleWinResultFrame : BattleResultFrame
    {
        /// <summary>
        /// Effect asset held by this frame; OnDeactive releases it when set and then nulls the
        /// field, so a second deactivation does not release it again.
        /// </summary>
        private AssetRef go_victory_effectAsset = null;

        public BattleWinResultFrame(int id)
            : base(id)
        {
            // The result UI is looked up under the win frame's ID, which PvpBattleWinResultFrame
            // also names.
            this.m_ParentFrame = GUIFrameID.eBattleWinResultFrame;
        }

        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Handlers are added with += to shared delegate slots, so each activation must be matched
        /// by OnDeactive or every click would reach this frame more than once.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleWinOk] += this.OnBattleOk;    //点击确定
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattle2SelectedMap] += this.OnToSelectMap;

            // InitResultUI runs before ShowResult, and ShowResult draws nothing if the
            // asynchronous load has not set the root yet.
            this.InitResultUI();
            this.ShowResult();

            // Stops the background music before the victory sound is played at 0.8 volume.
            AudioMgr.GetInstance().Stop();
            SoundMgr.GetInstance().Play("SE_19.ogg", 0.8f);
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleWinOk] -= this.OnBattleOk;    //点击确定
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattle2SelectedMap] -= this.OnToSelectMap;
            if (go_victory_effectAsset != null)
            {
                go_victory_effectAsset.Release();
                go_victory_effectAsset = null;
            }
            // The base cleanup runs last, after this frame's handlers and asset are gone.
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The callback is passed as a method name string, so it has to keep matching
            // OnLoadFinished below.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/BattleResultWin.prefab", this, "OnLoadFinished");
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        protected override void OnLoadFinished(String name, AssetRef asset)
        {
            // Instantiates at the origin with no rotation, and AddRef takes a reference on the
            // loaded asset for this instance.
            GameObject root = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            asset.AddRef();

            this.SetRoot(root);

            // 加载英雄模型
            var lastAtk = BattleData.GetInstance().ReadRecord(ERecordType.eLastAtk_PlayerA);
            // The record's data is turned into text and parsed as an int, so a non-numeric value
            // throws FormatException. With no record, no model is loaded.
            if (lastAtk != null)
            {
                this.LoadHero3D(int.Parse(lastAtk.data.ToString()),
                    root.transform.FindChild("background/CH_uiuse"));
            }
        }

        private void ShowResult()
        {
            // Returns without drawing when the root has not been set by OnLoadFinished yet.
            GameObject root = this.GetRoot();
            if (null == root)
            {
                return;
            }

            (UtilForFrame.GetComponentX(root, "Award/Level_num", typeof(UILabel)) as UILabel).text = LocalUserData.GetInstance().userListData.level.ToString();

            int starCount = BattleData.GetInstance().starCount;
            bool isTowerDied = BattleData.GetInstance().towerDie;
            // Text ID by star count: 1 or 2 stars pick one of two IDs depending on towerDie, 3
            // stars always use 910418, and any other count passes -1. For example, starCount 2
            // with towerDie true gives 910731.
            string towerLabel = MLangMgr.Inst().GetText(starCount == 1 ?
                                                                    (isTowerDied ? 910737 : 910420) :
                                                                    starCount == 2 ? (isTowerDied ? 910731 : 910419) :
                                                                    starCount == 3 ? 910418 : -1);
            UICommonUtil.SetCompValue("background/box_up_effect/effect/root/Label",
                towerLabel, this.GetRoot(), "UILabel");

            // {0} appears twice in the box path, so star 2 becomes box_up2/box_up2. Star N's box
            // and icon are shown when starCount is at least N; for example, starCount 2 shows the
            // first two and hides the third.
            string starBoxPathFormat = "background/box_up_effect/effect/root/box_up{0}/box_up{0}";
            string starIconPathFormat = "background/box_up_effect/effect/root/effect_star0{0}";
            UICommonUtil.ShowGameObject(this.GetRoot(), String.Format(starBoxPathFormat, 1), starCount >= 1);
            UICommonUtil.ShowGameObject(this.GetRoot(), String.Format(starBoxPathFormat, 2), starCount >= 2);
            UICommonUtil.ShowGameObject(this.GetRoot(), String.Format(starBoxPathFormat, 3), starCount >= 3);
            UICommonUtil.ShowGameObject(this.GetRoot(), String.Format(starIconPathFormat, 1), starCount >= 1);
            UICommonUtil.ShowGameObject(this.GetRoot(), String.Format(starIconPathFormat, 2), starCount >= 2);
            UICommonUtil.ShowGameObject(this.GetRoot(), String.Format(starIconPathFormat, 3), starCount >= 3);

            // The prefab must carry a BattleResultUILogic below the root. It is cleared before
            // stars, mission results, gold and experience are set and FreshHarvest is called.
            BattleResultUILogic resultUILogic = root.GetComponentInChildren<BattleResultUILogic>();
            resultUILogic.Clear();
            Logger.Assert(null != resultUILogic, "ensure the Component:BattleResultUILogic already attach on the GameObject");
            resultUILogic.SetStar(BattleData.GetInstance().starCount);
            resultUILogic.SetMissionComplete(
                                            BattleData.GetInstance().missionResult
                                            , UtilForFrame.GetStringArrayOfMultiAliasArray(this.GetMissionStrs())
                                            );
            resultUILogic.SetNewGold(BattleData.GetInstance().newGold);
            resultUILogic.SetNewExp(BattleData.GetInstance().newExp);
            resultUILogic.FreshHarvest();

            // A positive delta means the level rose during the battle; for example, level 12
            // against a stored 11 gives 1.
            int delta = LocalUserData.GetInstance().userListData.level
                        - BattleData.GetInstance().curLevel;
            // Both exit buttons are hidden while the level-up popup is pending; OnPlayerLvUp
            // restores them through ShowEndButton when the 1300 timer fires.
            if (0 < delta)
            {
                this.GetRoot().transform.FindChild("Button_back").gameObject.SetActive(false);
                this.GetRoot().transform.FindChild("Button_continue").gameObject.SetActive(false);
                //upgrade
                int timerID = 0;
                ZensaRix.Time.TimerFactory.GetInstance().Create(1300, OnPlayerLvUp, out timerID, false, false, true);
                ZensaRix.Time.TimerFactory.GetInstance().Start(timerID);
            }
            else
            {
                this.ShowEndButton();
            }
        }

        //显示底部按钮状态
        public void ShowEndButton()
        {
            // Activity stages show only the single Button. Other stages show Button_back, and show
            // Button_continue only when IsNeedGoHome is false. This runs from ShowResult when the
            // level did not rise, and from OnPlayerLvUp.
            if (BattleData.GetInstance().stageType == ELevelType.ePveActivity)
            {
                this.GetRoot().transform.FindChild("Button"        ).gameObject.SetActive(true);
                this.GetRoot().transform.FindChild("Button_back"   ).gameObject.SetActive(false);
                this.GetRoot().transform.FindChild("Button_continue").gameObject.SetActive(false);
            }
            else
            {
                this.GetRoot().transform.FindChild("Button").gameObject.SetActive(false);
                this.GetRoot().transform.FindChild("Button_back").gameObject.SetActive(true);
                if (this.IsNeedGoHome())
                {
                    this.GetRoot().transform.Find("Button_continue").gameObject.SetActive(false);
                }
                else
                {
                    this.GetRoot().transform.Find("Button_continue").gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Timer callback from ShowResult. The old and new levels and the hero level limit are
        /// written into PlayerLevelUpFrame before ForwardFrame, because its UpdateUI reads them on
        /// activation. If that frame is not found, the end buttons stay hidden.
        /// </summary>
        private void OnPlayerLvUp()
        {
            if (null == this.GetRoot())
            {
                Logger.Assert(false, "BattleWinResultFrame Root is Null!");
                return;
            }

            PlayerLevelUpFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePlayerLevelUpFrame) as PlayerLevelUpFrame;
            if (null == frame)
            {
                return;
            }

            frame.curUserLv = BattleData.GetInstance().curLevel;
            frame.nextUserLv = LocalUserData.GetInstance().userListData.level;
            frame.heroLevelLimit = Formula_cs.GetHeroLevelLimit();
            this.ShowEndButton();

            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePlayerLevelUpFrame);
        }

        /// <summary>
        /// Confirm click: when GoHome returns true, handling ends. Otherwise the level, PvP and
        /// both boss stage types go to NeedAddReinforcePlayer, and any other type is only logged.
        /// </summary>
        private void OnBattleOk(GameObject go, UnityEngine.Object obj, string command)
        {
            if (this.GoHome())
            {
                return;
            }

            ELevelType type = BattleData.GetInstance().stageType;
            Logger.LogMsg("BattleData.GetInstance().stageType:" + type.ToString());
            switch (type)
            {
                case ELevelType.ePveLevel:
                case ELevelType.ePvpLevel:
                    this.NeedAddReinforcePlayer(go, obj, command);
                    break;
                case ELevelType.ePveMBoss:
                case ELevelType.ePveLBoss:
                    this.NeedAddReinforcePlayer(go, obj, command);
                    break;
                default:
                    Logger.LogMsg("StageType " + type + "  not be found !  (BattleData_CalculateResult)");
                    break;
            }
        }

        private void OnToSelectMap(GameObject go, UnityEngine.Object obj, string command)
        {
            if (this.GoHome())
            {
                return;
            }

            // When the latest PVE stage has ID 2101, the map ID is reset to 0 and GoBattle2Map is
            // called. Otherwise LOSE_HOME is set first and the confirm-button path runs.
            if (IGameMapFactory.GetInstance().GetLatestPveStage().stageInfoData.id == 2101)
            {
                BattleData.GetInstance().CurStageMapID = 0;
                StageBattleFactory.GetCurStageBattle().GoBattle2Map();
            }
            else
            {
                UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eHomeShowBattleInfo;
                this.OnBattleOk(go, obj, command);
            }
        }

        /// <summary>
        /// Routes the base class hook to OnToLuckyDraw.
        /// </summary>
        protected override void SpecialEvent(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            this.OnToLuckyDraw(btnGo, obj, command);
        }

        /// <summary>
        /// Uses the same stage-type split as OnBattleOk, but both groups continue with GoOnGame,
        /// and GoHome is not tried first.
        /// </summary>
        private void OnToLuckyDraw(GameObject go, UnityEngine.Object obj, string command)
        {
            ELevelType type = BattleData.GetInstance().stageType;
            Logger.LogMsg("BattleData.GetInstance().stageType:" + type.ToString());
            switch (type)
            {
                case ELevelType.ePveLevel:
                case ELevelType.ePvpLevel:
                    this.GoOnGame(go, obj, command);
                    break;
                case ELevelType.ePveMBoss:
                case ELevelType.ePveLBoss:
                    this.GoOnGame(go, obj, command);
                    break;
                default:
                    Logger.LogMsg("StageType " + type + "  not be found !  (BattleData_CalculateResult)");
                    break;
            }
        }
    }
}
