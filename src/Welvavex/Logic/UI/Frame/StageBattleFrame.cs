/*
 * Runs the battle HUD for a stage battle. It loads one of two HUD prefabs, then wires UI click
 * events, BattleData callbacks and IEventFactory events to methods that redraw health and energy
 * bars, the clock, wave labels, dead-team buttons and skill-ready effects. Subscriptions come in
 * two matched pairs: OnInitOnce with OnDestroy for the stage battle's state callbacks, and
 * OnActive with OnDeactive for the rest. Once CreateCameraControl has run, camControl handles
 * presses, releases and resets; before that the frame steers the FollowTargetCamera itself with
 * press-over and follow timers. At the end state a delayed timer closes this frame and forwards to
 * a win or lose frame chosen by stage type.
 */
using System;
using System.Collections.Generic;
using ZensaRix.UI;
using ZensaRix.Util;
using UnityEngine;
using Welvavex.Logic.Stage;
using Welvavex.Game.CameraControl;
using ZensaRix.Res;
using ZensaRix.Db;
using static ZensaRix.Db.role_info;
using Welvavex.Logic.UData;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Util;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Skill;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Logic.Scene;
using Welvavex.GameLib.General.GoPool;
using Welvavex.Logic.Story;
using ZensaRix.Event;
using ZensaRix.Time;
using Welvavex.GameLib.General;
using ZensaRix;
using Object = UnityEngine.Object;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Lifecycle hooks come from GUIFrameDefaultImpl. Every path constant below is relative to the
    /// prefab instance that OnLoadFinished sets as the root, so a path that no longer matches the
    /// prefab makes the lookups that use it return null.
    /// </summary>
    public class StageBattleFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Name and asset path of the skill-ready effect. ShowSkillEnableEffect spawns the path
        /// form through Nest and parents it under a hero button.
        /// </summary>
        public const string SkillEffect = "FX_UI_skill001";
        public const string SkillEffectPath = "Effect/FX_UI_skill001.prefab";
        const string layer1Top = "Top/Layer1/";

        /// <summary>
        /// Clock label and wave counter under the top layer. ChangeWaveUI appends "/current" and
        /// "/total" to the wave path to reach its two labels.
        /// </summary>
        const string battleTime = "Top/Layer1/Time";
        const string battleWave = "Top/Layer1/Wave";

        const string layer1Center = "Center/Layer1";

        const string layer1TopLeft = "TopLeft/Layer1/";

        const string layer1TopRight = "TopRight/Layer1/";

        const string layer1BottomRight = "BottomRight/Layer1/";

        const string layer1Bottom = "Bottom/Layer1/";

        /// <summary>
        /// Paths of the five soldier buttons. InitArmyBtnUIGo maps them to legion keys 1 to 5 in
        /// btnGoStrList, and EnableSkillBtn and InitButtonCollider read their BoxColliders. The
        /// same five paths appear again in skillBtn1 to skillBtn5 further down.
        /// </summary>
        public const string button3 = "Bottom/Layer1/GroupSelectSoldierBtn/Button3";

        public const string button4 = "Bottom/Layer1/GroupSelectSoldierBtn/Button4";

        public const string button1 = "Bottom/Layer1/GroupSelectSoldierBtn/Button1";

        public const string button2 = "Bottom/Layer1/GroupSelectSoldierBtn/Button2";

        public const string button5 = "Bottom/Layer1/GroupSelectSoldierBtn/Button5";

        /// <summary>
        /// Reinforcement button. UpdateReinForceBtn binds it to legion 6, and UpdateDeadBattleBtnUI
        /// looks for its Hero child when legion 6 is already down. skillFriendBtn holds the same
        /// path.
        /// </summary>
        const string reinforceBtn = "BottomRight/Layer1/BtnFriendArmy";

        /// <summary>
        /// Auto-fight / speed-up button, the anchor for its tutorial hand, and its lock overlay.
        /// FreshSpeedUp, TeachAutoFight and LockSpeedUp act on these three objects.
        /// </summary>
        const string speedUpIconGoPath = "TopLeft/Layer1/btnSpeedUp";
        const string speedUpIconGoPathHand = "TopLeft/Layer1/btnSpeedUp/pause_bg";
        const string SpeedUpLockPath = "TopLeft/Layer1/btnSpeedUp/lock";

        const string ENERGY_DOT_LEFT_1 = "BottomLeft/Layer1/common/playerA_Icon/energy_dot_left/1/Sprite";
        const string ENERGY_DOT_LEFT_2 = "BottomLeft/Layer1/common/playerA_Icon/energy_dot_left/2/Sprite";
        const string ENERGY_DOT_LEFT_3 = "BottomLeft/Layer1/common/playerA_Icon/energy_dot_left/3/Sprite";

        /// <summary>
        /// Filled by InitPlayerInfoPath on each activation. PlayerInfoPath is the side panel that
        /// stays visible and unShowPlayerInfo is the panel InitBattleMainInfo hides. The three root
        /// paths are PlayerInfoPath joined with BloodName, EnergyName and UnEnergyName.
        /// </summary>
        string PlayerInfoPath;
        string unShowPlayerInfo;

        string MainBloodRootPath;
        string MainEnergyRootPath;
        string NoMainEnergyRootPath;

        /// <summary>
        /// Set when the stage battle enters eStateBattle and cleared by OnBattleStart.
        /// OnBattleStateChanged and OnLoadFinished both call OnBattleStart, so the start sequence
        /// runs exactly once: it runs for whichever call comes second, when both the state flag and
        /// the root exist.
        /// </summary>
        bool battleStartEnable = false;

        GameObject cameraFollowGo;

        /// <summary>
        /// Cached by InitBattleMainInfo. The handlers scale the x of each slider's foregroundWidget
        /// directly instead of setting a slider value.
        /// </summary>
        UISlider mainBlood;

        UISlider mainEnergy;

        /// <summary>
        /// Null until CreateCameraControl runs on the prepare state. While it is set, press,
        /// release, reset and view-update paths hand control to it and skip the FollowTargetCamera
        /// timers. OnDestroy destroys it.
        /// </summary>
        private ICameraControler camControl = null;

        /// <summary>
        /// is_Defense decides whether OnEnemyHerosAllDeadCB shows its assistant message and offense
        /// effect.
        /// </summary>
        bool is_Defense;
        bool is_standBy;

        /// <summary>
        /// Number shown on the drop box counter. SetDropBoxCount writes it and refreshes the label,
        /// and OnDestroy resets it to zero.
        /// </summary>
        int dropBoxCount;  //add  掉落宝箱

        /// <summary>
        /// Skill-ready effects currently spawned, keyed by button GameObject name. The key check in
        /// ShowSkillEnableEffect keeps at most one effect per name. ClearSpawnedEffect returns all
        /// of them to the pool when the frame deactivates.
        /// </summary>
        Dictionary<string, Transform> btnSkillEffect = new Dictionary<string, Transform>();

        /// <summary>
        /// viewType is the frame's own record of the camera mode. curCenterGo is the legion object
        /// the camera centres on, and curMinDis is the distance ChangeView reported for it;
        /// OnBattleFollowLegionChange compares that distance against followBuff.
        /// </summary>
        ECameraMoveState viewType;
        GameObject curCenterGo;
        float curMinDis;

        /// <summary>
        /// Goal banners on the centre layer. HiddenAndShow hides the defence and offence banners,
        /// HiddenDefenseOffense also hides the kill-boss one, and PlayGoalAnim shows the banner
        /// that matches goalType.
        /// </summary>
        private string FX_killBoss = "Center/Layer1/FX_UI_killBoss";
        private string FX_defense = "Center/Layer1/FX_UI_defence";
        private string FX_offense = "Center/Layer1/FX_UI_destory";

        /// <summary>
        /// Collective command buttons. SetPressDelegate attaches OnAllTeamCmd to their press
        /// handlers, InitFightState selects one from the fight state, and ActiveBattleStateBtn
        /// shows or hides both.
        /// </summary>
        private string AllDefense = "BottomRight/Layer1/Skill2/btnAnim";
        private string AllOffense = "BottomRight/Layer1/Skill1/btnAnim";

        /// <summary>
        /// Optional controls that HiddenAndShow shows or hides per stage type. StartSkipBattleCD
        /// counts down the jump button before enabling it.
        /// </summary>
        private string BattlePauseBtn = "TopLeft/Layer1/pause";
        private string PveBattleDropBox = "Top/Layer1/box";
        private string BattleJumpBtn = "TopRight/Layer1/jump";
        /// <summary>
        /// Child of each legion button that FreshHeroState shows while that legion is in eDefense.
        /// </summary>
        private string LegionUIWaitSignPath = "Idle_effect_for_battle";

        /// <summary>
        /// The two candidate info panels. InitPlayerInfoPath picks one as PlayerInfoPath and the
        /// other as unShowPlayerInfo.
        /// </summary>
        private string PlayerInfoRightPath = "TopRight/Layer1/PlayerBInfo";
        private string PlayerInfoLeftPath = "TopLeft/Layer1/PlayerBInfo";

        private string BloodName = "BloodRoot";
        private string EnergyName = "EnergyRoot";
        private string UnEnergyName = "UnEnergyRoot";

        /// <summary>
        /// Lock overlay on the team skill button. UpdateCardSkill shows it when PlayerTeamSkillID
        /// is -1.
        /// </summary>
        private const string teamSkillLock = "BottomLeft/Layer1/btnSkill/lock";

        /// <summary>
        /// Child of a legion button that ShowEnergyIncreaseEffect toggles.
        /// </summary>
        private string EnergyIncreaseEffect = "EnergySlider/effect_energy";

        /// <summary>
        /// Buttons whose click sound ControlSkillBtnSound switches with the play model.
        /// </summary>
        private string skillBtn1 = "Bottom/Layer1/GroupSelectSoldierBtn/Button1";
        private string skillBtn2 = "Bottom/Layer1/GroupSelectSoldierBtn/Button2";
        private string skillBtn3 = "Bottom/Layer1/GroupSelectSoldierBtn/Button3";
        private string skillBtn4 = "Bottom/Layer1/GroupSelectSoldierBtn/Button4";
        private string skillBtn5 = "Bottom/Layer1/GroupSelectSoldierBtn/Button5";
        private string skillTeamBtn = "BottomLeft/Layer1/btnSkill";
        private string skillFriendBtn = "BottomRight/Layer1/BtnFriendArmy";


        /// <summary>
        /// Seconds left before the skip button unlocks. OnInitOnce sets it to 10 and
        /// OnEnableJumpTimerCb lowers it by one per tick. Once it reaches zero, any later
        /// StartSkipBattleCD enables the button at once. The timer id starts at -1, before any
        /// timer exists.
        /// </summary>
        float EnableJumpCountDown = -1;
        int EnableJumpTimerId = -1;

        /// <summary>
        /// One flag per legion slot 1 to 6, stored at index legionId - 1. UpdateReinForceBtn sets
        /// index 5 for the reinforcement legion 6.
        /// </summary>
        bool[] reinForceIconShow = new bool[6] ;


        /// <summary>
        /// Maps legion keys 1 to 5 to their soldier button paths. InitArmyBtnUIGo fills it, and
        /// UpdateDeadBattleBtnUI uses it to find the Hero child of a down legion.
        /// </summary>
        Dictionary<int, string> btnGoStrList = new Dictionary<int, string>();
        /// <summary>
        /// Helper object created with the frame. ChangeViewType copies the main camera's position
        /// and rotation into it before switching to follow mode.
        /// </summary>
        GameObject freeCameraRec = new GameObject("FreeCaemraRecord");

        /// <summary>
        /// Distance margin by which a new centre legion must be closer than the current one before
        /// OnBattleFollowLegionChange retargets the camera.
        /// </summary>
        float followBuff = 5f;

        /// <summary>
        /// Ids of the follow timer and the press-over timer. StartTempFollowTimer and
        /// StartPlayerPressOverTime create, stop and remove them; -1 means none has been created
        /// yet.
        /// </summary>
        int tempFollowTimerId = -1;
        int tempPressOverTimerId = -1;

        /// <summary>
        /// Duration passed to LookAtOtherAndMoveGO when UpdateCameraMove glides to a new centre.
        /// </summary>
        float smoothMoveTime = 0.3f;

        /// <summary>
        /// Interval passed to TimerFactory for both the follow timer and the press-over timer.
        /// </summary>
        int updateTargetInterval = 3000;

        /// <summary>
        /// Id of the delayed timer that opens the result frame once the battle ends.
        /// </summary>
        int resultTimerId = -1;

        /// <summary>
        /// Per-button enable flags and colliders for soldier buttons 1 to 5, both rebuilt by
        /// InitButtonCollider. UpdateButtonCollider copies each flag onto its collider, so the two
        /// dictionaries must hold the same keys.
        /// </summary>
        public Dictionary<int, bool> buttonColliderBoolDic = new Dictionary<int, bool>();
        public Dictionary<int, BoxCollider> buttonColliderDic = new Dictionary<int, BoxCollider>();

        /// <summary>
        /// Only forwards the frame id. All setup happens later in OnInitOnce, OnLoadAsset and
        /// OnActive.
        /// </summary>
        public StageBattleFrame(int id) : base(id)
        {
            
        }

        /// <summary>
        /// Subscribes the callbacks that outlive single activations: the clock, and the stage
        /// battle's state, stop-all and next-wave notifications. OnDestroy removes exactly these
        /// four, so any callback added here needs a matching removal there.
        /// </summary>
        public override void OnInitOnce()
        {
            base.OnInitOnce();

            BattleData.GetInstance().onTimerChangeCb += ChangeTimerUI;          
            StageBattleFactory.GetCurStageBattle().onChangeStateCb += OnBattleStateChanged;
            StageBattleFactory.GetCurStageBattle().onStopAllCb += OnStopAll;
            StageBattleFactory.GetCurStageBattle().onLoadNextWave += OnLoadNextWave;

            // Set only here, so reactivating the frame does not restart the skip countdown. It
            // resumes from whatever value it had reached.
            EnableJumpCountDown = 10;

            btnSkillEffect = new Dictionary<string, Transform>();
        }

        /// <summary>
        /// Attaches every per-activation handler, then rebuilds the whole HUD from BattleData. Each
        /// += here has a matching -= in OnDeactive. The two lists must stay in step, or a handler
        /// left attached runs once more for each reactivation.
        /// </summary>
        public override void OnActive()
        {
            //注册事件
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleHero1] += OnHeroBtnClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleView] += OnViewClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleSpeedUp] += OnScaleUnityTimeClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleCam] += OnResetCamClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleSkill1] += OnUseSkillClick1;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleSkill2] += OnUseSkillClick2;           
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleSpy] += OnSpyClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleEm] += OnBattleEmClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eAutoLoadASide] += OnAutoLoadASide;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClearASide] += OnClearASide;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattle2SelectedMap] += OnBattle2SelectedMap;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleTactic1] += OnBattleTactic1;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleTactic2] += OnBattleTactic2;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleTactic3] += OnBattleTactic3;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattlePause] += BattlePause;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleTeamSkill] += OnBattleTeamSkill;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSkipBattle_Rob] += SkipBattle_Rob;
            BattleData.GetInstance().onTowerBloodChange += ChangeGroupBlood;
            BattleData.GetInstance().onHeroBloodChange += ChangeHeroBlood;            
            BattleData.GetInstance().onSoldierBloodChange += ChangeTeamBlood;
            BattleData.GetInstance().onTeamDieCb += OnTeamDie;
            BattleData.GetInstance().onLegionCreateCb += OnTeamCreate;
            BattleData.GetInstance().onFreshEnergy += OnFreshEnergyCb;
            BattleData.GetInstance().onStopEnergy += OnStopEnergyCb;

            BattleData.GetInstance().onLegionDie += OnLegionDie;
            BattleData.GetInstance().onFightStateChangeCb += OnLegionFightStateChange;

            // for player press Event begin 
            StageBattleFactory.GetCurStageBattle().onPlayerPress += OnPlayerPress;
            StageBattleFactory.GetCurStageBattle().onPlayerPressOver += OnPlayerPressOver;

            // time out event 
            StageBattleFactory.GetCurStageBattle().onTimeOut += OnTimeOutCb;

            // IEventFactory events handled here: main legion health and energy changes, the A
            // side's team skill, the next enemy wave starting, and that wave's enemies appearing.
            IEventFactory.GetInstance().RegisterEvent(Event_BattleMainLegionInfo.EVENT_ID,
                        OnBattleMainInfoChange);
            IEventFactory.GetInstance().RegisterEvent(Event_UseTeamSkill_ASide.EVENT_ID, OnUseTeamSkill);

            ///wave event
            IEventFactory.GetInstance().RegisterEvent(Event_LoadNextWaveEnemy.EVENT_ID, OnWaveChange);
            //LoadNextWave Finish Event
            IEventFactory.GetInstance().RegisterEvent(Event_NewEnemyAppear.EVENT_ID, OnLoadNextWaveFinish);

            // Must run before InitBattleMainInfo and every other reader of PlayerInfoPath and the
            // three root paths built from it.
            InitPlayerInfoPath();

            base.OnActive();

            // Runs after base.OnActive. Its null-root check asserts if the prefab has not been set
            // as root yet.
            HiddenAndShow();

            // Starts or resumes the skip button countdown when skipping is open for this stage
            // type.
            StartSkipBattleCD();

            InitArmyBtnUIGo();

            // Lays out the soldier buttons from the key-to-path table just filled. The two flags
            // are passed to UtilForFrame as given.
            UtilForFrame.UpdateArmyBtnUI(btnGoStrList, this.GetRoot(), false, true);

            // Order of the refresh calls: reinforcement button, skill effects, speed-up control,
            // main legion panel, buttons of legions already down, drop box count, energy sliders,
            // idle markers.
            UpdateReinForceBtn();

            UpdateUISkillEnable();
            FreshSpeedUp(GetRoot());
            InitBattleMainInfo();

            UpdateDeadBattleBtnUI(GetRoot());

            FreshDropBoxCount();
            InitFreshEnergy(EPlayerSide.ePlayerA);

            FreshHeroState();

            // Seeds the clock and wave labels from current BattleData values, so a reactivated
            // frame shows them before the next tick or wave event arrives.
            ChangeTimerUI(BattleData.GetInstance().time_minute, BattleData.GetInstance().time_second);
            ChangeWaveUI(BattleData.GetInstance().GetBattleEnmeyCurWave(), BattleData.GetInstance().GetBattleEnemyTotalWave());

            SetPressDelegate();

            //新手阵容UI展示
            TeachAutoFight();
            // Tutorial hooks. Each one checks a stage id and a first-click feature flag and, when
            // both match, pauses time and opens a guide page. The arguments are the stage id, the
            // feature and the TeachMoveFrame page index.
            TeachMoving(1103,
                EHomeFeature.eTeachMoving, 3);
            TeachMoving(1104,
                EHomeFeature.eTeachingMove2, 9);
            TeachMoving(1105,
                EHomeFeature.eTeachingMove3, 10);

            TeachClickTarget();

            UpdateCardSkill();

            // Hides the team skill button when BattleData already reports that the A side cannot
            // use its team skill.
            if (!BattleData.GetInstance().EnableUseTeamSkill(EPlayerSide.ePlayerA))
            {
                ShowTeamSkillBtn(false);
            }
        }

        /// <summary>
        /// Picks the visible info panel from the stage type: ePveLBoss and eDott use the left
        /// panel, every other type the right one. Example: eDott gives MainBloodRootPath
        /// "TopLeft/Layer1/PlayerBInfo/BloodRoot" and hides the TopRight panel.
        /// </summary>
        void InitPlayerInfoPath()
        {
            ELevelType levelType = BattleData.GetInstance().stageType;
            if (levelType == ELevelType.ePveLBoss || levelType == ELevelType.eDott)
            {
                PlayerInfoPath = PlayerInfoLeftPath;
                unShowPlayerInfo = PlayerInfoRightPath;
            }
            else
            {
                PlayerInfoPath = PlayerInfoRightPath;
                unShowPlayerInfo = PlayerInfoLeftPath;
            }

            MainBloodRootPath = string.Format("{0}/{1}", PlayerInfoPath, BloodName);
            MainEnergyRootPath = string.Format("{0}/{1}", PlayerInfoPath, EnergyName);
            NoMainEnergyRootPath = string.Format("{0}/{1}", PlayerInfoPath, UnEnergyName);
        }


        /// <summary>
        /// Controls the auto-fight button and its first-use guide. While eAutoFight is still
        /// locked, the button is hidden from stage 1101 on and the method returns. Once unlocked,
        /// the button is hidden on hard maps unless the feature state is eNormal. On stage 2104,
        /// before the first click, a guide pauses time, enables the speed-up collider and points a
        /// hand at speedUpIconGoPathHand. OnScaleUnityTimeClick undoes the pause when that button
        /// is pressed.
        /// </summary>
        void TeachAutoFight()
        {
            if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eAutoFight, false))
            {
                if (BattleData.GetInstance().StageID >= 1101)
                {
                    //小于UI_On关要隐藏自动战斗图标
                    GetRoot().transform.Find(speedUpIconGoPath).gameObject.SetActive(false);
                }
                return;
            }

            //困难关卡要隐藏自动战斗图标
            if (LocalUserData.GetInstance().GetHomeFeatureState(EHomeFeature.eAutoFight) != EFeatureState.eNormal &&
                IGameMapFactory.GetInstance().GetCurMapDifficulty() == EStageDifficulty.eHard)
            {
                // Hides the button on hard maps only while the feature's state is not eNormal.
                GetRoot().transform.Find(speedUpIconGoPath).gameObject.SetActive(false);
            }

            if (BattleData.GetInstance().StageID == 2104 &&
                LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eAutoFight))
            {
                new Step_PauseTime { timePauseOrRun = true }.Enter();
                new Step_EnableColliders { _colliderID = ENewbieColliderID.eBattleUISpeedUp }.Enter();
                Step_ShowAssistantNHand step = new Step_ShowAssistantNHand();
                step.right = true;
                step.show_hand_bg = false;
                step.sessionId = 20017;
                step.mClickToDeactive = false;
                step.frameEventId = GUIFrameEventID.eBattleSpeedUp;
                step._frameID = GUIFrameID.eStageBattleFrame;
                step.hand_root = speedUpIconGoPathHand;
                step.Enter();
            }
        }

        /// <summary>
        /// First-move guide. On stage_id, while the feature is still a first click, it pauses time,
        /// switches the guide colliders with type 2, and opens TeachMoveFrame on the single page
        /// show_id, with begin, end and index all equal. It then reports the click of the feature
        /// to the server through UICommonUtil.
        /// </summary>
        void TeachMoving(int stage_id, EHomeFeature feature, int show_id)
        {
            //第一关的手动移动
            if (BattleData.GetInstance().StageID == stage_id
                && LocalUserData.GetInstance().IsFirstClickFeature(feature))
            {

                new Step_PauseTime { timePauseOrRun = true }.Enter();
                new Step_EnableColliders { type = 2 }.Enter();

                TeachMoveFrame tf = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTeachMoveFrame)
                    as TeachMoveFrame;
                tf.begin = show_id;
                tf.end = show_id;
                tf.index = show_id;
                tf.close_type = 2;
                tf.reset_time = true;
                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eTeachMoveFrame, null);

                if (LocalUserData.GetInstance().IsFirstClickFeature(feature))
                {
                    UICommonUtil.NoticeServerFirstClickNewFeature(feature);
                }
            }
        }

        /// <summary>
        /// Same sequence as TeachMoving, fixed to stage 1102, feature eClickTarget and page 7.
        /// </summary>
        void TeachClickTarget()
        {
            //第3.3关
            if (BattleData.GetInstance().StageID == 1102
                && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eClickTarget))
            {
                new Step_PauseTime { timePauseOrRun = true }.Enter();
                new Step_EnableColliders { type = 2 }.Enter();
                TeachMoveFrame tmf = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTeachMoveFrame) as TeachMoveFrame;
                tmf.begin = 7;
                tmf.end = 7;
                tmf.index = 7;
                tmf.close_type = 2;
                tmf.reset_time = true;
                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eTeachMoveFrame, null);

                if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eClickTarget))
                {
                    UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eClickTarget);
                }
            }
        }

        /// <summary>
        /// Attaches OnAllTeamCmd as the press callback of the defense and offense buttons. Either
        /// button is skipped if it is missing or has no BtnMonoHandler. Runs on each activation,
        /// after the root exists.
        /// </summary>
        void SetPressDelegate()
        {
            if (null == GetRoot())
            {
                return;
            }
            Transform temp = GetRoot().transform.FindChild(AllDefense);
            BtnMonoHandler btnHandler = null;
            if (null != temp)
            {
                btnHandler = temp.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
                if (null != btnHandler)
                {
                    btnHandler.AttachPress(OnAllTeamCmd);
                }
            }

            temp = GetRoot().transform.FindChild(AllOffense);
            if (null != temp)
            {
                btnHandler = temp.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
                if (null != btnHandler)
                {
                    btnHandler.AttachPress(OnAllTeamCmd);
                }
            }
        }
 
        /// <summary>
        /// Deactivates the skillTeamBtn object under the root. Returns quietly when no root is set.
        /// </summary>
        void ShowTeamSkillBtn(bool b)
        {
            if (null == GetRoot())
            {
                return;
            }
            GetRoot().transform.FindChild(skillTeamBtn).gameObject.SetActive(false);
        }

        /// <summary>
        /// Works out the A side's team skill. It collects every A-side role (legion filter -1),
        /// passes the collection to UtilForFrame.AddCards, asks Formula_cs for the show-hand
        /// category, and stores that category's passive entry's skill_active_id as
        /// PlayerTeamSkillID. Casting the category to int makes it the lookup id.
        /// </summary>
        void InitTeamSkillID()
        {
            List<int> showHand = new List<int>();
            Dictionary<int, RoleData> roleDatas = new Dictionary<int, RoleData>();
            roleDatas.Clear();
            roleDatas = BattleData.GetInstance().GetRoleDataList(EPlayerSide.ePlayerA, -1);
            UtilForFrame.AddCards(roleDatas);


            EShowHand eShowHand = Formula_cs.CalculateShowHand(roleDatas, showHand);
            BattleData.GetInstance().PlayerTeamSkillID = Formula_cs.GetPassiveSkillByID((int)eShowHand).skill_active_id;

        }

        /// <summary>
        /// Sets the team skill icon from PlayerTeamSkillID when the Skill child exists. It then
        /// shows the lock when the id is -1 and the waiting effect otherwise, so when both children
        /// exist exactly one of them is visible.
        /// </summary>
        void UpdateCardSkill()
        {
            if (null == GetRoot())
            {
                return;
            }
            if (GetRoot().transform.FindChild("BottomLeft/Layer1/btnSkill/Skill") != null)
            {
                int skillid = BattleData.GetInstance().PlayerTeamSkillID;
                GetRoot().transform.FindChild("BottomLeft/Layer1/btnSkill/Skill").gameObject.GetComponent<UITextureWrap>().textureFileName
                    = "UI/Textures/SkillIcon/" + Formula_cs.GetActiveSkillByID(skillid).skill_icon;
            }
            
            // 如果玩家没有队长技，显示锁的图标
            bool bShowLock = ((-1 == BattleData.GetInstance().PlayerTeamSkillID) ? true : false);

            // The lock and the waiting effect are each skipped when missing, so a prefab without
            // them still works.
            Transform LockTransoform = GetRoot().transform.FindChild(teamSkillLock);
            if (null != LockTransoform)
            {
                LockTransoform.gameObject.SetActive(bShowLock);
            }
            
            Transform WaitingImgTransform = GetRoot().transform.FindChild("BottomLeft/Layer1/btnSkill/Frame/UI_Effect_Waiting");
            if (null != WaitingImgTransform)
            {
                WaitingImgTransform.gameObject.SetActive(!bShowLock);
            }
        }

        /// <summary>
        /// One-shot handler that unregisters itself before anything else. Only when is_Defense is
        /// set does it show assistant message 110238, light the offense button effect and hand the
        /// shared dialogue-end callback to OnEnemyHerosAllDeadEndCB.
        /// </summary>
        void OnEnemyHerosAllDeadCB(EventDataBase data)
        {
            IEventFactory.GetInstance().UnregisterEvent(Event_EnemyHerosAllDead.EVENT_ID,
                        OnEnemyHerosAllDeadCB);
            if (is_Defense)
            {
                int msgId = 110238;
                UICommonUtil.ShowAssistant(msgId, true, false);
                SetOffenseBtnEffectActive(true);
                DialogueSystemEventMgr.onAssistantDialogueEndCB = OnEnemyHerosAllDeadEndCB;
            }

        }

        /// <summary>
        /// Clears the shared dialogue-end callback so later dialogues no longer call into this
        /// frame, and leaves the offense effect on.
        /// </summary>
        void OnEnemyHerosAllDeadEndCB()
        {
            DialogueSystemEventMgr.onAssistantDialogueEndCB = null;
            SetOffenseBtnEffectActive(true);
        }

        /// <summary>
        /// One-shot tower-defence handler that unregisters itself first. On the first
        /// eAttackNDefend use it shows that feature's tutorial message, pauses time and lights the
        /// defense button effect. OnANDAssistantDialogueEndCB resumes time when the dialogue
        /// closes.
        /// </summary>
        void OnDefendTowerCB(EventDataBase data)
        {
            IEventFactory.GetInstance().UnregisterEvent(Event_DefendTower.EVENT_ID, OnDefendTowerCB);
            
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eAttackNDefend))
            {
                int msgId = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eAttackNDefend);
                UICommonUtil.ShowAssistant(msgId, true, false);
                //暂停
                new Step_PauseTime { timePauseOrRun = true }.Enter();
                SetDefenseBtnEffectActive(true);
                DialogueSystemEventMgr.onAssistantDialogueEndCB = OnANDAssistantDialogueEndCB;
            }
        }


        /// <summary>
        /// Clears the callback, then resumes time and reports the click only while eAttackNDefend
        /// is still a first click. That is the same condition under which OnDefendTowerCB paused
        /// time.
        /// </summary>
        void OnANDAssistantDialogueEndCB()
        {
            DialogueSystemEventMgr.onAssistantDialogueEndCB = null;

            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eAttackNDefend))
            {
                new Step_PauseTime { timePauseOrRun = false }.Enter();
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eAttackNDefend);
            }
        }

        /// <summary>
        /// Opens TeachMoveFrame on pages 3 to 5, starting at 3, and reports eShow1102 as clicked if
        /// it is still a first click.
        /// </summary>
        void OnOk()
        {
            //显示Tutorial3_2
            TeachMoveFrame tmf = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTeachMoveFrame) as TeachMoveFrame;
            tmf.begin = 3;
            tmf.end = 5;
            tmf.index = 3;
            tmf.close_type = 2;
            tmf.reset_time = true;
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eTeachMoveFrame, null);

            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eShow1102))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eShow1102);
            }
        }

        /// <summary>
        /// Opens page 6 on its own and reports eAutoFight as clicked if it is still a first click.
        /// </summary>
        void OnOkTowerArcher()
        {
            //显示Tutorial5
            TeachMoveFrame tmf = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTeachMoveFrame) as TeachMoveFrame;
            tmf.begin = 6;
            tmf.end = 6;
            tmf.index = 6;
            tmf.close_type = 2;
            tmf.reset_time = true;
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eTeachMoveFrame, null);

            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eAutoFight))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eAutoFight);
            }
        }

        /// <summary>
        /// Opens page 7 on its own and reports eClickTarget as clicked if it is still a first
        /// click.
        /// </summary>
        void OnOkTowerMagic()
        {
            //显示Tutorial6
            TeachMoveFrame tmf = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTeachMoveFrame) as TeachMoveFrame;
            tmf.begin = 7;
            tmf.end = 7;
            tmf.index = 7;
            tmf.close_type = 2;
            tmf.reset_time = true;
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eTeachMoveFrame, null);

            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eClickTarget))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eClickTarget);
            }
        }

        /// <summary>
        /// Resumes time and reports eShow1101 as clicked if it is still a first click.
        /// </summary>
        void OnClear()
        {
            new Step_PauseTime { timePauseOrRun = false }.Enter();

            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eShow1101))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eShow1101);
            }
        }

        /// <summary>
        /// Undoes a guide pause: resumes time, switches colliders back with type 1 and drops the
        /// shared dialogue-end callback.
        /// </summary>
        void OnAssistantDialogueEndCB()
        {
            new Step_PauseTime { timePauseOrRun = false }.Enter();
            new Step_EnableColliders { type = 1 }.Enter();
            DialogueSystemEventMgr.onAssistantDialogueEndCB = null;
        }


        /// <summary>
        /// Loads the HUD prefab asynchronously. The tutorial prefab is used whenever the current
        /// stage battle is not the StageBattle singleton. The handler is passed by name as a
        /// string, so it must keep the name OnLoadFinished.
        /// </summary>
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            if (StageBattleFactory.GetCurStageBattle() == StageBattle.GetInstance())
            {
                IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/BattleMainUINew.prefab", this, "OnLoadFinished"
                    , true);
            }
            else
            {
                IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/BattleMainUI_Tutorial.prefab", this, "OnLoadFinished"
                    , true);
            }
        }

        public override bool OnIsReadyActive()
        {
            return base.OnIsReadyActive();
        }

        /// <summary>
        /// Tears down what OnActive set up: returns spawned skill effects to the pool, removes
        /// every per-activation subscription and removes the skip countdown timer. The callbacks
        /// from OnInitOnce stay attached until OnDestroy.
        /// </summary>
        public override void OnDeactive()
        {
            base.OnDeactive();

            ClearSpawnedEffect();

            //反注册事件
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleHero1] -= OnHeroBtnClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleView] -= OnViewClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleSpeedUp] -= OnScaleUnityTimeClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleCam] -= OnResetCamClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleSkill1] -= OnUseSkillClick1;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleSkill2] -= OnUseSkillClick2;            
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleSpy] -= OnSpyClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleEm] -= OnBattleEmClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eAutoLoadASide] -= OnAutoLoadASide;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClearASide] -= OnClearASide;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattle2SelectedMap] -= OnBattle2SelectedMap;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleTactic1] -= OnBattleTactic1;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleTactic2] -= OnBattleTactic2;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleTactic3] -= OnBattleTactic3;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattlePause] -= BattlePause;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleTeamSkill] -= OnBattleTeamSkill;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSkipBattle_Rob] -= SkipBattle_Rob;
            BattleData.GetInstance().onTowerBloodChange -= ChangeGroupBlood;
            BattleData.GetInstance().onHeroBloodChange -= ChangeHeroBlood;            
            BattleData.GetInstance().onSoldierBloodChange -= ChangeTeamBlood;
            BattleData.GetInstance().onTeamDieCb -= OnTeamDie;
            BattleData.GetInstance().onLegionCreateCb -= OnTeamCreate;
            BattleData.GetInstance().onFreshEnergy -= OnFreshEnergyCb;
            BattleData.GetInstance().onStopEnergy -= OnStopEnergyCb;


            BattleData.GetInstance().onLegionDie -= OnLegionDie;
            BattleData.GetInstance().onFightStateChangeCb -= OnLegionFightStateChange;

            //Cancle Event
            StageBattleFactory.GetCurStageBattle().onPlayerPress -= OnPlayerPress;
            StageBattleFactory.GetCurStageBattle().onPlayerPressOver -= OnPlayerPressOver;

            //time out event
            StageBattleFactory.GetCurStageBattle().onTimeOut -= OnTimeOutCb;


            // Removing the timer leaves EnableJumpCountDown at its current value, so the next
            // StartSkipBattleCD resumes the countdown from there.
            TimerFactory.GetInstance().Remove(EnableJumpTimerId);

            IEventFactory.GetInstance().UnregisterEvent(Event_BattleMainLegionInfo.EVENT_ID,
                        OnBattleMainInfoChange);
            IEventFactory.GetInstance().UnregisterEvent(Event_UseTeamSkill_ASide.EVENT_ID, OnUseTeamSkill);

            IEventFactory.GetInstance().UnregisterEvent(Event_LoadNextWaveEnemy.EVENT_ID, OnWaveChange);
            IEventFactory.GetInstance().UnregisterEvent(Event_NewEnemyAppear.EVENT_ID, OnLoadNextWaveFinish);
        }

        /// <summary>
        /// release only when chage scene,this won't be DeInit
        /// </summary>
        public override void OnRelease()
        {
            // Only the follow timer is stopped here. The press-over timer and camControl are left
            // for OnDestroy.
            base.OnRelease();
            StartTempFollowTimer(false);
        }

        /// <summary>
        /// Final cleanup: detaches the four callbacks added in OnInitOnce, destroys the camera
        /// controller if one was created, stops both camera timers and zeroes the drop box count.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            BattleData.GetInstance().onTimerChangeCb -= ChangeTimerUI;
            StageBattleFactory.GetCurStageBattle().onChangeStateCb -= OnBattleStateChanged;
            StageBattleFactory.GetCurStageBattle().onStopAllCb -= OnStopAll;
            StageBattleFactory.GetCurStageBattle().onLoadNextWave -= OnLoadNextWave;

            if (camControl != null)
            {
                camControl.Destroy();
            }

            StartTempFollowTimer(false);
            StartPlayerPressOverTime(false);

            dropBoxCount = 0;
        }

        /// <summary>
        /// Async load callback. It instantiates the prefab at the origin, takes a reference on the
        /// asset, makes the instance this frame's root and hides the three goal banners. It then
        /// calls OnBattleStart, which proceeds only if the eStateBattle notification has already
        /// arrived.
        /// </summary>
        private void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject temp = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;

            asset.AddRef();

            SetRoot(temp);      

            HiddenDefenseOffense(temp);
            
            if (null != GetRoot())
            {
                OnBattleStart();
            }
        }

        /// <summary>
        /// Hides the defence and offence banners. The drop box, pause and skip buttons are each
        /// shown only when IsStageBattleFeatureOpen allows that feature for the current stage type.
        /// </summary>
        void HiddenAndShow()
        {
            if (null == this.GetRoot())
            {
                Logger.Assert(false, "GetRoot Null! StageBattleFrame!");
                return;
            }
            GetRoot().transform.FindChild(FX_defense).gameObject.SetActive(false);
            GetRoot().transform.FindChild(FX_offense).gameObject.SetActive(false);

            //隐藏开宝箱
            ELevelType LevelType = BattleData.GetInstance().stageType;
            DisplayGo_UnderRoot(PveBattleDropBox, BattleData.IsStageBattleFeatureOpen(EStageBattleFeature.eDropBox, LevelType));
            //暂停战斗
            DisplayGo_UnderRoot(BattlePauseBtn, BattleData.IsStageBattleFeatureOpen(EStageBattleFeature.eBattlePause, LevelType));
            //跳过战斗
            DisplayGo_UnderRoot(BattleJumpBtn, BattleData.IsStageBattleFeatureOpen(EStageBattleFeature.eSkipBattle, LevelType));
        }

        /// <summary>
        ///  实际get go under root
        ///  display or not      
        /// </summary>
        /// <param name="goPath"></param>
        /// <param name="display"></param>
        void DisplayGo_UnderRoot(string goPath, bool display)
        {
            if (null == GetRoot())
            {
                Logger.LogWarning("DisplayGo_UnderRoot GetRoot is Null!  goPath:" + goPath);
                return;
            }
            // A missing path is ignored silently, unlike a missing root, which logs a warning.
            Transform trans = GetRoot().transform.FindChild(goPath);
            if (null != trans)
            {
                trans.gameObject.SetActive(display);
            }
        }

        /// <summary>
        /// Does nothing unless skipping is open for this stage type. The skip button is made
        /// visible. If seconds remain, the button is disabled and a timer with interval 1000 drives
        /// OnEnableJumpTimerCb; otherwise the button is enabled at once. Example: the first
        /// activation starts at 10 and shows 10.
        /// </summary>
        void StartSkipBattleCD()
        {
            if (null == GetRoot())
            {
                Logger.LogWarning("StageBattleFrame SHowBattleJump is Null!");
                return;
            }

            if (!BattleData.IsStageBattleFeatureOpen(EStageBattleFeature.eSkipBattle, BattleData.GetInstance().stageType))
            {
                return;
            }

            Transform jumpBtnTrans = GetRoot().transform.FindChild(BattleJumpBtn);
            if (null == jumpBtnTrans)
            {
                Logger.LogWarning("EnableJumpBtn!");
                return;
            }

            jumpBtnTrans.gameObject.SetActive(true);            

            if (0f < EnableJumpCountDown)
            {
                EnableJumpBtn(false);
                TimerFactory.GetInstance().CreateAndStart(1000 , OnEnableJumpTimerCb , out EnableJumpTimerId, true, false, true);
            }
            else
            {
                EnableJumpBtn(true);
            }
        }

        /// <summary>
        /// Timer tick. It decrements first, then at zero or below enables the button and removes
        /// the timer; otherwise it writes the seconds left into passtime/second. Example: a value
        /// of 1 becomes 0 and enables the button, while 5 becomes 4 and is shown.
        /// </summary>
        void OnEnableJumpTimerCb()
        {
            EnableJumpCountDown--;
            if (null == GetRoot())
            {
                Logger.LogWarning("GetRoot is Null!");
                return;
            }

            Transform jumpBtnTrans = GetRoot().transform.FindChild(BattleJumpBtn);
            
            if (0f >= EnableJumpCountDown)
            {
                EnableJumpBtn(true);
                TimerFactory.GetInstance().Remove(EnableJumpTimerId);
            }
            else
            {
                UICommonUtil.SetCompValue("passtime/second", EnableJumpCountDown.ToString(), jumpBtnTrans.gameObject);
            }
        }

        /// <summary>
        /// Shows the passtime countdown only while the button is disabled, sets the button's
        /// BoxCollider to match, and writes either the seconds left or an empty string into the
        /// label. If the button or its passtime child is missing, it returns before touching the
        /// collider.
        /// </summary>
        void EnableJumpBtn(bool enable)
        {
            Transform jumpBtnTrans = GetRoot().transform.FindChild(BattleJumpBtn);
            if (null == jumpBtnTrans)
            {
                Logger.LogWarning("EnableJumpBtn!");
                return;
            }

            Transform temp = jumpBtnTrans.FindChild("passtime");
            if (null == temp)
            {
                Logger.LogWarning(" OnEnableJumpTimerCb passtime not found! ");
                return;
            }           

            temp.gameObject.SetActive(!enable);


            // collider enable/disable
            BoxCollider c = jumpBtnTrans.GetComponent(typeof(BoxCollider)) as BoxCollider;
            if (null != c)
            {
                Logger.LogWarning("enable" + enable);
                c.enabled = enable;
            }

            if (!enable)
            {
                UICommonUtil.SetCompValue("passtime/second", EnableJumpCountDown.ToString(), jumpBtnTrans.gameObject);
            }
            else
            {
                UICommonUtil.SetCompValue("passtime/second", string.Empty, jumpBtnTrans.gameObject);
            }

            
        }

        /// <summary>
        /// Acts on the instance passed in rather than GetRoot, and also hides the kill-boss banner,
        /// which HiddenAndShow leaves alone. Every banner path must exist, because the lookups are
        /// chained without checks.
        /// </summary>
        void HiddenDefenseOffense(GameObject root)
        {
            if (null == root)
            {
                return;
            }
            root.transform.FindChild(FX_defense).gameObject.SetActive(false);
            root.transform.FindChild(FX_offense).gameObject.SetActive(false); 
            root.transform.FindChild(FX_killBoss).gameObject.SetActive(false);
        }

        void StartPlayGoalAnimTimer()
        {
        }

        /// <summary>
        /// Shows the banner that matches goalType and plays its clip. eDefense and eDott share the
        /// defence banner, and any other goal shows no banner.
        /// </summary>
        void PlayGoalAnim()
        {
            if (null == GetRoot())
            {
                return;
            }

            switch (BattleData.GetInstance().goalType)
            {
                case EGoal.eAttack:
                    GetRoot().transform.FindChild(FX_offense).gameObject.SetActive(true);
                    PlayAnimation("wenzi_chuxian002", FX_offense);
                    break;
                case EGoal.eDefense:
                case EGoal.eDott:
                    GetRoot().transform.FindChild(FX_defense).gameObject.SetActive(true);
                    PlayAnimation("wenzi_chuxian001", FX_defense);
                    break;
                case EGoal.eKillBoss:
                    GetRoot().transform.FindChild(FX_killBoss).gameObject.SetActive(true);
                    PlayAnimation("wenzi_chuxian003", FX_killBoss);
                    break;

            }
        }

        void HiddenGoalAnim()
        {

        }

        /// <summary>
        /// Fills the key-to-path table only while it is empty. Repeated activations would otherwise
        /// call Dictionary.Add with keys it already holds, which throws.
        /// </summary>
        void InitArmyBtnUIGo()
        {
            if (0 >= btnGoStrList.Count)
            {
                btnGoStrList.Add(1, button1);
                btnGoStrList.Add(2, button2);
                btnGoStrList.Add(3, button3);
                btnGoStrList.Add(4, button4);
                btnGoStrList.Add(5, button5);
            }
        }

        /// <summary>
        /// Builds the main legion panel. It hides the unused panel and caches the blood and energy
        /// sliders. With no show-time centre object, the whole panel is hidden. Otherwise the head
        /// icon comes from the legion's role info, defaulting to tower_icon_boss. A bomb-brain
        /// tower swaps the energy bar for the no-energy root, a tower in an eDott stage hides the
        /// energy bar, and the blood bar is set from current health over maximum.
        /// </summary>
        void InitBattleMainInfo()
        {            
            if (null == GetRoot())
            {
                return;
            }
            // Close

            Transform temp = GetRoot().transform.FindChild(unShowPlayerInfo);
            if (temp != null)
            {
                temp.gameObject.SetActive(false);
            }

            temp = GetRoot().transform.FindChild(MainBloodRootPath);
            if (null != temp)
            {
                mainBlood = temp.GetComponent(typeof(UISlider)) as UISlider;
            }
            temp = GetRoot().transform.FindChild(MainEnergyRootPath);
            if (null != temp)
            {
                mainEnergy = temp.GetComponent(typeof(UISlider)) as UISlider;
            }

            if (null == BattleData.GetInstance().GetShowTimeCenterGo())
            {
                Transform playerInfo = GetRoot().transform.FindChild(PlayerInfoPath);
                if (null != playerInfo)
                {
                    playerInfo.gameObject.SetActive(false);
                }
                return;
            }

            //非常重要,创建的时候不一定知道是英雄不是英雄  所以放到ShowCenter之后
            ILegion leg = BattleData.GetInstance().GetShowTimeLegion();
            //根据主塔头像
            string headIconStr = "tower_icon_boss";

            if (null != leg)
            {
                role_info_data rInfo = Formula_cs.GetRoleInfo(leg.GetHeroRoleId());
                if (null != rInfo)
                {
                    headIconStr = rInfo.icon_name;
                    //魔法塔
                    if (rInfo.brain_type == (int)EBrainType.eBomb && (int)ERoleType.eTower == rInfo.role_type)
                    {
                        // temp still holds the energy root found above, so this hides the energy
                        // bar before the no-energy root is shown.
                        if (null != temp)
                        {
                            temp.gameObject.SetActive(false);
                        }
                        Transform noEnergy = GetRoot().transform.FindChild(NoMainEnergyRootPath);
                        if (null != noEnergy)
                        {
                            noEnergy.gameObject.SetActive(true);
                        }
                    }

                    if (BattleData.GetInstance().stageType == ELevelType.eDott)
                    {
                        if (rInfo.role_type == (int)ERoleType.eTower)
                        {
                            if (null!=temp)
                            {
                                temp.gameObject.SetActive(false);
                            } 
                        }
                    }
                }

                // The scale is floored at 0.01, so a legion at 0 health still shows a sliver of
                // bar instead of a zero scale.
                float bloodP = leg.GetHeroRealProperty().mHealth / leg.GetHeroRealProperty().maxHp;

                if (null == mainBlood.foregroundWidget)
                {
                    return;
                }
                Vector3 temps = mainBlood.foregroundWidget.transform.localScale;
                temps.x = Mathf.Max(0.01f , bloodP);
                mainBlood.foregroundWidget.transform.localScale = temps;
            }

            Dictionary<int, RoleData> temDic = BattleData.GetInstance().GetEnemyRoleDataDic(-1);

            // When the main legion is not among the enemy role data, the panel is filled by hand
            // with the head icon plus "_L", and the dead sign is hidden. This is skipped when
            // MainBloodSide is ePlayerCount.
            if (null == temDic || !temDic.ContainsKey(BattleData.GetInstance().MainBloodLegionId))
            {

                if (EPlayerSide.ePlayerCount != BattleData.GetInstance().MainBloodSide)
                {
                    temp = GetRoot().transform.FindChild(PlayerInfoPath + "/Icon/Army");
                    if (null != temp)
                    {
                        UISprite temUISprite = temp.GetComponent(typeof(UISprite)) as UISprite;
                        if (null != temUISprite)
                        {
                            temUISprite.spriteName = headIconStr+"_L";
                        }
                    }
                    temp = GetRoot().transform.FindChild(PlayerInfoPath+ "/Icon/frame/DeadSign");
                    if (null != temp)
                    {
                        temp.gameObject.SetActive(false);
                    }
                }


                return;
            }
            // Normal path: InitBtn fills the panel from the enemy role data for MainBloodLegionId.
            RoleData role = temDic[BattleData.GetInstance().MainBloodLegionId];
            UtilForFrame.InitBtn(GetRoot().transform.FindChild(PlayerInfoPath), role,
                 BattleData.GetInstance().MainBloodLegionId, true);
           
        }

        /// <summary>
        /// Marks buttons of legions that are already down, which matters when the frame is
        /// reactivated. Key 6, the reinforcement legion, uses the Hero child of the reinforcement
        /// button when the legion is dead. Keys that have a button path walk every team and skip
        /// those whose legion and team are both alive; hero teams get the dead look on their
        /// button's Hero child. Other keys are skipped.
        /// </summary>
        void UpdateDeadBattleBtnUI(GameObject rootGo)
        {
            string headIcon = string.Empty;
            foreach (KeyValuePair<int, BattleLegionData> lp in BattleData.GetInstance().mLegionDataDic)
            {
                if (6 == lp.Key)
                {
                    if (lp.Value.IsAlive)
                    {
                        continue;
                    }
                    string heroStr = "Hero";
                    Transform heroTrans = rootGo.transform.FindChild(reinforceBtn + "/" + heroStr);

                    if (null == heroTrans)
                    {
                        continue;
                    }

                    UtilForFrame.InitDeadTeamBtn(heroTrans.gameObject, ref headIcon, lp.Value.roleData);
                }
                else
                {

                    if (!btnGoStrList.ContainsKey(lp.Key))
                    {
                        continue;
                    }
                    foreach (KeyValuePair<int, NecessaryData> nd in lp.Value.mTeamsDic)
                    {
                        // 如果英雄和小兵都是活着的 就不需要更新UI了
                        if (lp.Value.IsAlive && nd.Value.IsAlive)
                        {
                            continue;
                        }
                        // The icon is looked up for every team that reaches this point. Only hero
                        // teams pass it on to InitDeadTeamBtn.
                        headIcon = UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(nd.Key).icon_name, UtilForFrame.EHeadIconSize.eLarge);
                        if (nd.Value.teamType == ETeamType.eHero)  
                        {
                            string heroStr = "Hero";
                            Transform heroTrans = rootGo.transform.FindChild(btnGoStrList[lp.Key] + "/" + heroStr);

                            if (null == heroTrans)
                            {
                                // 小兵没有这个GO
                                continue;
                            }

                            UtilForFrame.InitDeadTeamBtn(heroTrans.gameObject, ref headIcon, lp.Value.roleData);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the main blood bar from an Event_BattleMainLegionInfo. Events without
        /// bloodChange carry energy and are passed to OnMainEnergyChange. The scale is the health
        /// after the change over the maximum. Example: left 120, change 20 and max 100 give 1, a
        /// full bar; a max of 0 gives 0, which is raised to 0.01.
        /// </summary>
        void OnBattleMainInfoChange(EventDataBase eData)
        {
            if (null == eData)
            {
                return;
            }
            Event_BattleMainLegionInfo data = eData as Event_BattleMainLegionInfo;
            if (null == data)
            {
                return;
            }

            ///血量改变
            if (null == data.bloodChange)
            {
                OnMainEnergyChange(eData);
                return;
            }

            if (null == mainBlood.foregroundWidget)
            {
                return;
            }
            Vector3 temps = mainBlood.foregroundWidget.transform.localScale;
            temps.x = Mathf.Max(0.01f, data.bloodChange.max == 0 ? 0 : (data.bloodChange.left - data.bloodChange.change) /
                (data.bloodChange.max));
            mainBlood.foregroundWidget.transform.localScale = temps;
        }

        /// <summary>
        /// Energy bar of the main legion. With no Animation component, or with use_anim off, the
        /// foreground is scaled to left over max: left 50 and max 200 give 0.25, and max 0 gives 0,
        /// shown as 0.01. Otherwise the clip is driven instead: stop halts it, a full bar jumps to
        /// the clip end and stops, a playing clip moves to the post-change fraction, and an idle
        /// clip restarts from 0 at speed change.
        /// </summary>
        void OnMainEnergyChange(EventDataBase eData)
        {
            if (null == eData)
            {
                return;
            }
            Event_BattleMainLegionInfo data = eData as Event_BattleMainLegionInfo;
            if (null == data)
            {
                return;
            }

            if (null == mainEnergy.foregroundWidget)
            {
                return;
            }

            Animation mainEnergyAnim = mainEnergy.GetComponent(typeof(Animation)) as Animation;
            if (null == mainEnergyAnim || !data.energyChange.use_anim)
            {
                Vector3 temps = mainEnergy.foregroundWidget.transform.localScale;
                temps.x = Mathf.Max(0.01f, (data.energyChange.max == 0 ? 0 : (data.energyChange.left / (Mathf.Max(1f, data.energyChange.max)))));
                mainEnergy.foregroundWidget.transform.localScale = temps;      
            }
            else
            {
                // Uses the state of the component's default clip. If that state is missing, the
                // update ends with a warning.
                AnimationState energyAnimState = mainEnergyAnim[mainEnergyAnim.clip.name];
                if (null == energyAnimState)
                {
                    Logger.LogWarning("Energy Anim is null!");
                    return;
                }

                if (data.energyChange.stop)
                {
                    mainEnergyAnim.Stop();
                    return;
                }

                // Fraction after the change, with the divisor at least 1. Example: left 80, change
                // 20 and max 120 give 60 / 120 = 0.5.
                float tempValue = (data.energyChange.left - data.energyChange.change) / (Mathf.Max(1f, data.energyChange.max));
                if (data.energyChange.left >= data.energyChange.max)
                {

                    energyAnimState.normalizedTime = 1.0f;
                    mainEnergyAnim.Stop();
                }
                else if (mainEnergyAnim.isPlaying)
                {
                    energyAnimState.normalizedTime = tempValue;
                }
                else
                {
                    energyAnimState.normalizedSpeed = data.energyChange.change;
                    energyAnimState.normalizedTime = 0.0f;
                    mainEnergyAnim.Play();
                }
            }
        }

        /// <summary>
        /// Both per-unit health callbacks forward unchanged to the shared TeamBlood scaler.
        /// </summary>
        void ChangeHeroBlood(EPlayerSide side, int legionId , int roleType, float curHp, float totalHp)
        {
            TeamBlood.GetInstance().ScaleBlood(side , legionId, roleType, curHp, totalHp);
        }
        public void ChangeTeamBlood(EPlayerSide side, int legionId, int roleType, float curHp, float totalHp)
        {
            TeamBlood.GetInstance().ScaleBlood(side , legionId, roleType, curHp, totalHp);
        }

        /// <summary>
        /// Only A-side deaths are handled. It first lets UpdateViewType re-aim the follow camera.
        /// Then, for every team of the dead legion that has a button, it applies the dead look and
        /// removes any skill-ready effect recorded under the name of that button's parent. A legion
        /// id missing from mLegionDataDic, or one without team data, returns early.
        /// </summary>
        void OnLegionDie(int legionId, EPlayerSide side)
        {
            if (EPlayerSide.ePlayerA == side)
            {
                UpdateViewType();
                if (EPlayerSide.ePlayerA != side)
                {
                    return;
                }
                if (!BattleData.GetInstance().mLegionDataDic.ContainsKey(legionId))
                {
                    return;
                }
                if (null == BattleData.GetInstance().mLegionDataDic[legionId] ||
                    null == BattleData.GetInstance().mLegionDataDic[legionId].mTeamsDic)
                {
                    return;
                }
                RoleData roleData = BattleData.GetInstance().mLegionDataDic[legionId].roleData;

                foreach (KeyValuePair<int, NecessaryData> lp in BattleData.GetInstance().mLegionDataDic[legionId].mTeamsDic)
                {
                    if (null == lp.Value)
                    {
                        continue;
                    }

                    GameObject go = lp.Value.BtnGO;
                    if (null == go)
                    {
                        continue;
                    }
                    string headIcon = null;
                    UtilForFrame.InitDeadTeamBtn(go, ref headIcon, roleData);
                    //关闭英雄能释放技能的特效
                    if (null == go.transform.parent)
                    {
                        continue;
                    }
                    ShowSkillEnableEffect(go.transform.parent.gameObject, false);
                }
            }
        }

        /// <summary>
        /// A fight state change only refreshes the idle markers on the legion buttons.
        /// </summary>
        void OnLegionFightStateChange()
        {
            FreshHeroState();
        }

        /// <summary>
        /// Forwards tower health to the GroupBlood singleton when one exists.
        /// </summary>
        public void ChangeGroupBlood(EPlayerSide side, float d, float totalHp)
        {
            GroupBlood gb = GroupBlood.GetInstance();
            if (null != gb)
            {
                gb.ScaleBlood(d, totalHp,side);
            }
        }

        public void ShowSkillBtn(string btnName, int twType)
        {
        }

        /// <summary>
        /// Updates the battle clock through the root of the frame registered as eStageBattleFrame.
        /// A seconds value equal to StageBattle.HiddenTimeCode hides the label. Later calls then
        /// skip it, because an inactive object fails the activeInHierarchy check.
        /// </summary>
        public void ChangeTimerUI(int minute, int second)
        {
            if (null == GetRoot())
            {
                return;
            }
  
            GameObject temp = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageBattleFrame).GetRoot().transform.FindChild(battleTime).gameObject;         
            if (null != temp && temp.activeInHierarchy)
            {
                if (StageBattle.HiddenTimeCode == second)
                {
                    temp.SetActive(false);
                }
                else
                {
                    UITime uilabel = temp.GetComponent<UITime>();
                    uilabel.SetTime(minute, second);
                }
            }
        }

        /// <summary>
        /// Wave event handler. It passes 0 as the total, so only the current wave label is
        /// rewritten.
        /// </summary>
        void OnWaveChange(EventDataBase data)
        {
            Event_LoadNextWaveEnemy temp = (Event_LoadNextWaveEnemy)data;
            ChangeWaveUI(temp.curWave, 0);
        }

        /// <summary>
        /// A value equal to HiddenTimeCode hides its label. Any other value shows the label, and
        /// the text is set only when the value is not 0. Example: (3, 0) shows both labels but
        /// writes only the current one, as 3.
        /// </summary>
        public void ChangeWaveUI(int curWave, int totalWave)
        {
            if (null == GetRoot())
            {
                return;
            }
            if (StageBattle.HiddenTimeCode == curWave)
            {
                UICommonUtil.ShowGameObject(GetRoot(), battleWave + "/current", false);
            }
            else
            {
                UICommonUtil.ShowGameObject(GetRoot(), battleWave + "/current", true);
                if (0 != curWave)
                UICommonUtil.SetCompValue(battleWave + "/current", curWave, GetRoot());
            }

            if (StageBattle.HiddenTimeCode == totalWave)
            {
                UICommonUtil.ShowGameObject(GetRoot(), battleWave + "/total", false);
            }
            else
            {
                UICommonUtil.ShowGameObject(GetRoot(), battleWave + "/total", true);
                if (0 != totalWave)
                UICommonUtil.SetCompValue(battleWave + "/total", totalWave, GetRoot());
            }
        }

        /// <summary>
        /// Applies the dead look to the button of one A-side team. The team's roleId must be a key
        /// of that legion's mTeamsDic, since it is indexed directly.
        /// </summary>
        public void OnTeamDie(int legionid, int roleId,EPlayerSide side)
        {
            Logger.LogWarning("OnTeamDie  >" + side.ToString() + " <<<   legionId+>>>  " + legionid+"roleId : "+roleId);
            if (EPlayerSide.ePlayerA == side &&
                BattleData.GetInstance().mLegionDataDic.ContainsKey(legionid))
            {
                GameObject go = BattleData.GetInstance().mLegionDataDic[legionid].mTeamsDic[roleId].BtnGO;
                RoleData roleData = BattleData.GetInstance().mLegionDataDic[legionid].roleData;
                if (null != go)
                {
                    string headIcon = null;
                    UtilForFrame.InitDeadTeamBtn(go, ref headIcon, roleData);
                }
            }
        }

        public void OnTeamCreate(int teamId)
        {
            
        }

        public void OnReliefTroop(RoleData rd, int legionId ,GameObject dieLegionUI , int dieLegionId)
        {
        }

        /// <summary>
        /// Sets up the reinforcement button from BattleData.friendArmyRoleData, or hides it when
        /// there is none. The reinforcement is legion 6: InitReliefTroop fills the button, and flag
        /// index 5 is set.
        /// </summary>
        public void UpdateReinForceBtn()
        {
            if (null == GetRoot())
            {
                Logger.LogWarning(" UpdateReinForceBtn GetRoot is Null! ");
                return;
            }

            Transform trans = GetRoot().transform.FindChild(reinforceBtn);
            if (null == trans)
            {
                Logger.LogWarning(" Reinforce btn is null! ");
                return;
            }

            RoleData rd = BattleData.GetInstance().friendArmyRoleData;

            if (null == rd)
            {
                trans.gameObject.SetActive(false);
                return;
            }

            // Storing the button as legion 6's BtnGO lets the energy, death and skill-ready
            // handlers, which all read BtnGO, reach the reinforcement button.
            int legionId = 6;
            UtilForFrame.InitReliefTroop(rd, legionId, reinforceBtn, GetRoot());
            reinForceIconShow[legionId - 1] = true;
            
            if (!BattleData.GetInstance().mLegionDataDic.ContainsKey(legionId))
            {
                Logger.LogWarning(" BattleData mLegionDataDic Not found Legionid:" + legionId);
                return;
            }
            // 记录按钮UI用来闪烁
            BattleData.GetInstance().mLegionDataDic[legionId].BtnGO =
                trans.gameObject;
        }

        public void FreshAttackNDefenceBtn()
        {
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eAttackNDefend))
            {
            }
        }
        /// <summary>
        /// Redraws the auto-fight control from the play model. The collective command buttons show
        /// only in eManual. The icon state is eDuble for eAuto1 and eNothingDo otherwise. The tab
        /// and its glow are selected for any non-manual model. The lock shows when the model cannot
        /// change, and soldier button sounds play only in eManual.
        /// </summary>
        public void FreshSpeedUp(GameObject go)
        {
            int iconIndex = GetSpeedUpIconIndex();
            Logger.Assert(null != go, base.GetType().ToString() + " root go is null!!!");

            ActiveBattleStateBtn(EPlayerPlayModel.eManual == BattleData.GetInstance().GetPlayModel());

            Transform trans = go.transform.FindChild(speedUpIconGoPath);
            if (null == trans)
            {
                Logger.LogWarning(" FreshSpeedUp icon GoPath is Null! ");
                return;
            }

            EquipUnderHandler equipUnderHandler = trans.GetComponentInChildren(typeof(EquipUnderHandler)) as EquipUnderHandler;

            if (null != equipUnderHandler)
            {
                // SetState(0)是1倍速,1这是2倍速
                equipUnderHandler.SetState(iconIndex);   // tab切换字符为0的
                TabSelectedMono tabMono = trans.GetComponent(typeof(TabSelectedMono)) as TabSelectedMono;
                // 如果手动战斗的话,把1倍速图标的显示切换成1倍速
                if (null != tabMono)
                {
                    tabMono.Selected(!(EPlayerPlayModel.eManual == BattleData.GetInstance().GetPlayModel()), true);
                }
                equipUnderHandler.gameObject.transform.Find("UI_home_effect001").gameObject.SetActive(!(EPlayerPlayModel.eManual == BattleData.GetInstance().GetPlayModel()));
            }
            
            LockSpeedUp(!(BattleData.GetInstance().EnableChangePlayModel(false)));
            ControlSkillBtnSound((EPlayerPlayModel.eManual == BattleData.GetInstance().GetPlayModel()));

        }

        /// <summary>
        /// Returns the integer value of eDuble only for eAuto1; every other play model gives
        /// eNothingDo.
        /// </summary>
        public int GetSpeedUpIconIndex()
        {
            int speedUpIconIndex = (int)ESpeedupStample.eNothingDo;
            if (BattleData.GetInstance().GetPlayModel() == EPlayerPlayModel.eAuto1)
            {
                speedUpIconIndex = (int)ESpeedupStample.eDuble;
            }
            return speedUpIconIndex;
        }

        /// <summary>
        /// true shows the lock overlay, which is why FreshSpeedUp passes the negation of
        /// EnableChangePlayModel.
        /// </summary>
        public void LockSpeedUp(bool enable)
        {
            if (null == GetRoot())
            {
                return;
            }
            GetRoot().transform.FindChild(SpeedUpLockPath).gameObject.SetActive(enable);
        }

        /// <summary>
        /// Selects the tab for the current fight state: eDefense selects the defense button, and
        /// every other state selects the offense one.
        /// </summary>
        public void InitFightState()
        {
            if (null == GetRoot())
            {
                Logger.Assert(false , " GetRoot() is Null! InitFightState()");
                return;
            }
            EFightState fightState = BattleData.GetInstance().fightState;
            string btn = string.Empty;
            if (EFightState.eDefense == fightState)
            {
                btn = AllDefense;
            }
            else if (EFightState.eOffense == fightState)
            {
                btn = AllOffense;
            }
            else 
            {
                btn = AllOffense;
            }

            Transform temp = GetRoot().transform.FindChild(btn);
            if (null != temp)
            {
                TabSelectedMono tsm = temp.GetComponent(typeof(TabSelectedMono)) as TabSelectedMono;
                if (null != tsm)
                {
                    tsm.Selected(true , false);
                }
            }
        }

        /// <summary>
        /// Stores the count and rewrites the box/num label right away.
        /// </summary>
        public void SetDropBoxCount(int count)
        {
            dropBoxCount = count;
            FreshDropBoxCount();
        }

        public int GetDropBoxCount()
        {
            return dropBoxCount;
        }

        void FreshDropBoxCount()
        {
            if (null == GetRoot())
            {
                Logger.LogWarning(" GetRoot is Null!");
                return;
            }
            UICommonUtil.SetCompValue(PveBattleDropBox + "/num", GetDropBoxCount().ToString(), GetRoot());
        }

        /// <summary>
        /// Toggles the glow under the offense button. The method below does the same for the
        /// defense button under Skill2.
        /// </summary>
        void SetOffenseBtnEffectActive(bool b)
        {
            if (null == GetRoot())
            {
                Logger.LogWarning(" SetABtnEffectActive  GetRoot is Null! ");
                return;
            }
            Transform trans = GetRoot().transform.Find("BottomRight/Layer1/Skill1/btnAnim/UI_home_effect001");
            if (null == trans)
            {
                Logger.LogWarning("BottomRight/Layer1/Skill1/btnAnim transform is Null!");
                return;
            }

            trans.gameObject.SetActive(b);
        }

        void SetDefenseBtnEffectActive(bool b)
        {
            if (null == GetRoot())
            {
                Logger.LogWarning(" SetABtnEffectActive  GetRoot is Null! ");
                return;
            }
            Transform trans = GetRoot().transform.Find("BottomRight/Layer1/Skill2/btnAnim/UI_home_effect001");
            if (null == trans)
            {
                Logger.LogWarning("BottomRight/Layer1/Skill2/btnAnim");
                return;
            }

            trans.gameObject.SetActive(b);
        }

        void SetANDBtnActive(bool b)
        {
        }

        //队伍指令
        void OnAllTeamCmd(string command, bool press)
        {         
            // Collective command sent from the defense and offense buttons. Releasing Defense
            // sends StandBy and pressing Offense sends Forward. Every other combination passes
            // through unchanged; for example, pressing Defense sends Defense and releasing Offense
            // sends Offense.
            if (!press)
            {
                if ("Defense" == command)
                {
                    command = "StandBy";
                }

            }
            else
            {
                if ("Offense" == command)
                {
                    command = "Forward";
                }
            }

            StageBattleFactory.GetCurStageBattle().CollectiveCmd(command);
        }

        /// <summary>
        /// Asks the stage battle to return to the selected map.
        /// </summary>
        void OnBattle2SelectedMap(GameObject go, Object obj, string command)
        {
            StageBattleFactory.GetCurStageBattle().GoBattle2Map();
        }

        /// <summary>
        /// Clears the A side's setup: ends soldier preparation and removes the selection effect
        /// before removing every A-side team.
        /// </summary>
        void OnClearASide(GameObject go, Object obj, string command)
        {
            StageBattleFactory.GetCurStageBattle().EndPrepareSoldier();
            StageBattleFactory.GetCurStageBattle().DestroySelectedEffect();
            StageBattleFactory.GetCurStageBattle().ClearAllTeam(EPlayerSide.ePlayerA);
        }

        /// <summary>
        /// Refills the A side automatically, with false as the argument, and removes the selection
        /// effect.
        /// </summary>
        void OnAutoLoadASide(GameObject go, Object obj, string command)
        {
            StageBattleFactory.GetCurStageBattle().AutoLoadPlayAInfo(false);
            StageBattleFactory.GetCurStageBattle().DestroySelectedEffect();
        }

        /// <summary>
        /// Swaps the embattle sub frame for the spy sub frame and moves the camera along the track
        /// named spy.
        /// </summary>
        void OnSpyClick(GameObject go, Object obj, string command)
        {
            DeActiveSub(GUISubFrameID.eStageBattleEmbattleInfo);
            ActiveSub(GUISubFrameID.eStageBattleSpyInfo);
            GetFollowTargetCamera().MoveWithLocusCamera("spy", true);
            StageBattleFactory.GetCurStageBattle().DestroySelectedEffect();
        }

        /// <summary>
        /// The opposite swap. It uses the same camera track call with an extra -1 argument.
        /// </summary>
        void OnBattleEmClick(GameObject go, Object obj, string command)
        {
            DeActiveSub(GUISubFrameID.eStageBattleSpyInfo);
            ActiveSub(GUISubFrameID.eStageBattleEmbattleInfo);
            GetFollowTargetCamera().MoveWithLocusCamera("spy", true, -1);
        }

        /// <summary>
        /// Sets the click sound on the five soldier buttons, the team skill button and the friend
        /// button, and enables the friend button's scale effect the same way. Every path must exist
        /// with its component, because the lookups are chained without checks.
        /// </summary>
        void ControlSkillBtnSound(bool isPlay)
        {
            GetRoot().transform.Find(skillBtn1).GetComponent<BtnMonoHandler>().isPlaySound = isPlay;
            GetRoot().transform.Find(skillBtn2).GetComponent<BtnMonoHandler>().isPlaySound = isPlay;
            GetRoot().transform.Find(skillBtn3).GetComponent<BtnMonoHandler>().isPlaySound = isPlay;
            GetRoot().transform.Find(skillBtn4).GetComponent<BtnMonoHandler>().isPlaySound = isPlay;
            GetRoot().transform.Find(skillBtn5).GetComponent<BtnMonoHandler>().isPlaySound = isPlay;
            GetRoot().transform.Find(skillTeamBtn).GetComponent<BtnMonoHandler>().isPlaySound = isPlay;
            GetRoot().transform.Find(skillFriendBtn).GetComponent<BtnMonoHandler>().isPlaySound = isPlay;
            GetRoot().transform.Find(skillFriendBtn).GetComponent<UIButtonScale>().enabled = isPlay;
        }


        /// <summary>
        /// Handles the speed-up / auto button. On stage 2104, during the first auto-fight use, it
        /// reports the click and undoes the guide pause, and stops there if the model is already
        /// eAuto1. Otherwise SpeedUp changes the model. eAuto1 then orders AutoOffense, resumes
        /// camControl and enables camera control, while eManual only enables camera control. The
        /// icon is redrawn last.
        /// </summary>
        void OnScaleUnityTimeClick(GameObject go, Object obj, string command)
        {
            if (BattleData.GetInstance().StageID == 2104 &&
                LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eAutoFight))
            {
                if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eAutoFight))
                {
                    UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eAutoFight);
                }
                new Step_PauseTime { timePauseOrRun = false }.Enter();
                new Step_EnableColliders { type = 1 }.Enter();

                if (BattleData.GetInstance().GetPlayModel() == EPlayerPlayModel.eAuto1)
                {
                    return;
                }
            }
          
            StageBattleFactory.GetCurStageBattle().SpeedUp();      

            if (BattleData.GetInstance().GetPlayModel() == EPlayerPlayModel.eAuto1)
            {
                //设置地方自动进攻
                StageBattleFactory.GetCurStageBattle().CollectiveCmd("AutoOffense");
                if(null != camControl)
                {
                    camControl.Pause(false, true);
                }
                StageBattleFactory.GetCurStageBattle().EnableCameraControl(true);
            }
            else if (BattleData.GetInstance().GetPlayModel() == EPlayerPlayModel.eManual)
            {
                //原始速度
                StageBattleFactory.GetCurStageBattle().EnableCameraControl(true);
            }
            
            FreshSpeedUp(GetRoot());

        }

        /// <summary>
        /// Writes "X1" into the object when it is a UILabel; any other object is ignored.
        /// </summary>
        void RollBackScaleUnityTimeClick(Object go)
        {
            UILabel label = go as UILabel;
            if (null != label)
            {
                label.text = "X" + 1;
            }
            
        }



        /// <summary>
        /// Cached FollowTargetCamera from the main camera's parent. GetFollowTargetCamera and
        /// ChangeViewType both fill it on first use.
        /// </summary>
        FollowTargetCamera ft = null;

        public FollowTargetCamera GetFollowTargetCamera()
        {
            if (null == ft)
            {
                ft = StageMgr.Inst().GetMainCamera().transform.parent.GetComponent(typeof(FollowTargetCamera)) as FollowTargetCamera;
            }

            return ft;
        }        
        



        /// <summary>
        /// Toggles between the view states whose integer values are 0 and 1: 0 becomes 1 and 1
        /// becomes 0. Any other value v becomes (v + 1) % 2.
        /// </summary>
        void OnViewClick(GameObject go, Object obj, string command)
        {
            viewType = (ECameraMoveState)(((int)viewType + 1) % 2);
            ChangeViewType(viewType);
        }

        /// <summary>
        /// react for press , deal with the locus
        /// </summary>
        public void OnPlayerPress()
        {
            // With a camera controller, a press only pauses it. Otherwise both camera timers are
            // stopped and the view drops to eFree unless it is already free, which halts any
            // automatic follow while the player drags.
            if (null != camControl)
            {
                camControl.Pause(true, false);
                return;
            }

            StartPlayerPressOverTime(false);           

            StartTempFollowTimer(false);

            if (viewType == ECameraMoveState.eFree)
            {
                return;
            }
            viewType = ECameraMoveState.eFree;

            ChangeViewType(viewType);
        }

        /// <summary>
        /// Release resumes the controller, or else starts the press-over timer, which re-centres
        /// the camera after updateTargetInterval.
        /// </summary>
        public void OnPlayerPressOver()
        {
            if (null != camControl)
            {
                camControl.Pause(false, false);
                return;
            }

            StartPlayerPressOverTime(true);
        }

        /// <summary>
        /// The flag is cleared before anything else, so a second caller returns at once. The stage
        /// battle is told the main camera is in use, and then the camera starts.
        /// </summary>
        public void OnBattleStart()
        {
            if (!battleStartEnable)
            {
                return;
            }
            battleStartEnable = false;
           
            StageBattleFactory.GetCurStageBattle().OnUseMainCamera_Begin();

            OnAutoStartCamera();
        }

        /// <summary>
        /// Ends main camera use, then prepares the camera unless the view is free. For kill-boss
        /// goals, the follow camera's centre height and x/y rotation are copied from the battle
        /// camera root. The controller is created if needed, loaded with legion objects and
        /// started.
        /// </summary>
        public void OnAutoStartCamera()
        {
            StageBattleFactory.GetCurStageBattle().OnUseMainCamera_End();

            StartPlayGoalAnimTimer();
            
            if (viewType == ECameraMoveState.eFree)
            {
                return;
            }

            if (BattleData.GetInstance().goalType == EGoal.eKillBoss)
            {
                Transform temp = StageBattleFactory.GetCurStageBattle().GetMainCameraRootGo().transform;
                GetFollowTargetCamera().centerCameraH = temp.position.y;
                GetFollowTargetCamera().centerCameraxR = temp.rotation.eulerAngles.x;
                GetFollowTargetCamera().centerCamerayR = temp.rotation.eulerAngles.y;
            }

            if (null == camControl)
            {
                CreateCameraControl();
            }
            FreshCamControl();
            camControl.Begin();
        }

        /// <summary>
        /// Registers every existing legion object on both sides with the controller, probing ids 1
        /// to 50. Called on creation, on start and on each new wave, so legions added later are
        /// picked up.
        /// </summary>
        void FreshCamControl()
        {
            if (null != camControl)
            {
                for (int i = 1; i <= 50; ++i)
                {
                    ILegion legion = StageBattleFactory.GetCurStageBattle().GetLegionById(EPlayerSide.ePlayerA, i);
                    if (legion != null && null != legion.GetGameObject())
                    {
                        camControl.SetGos(legion.GetGameObject());
                    }

                    legion = StageBattleFactory.GetCurStageBattle().GetLegionById(EPlayerSide.ePlayerB, i);
                    if (legion != null && null != legion.GetGameObject())
                    {
                        camControl.SetGos(legion.GetGameObject());
                    }
                }
            }
        }

        /// <summary>
        /// true creates and starts a follow timer that calls OnBattleFollowLegionChange with
        /// updateTargetInterval; false stops and removes it. The start branch returns early while
        /// the timer with tempPressOverTimerId is running.
        /// </summary>
        void StartTempFollowTimer(bool start)
        {
            if (start)
            {
                if (TimerFactory.GetInstance().IsRunning(tempPressOverTimerId))
                {
                    return;
                }
                TimerFactory.GetInstance().Create(updateTargetInterval , OnBattleFollowLegionChange, 
                    out tempFollowTimerId, true , false, false);

                TimerFactory.GetInstance().Start(tempFollowTimerId);
            }
            else
            {              
                TimerFactory.GetInstance().Stop(tempFollowTimerId);
                TimerFactory.GetInstance().Remove(tempFollowTimerId);
            }
        }

        /// <summary>
        /// true replaces an idle press-over timer with a new one that calls OnPressTimerOver after
        /// updateTargetInterval; it does nothing while a press-over timer is still running. false
        /// stops and removes the timer.
        /// </summary>
        void StartPlayerPressOverTime(bool start)
        {
            if (start)
            {
                if (TimerFactory.GetInstance().IsRunning(tempPressOverTimerId))
                {
                    return;
                }
                TimerFactory.GetInstance().Remove(tempPressOverTimerId);
                TimerFactory.GetInstance().Create(updateTargetInterval, OnPressTimerOver
                    , out tempPressOverTimerId, false, false , true);
                TimerFactory.GetInstance().Start(tempPressOverTimerId);
            }
            else
            {
                TimerFactory.GetInstance().Stop(tempPressOverTimerId);
                TimerFactory.GetInstance().Remove(tempPressOverTimerId);
            }
        }

        bool PlayerPressOverTimeIsRunning()
        {
            return TimerFactory.GetInstance().IsRunning(tempPressOverTimerId);
        }

        /// <summary>
        /// Press-over callback. It asks the stage battle for the nearest centre and its distance
        /// and stores both, then sets pan-with-centre. If the follow camera accepts the centre, the
        /// camera moves toward that centre's move object, with 1 as the duration argument. The
        /// follow timer starts last. With no centre, nothing changes.
        /// </summary>
        void OnPressTimerOver()
        {
            curCenterGo = StageBattleFactory.GetCurStageBattle().ChangeView(out curMinDis);
            if (null == curCenterGo)
            {
                return;
            }
            //focus
            viewType = ECameraMoveState.ePanWithCenter;
            bool ret = GetFollowTargetCamera().MoveWithCenterGo(curCenterGo);

            if (ret)
            {
                GameObject moveCenter = GetFollowTargetCamera().GetMoveCenterGo(curCenterGo);
                GetFollowTargetCamera().LookAtOtherAndMoveGO(moveCenter, null, false, false, true, 1);
            }

            //open timer
            StartTempFollowTimer(true);
        }

        /// <summary>
        /// Follow timer callback, active only in eFollowTargetMove. The new centre replaces the old
        /// one when there was none, or when it differs and is closer by more than followBuff.
        /// Example: old distance 20 and new 14 give 6 &gt; 5, so the target switches; new 16 gives
        /// 4, so the old target stays.
        /// </summary>
        void OnBattleFollowLegionChange()     
        {
            if (viewType == ECameraMoveState.eFollowTargetMove)
            {
                float minDis = 0f;
                GameObject centerGo = StageBattleFactory.GetCurStageBattle().ChangeView(out minDis);
                if (null == curCenterGo || (centerGo != curCenterGo && (curMinDis - minDis > followBuff)))
                {
                    curMinDis = minDis;
                    curCenterGo = centerGo;
                    GetFollowTargetCamera().UpdateCenterGo(curCenterGo);
                }
            }
        }

        /// <summary>
        /// Spline end callback that returns the camera to pan-with-centre.
        /// </summary>
        public void OnFightLocusEnd(SplineController sc)
        {
            ChangeViewType(ECameraMoveState.ePanWithCenter);
        }
      
        /// <summary>
        /// Called after an A-side legion dies. Without a controller, if the stage battle says the
        /// main legion must change and the view follows a target, the follow view is rebuilt on the
        /// new target.
        /// </summary>
        public void UpdateViewType()
        {
            if (null != camControl)
            {
                return;
            }
            if (StageBattleFactory.GetCurStageBattle().NeedToUpdateMainLegion())
            {
                if (viewType == ECameraMoveState.eFollowTargetMove)
                {
                    ChangeViewType(viewType);
                }                
            }
        }

        /// <summary>
        /// Applies a view mode. Follow mode saves the main camera pose into freeCameraRec, turns
        /// toward the centre legion's sub_Cube child, resets panning and disables the stage
        /// battle's camera control. Pan mode refreshes curMinDis and moves only when the centre
        /// changed. Free mode resets panning and stops the follow timer. Other values do nothing.
        /// </summary>
        public void ChangeViewType(ECameraMoveState _viewType)
        {
            if (null == ft)
            {
                ft = StageMgr.Inst().GetMainCamera().transform.parent.GetComponent<FollowTargetCamera>();
                Logger.Assert(null != ft, " MainCamera get FollowTargetCamera Component Failed!!!!");
            }

            switch (_viewType)
            {
                case ECameraMoveState.eFollowTargetMove:

                    //记录当前的位置
                    freeCameraRec.transform.position = Camera.main.gameObject.transform.position;
                    freeCameraRec.transform.rotation = Camera.main.gameObject.transform.rotation;

                    float minDis = 0f;
                    GameObject centerGo = StageBattleFactory.GetCurStageBattle().ChangeView(out minDis,false);
                    if (null != centerGo)
                    {
                        GetFollowTargetCamera().LookAtOtherAndMoveGO(centerGo.transform.FindChild("sub_Cube").gameObject, centerGo,
                           true, true , true, 1.0f, OnMoveRotationEnd, true, true);
                        ReSetPanWithCenterGo();
                        StageBattleFactory.GetCurStageBattle().EnableCameraControl(false);
                    }
                    break;
                case ECameraMoveState.ePanWithCenter:
                    centerGo = StageBattleFactory.GetCurStageBattle().ChangeView(out curMinDis);
                    if (null != centerGo && centerGo != curCenterGo)
                    {
                        curCenterGo = centerGo;
                        UpdateCameraMove(true);
                    }
                    break;
                case ECameraMoveState.eFree:
                    ReSetPanWithCenterGo();
                    StartTempFollowTimer(false);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Moves to a new centre legion. With no previous centre the camera jumps; later changes
        /// glide over smoothMoveTime.
        /// </summary>
        public void OnCenterLegionChanged(GameObject legionGo)
        {
            bool smoothMove = false;
            if (null != curCenterGo)
            {
                // the first time , we don't need to smooth the camera
                smoothMove = true;
            }
            curCenterGo = legionGo;
            UpdateCameraMove(smoothMove);
        }

        /// <summary>
        /// Acts only when curCenterGo is set and the follow camera accepts it. The move-centre
        /// object's position is then the target, reached either by a timed move or by an immediate
        /// jump.
        /// </summary>
        public void UpdateCameraMove(bool smoothMove)
        {
            if (null != curCenterGo)
            {
                bool ret = false;
                ret = GetFollowTargetCamera().MoveWithCenterGo(curCenterGo);

                if (ret)
                {
                    GameObject moveCenter = GetFollowTargetCamera().GetMoveCenterGo(curCenterGo);
                    Vector3 pos = moveCenter.transform.position;

                    if (smoothMove)
                    {
                        GetFollowTargetCamera().LookAtOtherAndMoveGO(moveCenter, curCenterGo,
                            false, true, true, smoothMoveTime);
                    }
                    else
                    {
                        GetFollowTargetCamera().MoveToPosImme(pos);
                    }
                }
            }
        }

        /// <summary>
        /// Stage battle state hook added in OnInitOnce. eStateEnd shows the results, eStateBattle
        /// arms the start and runs it if the root exists, and eStatePrepare creates the camera
        /// controller. Other states only log a warning.
        /// </summary>
        public void OnBattleStateChanged(StageBattleState aState)
        {
            Logger.LogMsg("StageBattleFrame OnBatlteStateChanged >> " + aState.ToString());
            switch (aState)
            {
                case StageBattleState.eStateEnd:
                    OnBattleStateEnd();
                    break;

                case StageBattleState.eStateBattle:
                    battleStartEnable = true;
                    if (null != GetRoot())
                    {
                        OnBattleStart();
                    }
                    break;

                case StageBattleState.eStatePrepare:
                    CreateCameraControl();
                    break;

                default:
                    Logger.LogWarning(" not found case For StageBattleState ::: " + aState.ToString());
                    break;
            }

        }
       
        /// <summary>
        /// Stop-all resets the camera the same way the end state does.
        /// </summary>
        public void OnStopAll()
        {
            ReSetCenterGo();
        }

        public void OnLoadNextWave()
        {
            FreshCamControl();
        }

        /// <summary>
        /// Newly appeared enemies can change the main legion, so the panel is rebuilt from scratch.
        /// </summary>
        public void OnLoadNextWaveFinish(EventDataBase eData)
        {
            InitBattleMainInfo();
        }

        /// <summary>
        /// Takes the controller from its factory, binds it to the battle camera root and registers
        /// the legions that exist now.
        /// </summary>
        void CreateCameraControl()
        {
            camControl = ICameraControlerFactory.GetInstance();
            camControl.SetBattleCamera(StageBattleFactory.GetCurStageBattle().GetMainCameraRootGo());

            FreshCamControl();
        }

        /// <summary>
        /// End-of-battle sequence. It closes the countdown frame and resets the camera. For a won
        /// battle whose goal is not eAttack, the camera closes up on the current centre legion;
        /// without one, only a warning is logged. The result frame then opens from a timer with
        /// delay 400.
        /// </summary>
        void OnBattleStateEnd()
        {
            UtilForFrame.DeactiveCountDownFrame();

            ReSetCenterGo();

            Logger.LogMsg(" StageBattleFrame eStageEnd >> will show ResultUI ");

            int delayTime = 400;

            if (BattleData.GetInstance().goalType != EGoal.eAttack && BattleData.GetInstance().isVictory)
            {
                if (null != curCenterGo)
                {
                    GetFollowTargetCamera().centerCamerayR_2 = 0.0f;
                    //1s transform
                    GetFollowTargetCamera().CloseUp(curCenterGo, null, string.Empty, 0.1f, 1);


                }
                else
                {
                    Logger.LogWarning(" curCenterGo is Null! ");
                }
            }
            TimerFactory.GetInstance().Create(delayTime , ActiveResultUI , out resultTimerId ,false, false, true );
            TimerFactory.GetInstance().Start(resultTimerId);
            
        }

        /// <summary>
        /// Shows the countdown frame with the seconds left that the time-out callback reports.
        /// </summary>
        void OnTimeOutCb(int second)
        {
            Logger.LogMsg("Battle  OnTimeOutCb" + second);
            UtilForFrame.ActiveCountDownFrame(second);
        }

        /// <summary>
        /// Closes this frame and forwards to the result frame for the stage type and outcome. Most
        /// types have a win frame and a lose frame. eRob and eWorldBoss use one frame for both,
        /// ePveActivity pairs the normal win frame with the arena lose frame, and unlisted types
        /// fall back to the PvE pair.
        /// </summary>
        public void ActiveResultUI()
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eStageBattleFrame);
            GUIFrameID winFrameId = GUIFrameID.eNone;
            GUIFrameID loseFrameId = GUIFrameID.eNone;

            switch (BattleData.GetInstance().stageType)
            {
                case ELevelType.ePveLevel:
                    winFrameId = GUIFrameID.eBattleWinResultFrame;
                    loseFrameId = GUIFrameID.eBattleLoseResultFrame;
                    break;
                case ELevelType.ePvpLevel:
                    winFrameId = GUIFrameID.ePvpBattleWinResultFrame;
                    loseFrameId = GUIFrameID.ePvpBattleLoseResultFrame;
                    break;
                case ELevelType.ePvpArena:
                    winFrameId = GUIFrameID.eArenaBattleWinResult;
                    loseFrameId = GUIFrameID.eArenaBattleLoseResult;
                    break;
                case ELevelType.eDott:
                    winFrameId = GUIFrameID.eBattleWinDott;
                    loseFrameId = GUIFrameID.eBattleLoseDott;
                    break;
                case ELevelType.eRob:
                    winFrameId = GUIFrameID.eRobWinAndLoseFrame;
                    loseFrameId = GUIFrameID.eRobWinAndLoseFrame;
                    break;
                case ELevelType.eWorldBoss:
                    winFrameId = GUIFrameID.eWorldBossBattleResultFrame;
                    loseFrameId = GUIFrameID.eWorldBossBattleResultFrame; 
                    break;
                case ELevelType.ePveActivity:
                    winFrameId = GUIFrameID.eBattleWinResultFrame;
                    loseFrameId = GUIFrameID.eArenaBattleLoseResult;
                    break;
                default:
                    winFrameId = GUIFrameID.eBattleWinResultFrame;
                    loseFrameId = GUIFrameID.eBattleLoseResultFrame;
                    break;
            }

            if (BattleData.GetInstance().isVictory)
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)winFrameId);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)loseFrameId);
            }
        }

        /// <summary>
        /// Detaches itself from the spline's locus-end callbacks, so it runs once for each follow
        /// move it was attached to.
        /// </summary>
        public void OnMoveRotationEnd(SplineController sc)
        {


            sc.DetachOnLocusEnd(OnMoveRotationEnd);
        }

        /// <summary>
        /// Ends the temporary locus follow, detaches itself, and switches the follow camera to
        /// pan-with-centre.
        /// </summary>
        void OnMoveCenterEnd(SplineController sc)
        {
            sc.EndTempLocusFollow();
            sc.DetachOnLocusEnd(OnMoveCenterEnd);
            ChangeMoveWithCenterGo(ECameraMoveState.ePanWithCenter);
        }

        void ChangeMoveWithCenterGo(ECameraMoveState aState)
        {
            GetFollowTargetCamera().ChangeCameraMoveState(aState);
        }

        void ReSetPanWithCenterGo()
        {
            GetFollowTargetCamera().ReSetPanWithCenterGO();
        }

        /// <summary>
        /// Resets the camera. A controller is only stopped; otherwise the follow camera is reset
        /// and both camera timers are stopped.
        /// </summary>
        void ReSetCenterGo()
        {
            if (null != camControl)
            {
                camControl.Stop();

                return;
            }
            
            GetFollowTargetCamera().ReSet();
            StartPlayerPressOverTime(false);
            StartTempFollowTimer(false);
        }
        
        void OnLoadPlayerAClick(GameObject go, Object obj, string command)
        {
            StageBattleFactory.GetCurStageBattle().AutoLoadPlayAInfo(false);
        }

        void OnUseSkillClick(GameObject go, Object obj, string command)
        {
        }

        /// <summary>
        /// Converts the clicked button's world position to screen space through the NGUI camera for
        /// its layer, zeroes the depth, and passes the result with the command to the stage battle.
        /// </summary>
        void OnHeroBtnClick(GameObject go, Object obj, string command)
        {
            Vector3 pos = NGUITools.FindCameraForLayer(go.layer).WorldToScreenPoint(go.transform.position);
            pos.z = 0;

            StageBattleFactory.GetCurStageBattle().OnHeroBtnClick(command , go,pos);

        }

        void OnUseSkillClick1(GameObject go, Object obj, string command)
        {
        }

        void OnUseSkillClick2(GameObject go, Object obj, string command)
        {
        }

        /// <summary>
        /// Moves the camera to the transform of the GameObject passed as obj, so obj must be a
        /// GameObject.
        /// </summary>
        public void OnResetCamClick(GameObject go,
                                    Object obj,
                                    string command)
        {
            LogicMonoHandler.GetInstance().MoveCamera((obj as GameObject).transform, false);
        }

        public void OnBattleTactic1(GameObject go,
                             Object obj,
                             string command)
        {
            // Tactic buttons 1 and 2 forward to the stage battle.
            StageBattleFactory.GetCurStageBattle().Tactic1();
        }

        public void OnBattleTactic2(GameObject go,
                             Object obj,
                             string command)
        {
            StageBattleFactory.GetCurStageBattle().Tactic2();
        }

        public void OnBattleTactic3(GameObject go,
                             Object obj,
                             string command)
        {
        }

        /// <summary>
        /// Pausing is raised as an Event_BattlePause(true) event instead of being handled here. The
        /// Android back button reuses this with null arguments.
        /// </summary>
        public void BattlePause(GameObject go,
                                Object obj,
                                string command)
        {
            Logger.LogWarning(" ---------BattlePause-------- ");
            IEventFactory.GetInstance().SendEvent(new Event_BattlePause(true));
        }

        /// <summary>
        /// Stops every battle process before announcing the skip, so listeners receive the event
        /// with the battle already halted.
        /// </summary>
        public void SkipBattle_Rob(GameObject go,
                                    Object obj,
                                    string command)
        {
            StageBattleFactory.GetCurStageBattle().StopAll();
            IEventFactory.GetInstance().SendEvent(new Event_SkipBattle_Rob());
        }

        /// <summary>
        /// Uses the A side's team skill only when three conditions hold: BattleData allows it,
        /// PlayerTeamSkillID is not -1 (otherwise the not-enough-members message is shown), and
        /// manual team skill is open for this stage type.
        /// </summary>
        public void OnBattleTeamSkill(GameObject go,
                                     Object obj,
                                     string command)
        {
            if (!BattleData.GetInstance().EnableUseTeamSkill(EPlayerSide.ePlayerA))
            {
                Logger.LogWarning(" Team SkillDone,But the Button is still visible!!! Wrong!! ");
                return;
            }
            if (BattleData.GetInstance().PlayerTeamSkillID  == -1)
            {               
                ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eTeamSkillMemberNotEnough);
                return;
            }
            if (!BattleData.IsStageBattleFeatureOpen(EStageBattleFeature.eManualUseTeamSkill, BattleData.GetInstance().stageType))
            {
                return;
            }
            StageBattleFactory.GetCurStageBattle().UseTeamSkill(EPlayerSide.ePlayerA);           
        }

        /// <summary>
        /// Reacts to the A side's team skill. It sets the button's isPlay animation flag and
        /// disables its collider. If the skill data's skill_effect or status_effect is 7, the
        /// energy increase effect is shown on the legion buttons and hidden again by a timer with
        /// delay 2000.
        /// </summary>
        public void OnUseTeamSkill(EventDataBase eb)
        {
            if( null != GetRoot())
            {
                Animator animTools = GetRoot().transform.Find("BottomLeft/Layer1/btnSkill").GetComponent(typeof(Animator)) as Animator;
                if(null != animTools)
                    animTools.SetBool("isPlay" ,true);             
                BoxCollider bc = GetRoot().transform.FindChild("BottomLeft/Layer1/btnSkill").GetComponent(typeof(BoxCollider)) as BoxCollider;
                if (null != bc)
                {
                    bc.enabled = false;
                }
                if (null == eb)
                {
                    return;
                }

                Event_UseTeamSkill_ASide param = eb as Event_UseTeamSkill_ASide;
                if (null == param || null == param.commonData || null == param.commonData.data)
                {
                    return;
                }
                if (7 == param.commonData.data.skill_effect || 7 == param.commonData.data.status_effect) // 永久增加活力相关 
                {
                    ShowEnergyIncreaseEffect(true);
                    int timer_id = -1;
                    TimerFactory.GetInstance().CreateAndStart(2000, delegate 
                        {
                            ShowEnergyIncreaseEffect(false);
                        }, out timer_id, false, true);
                    
                }
                
            }
        }



        /// <summary>
        /// Showing skips dead legions, while hiding goes through all of them, so a legion that died
        /// while the effect was on still loses it.
        /// </summary>
        void ShowEnergyIncreaseEffect(bool show)
        {
            if (null == BattleData.GetInstance().mLegionDataDic)
            {
                return;
            }
            Transform temp = null; 
            foreach (KeyValuePair<int, BattleLegionData> lp in BattleData.GetInstance().mLegionDataDic)
            {
                if (null == lp.Value || (show && !lp.Value.IsAlive))
                {
                    continue;
                }

                if (null == lp.Value.BtnGO)
                {
                    continue;
                }
                temp = lp.Value.BtnGO.transform.FindChild(EnergyIncreaseEffect);
                if (null == temp)
                {
                    continue;
                }
                temp.gameObject.SetActive(show);

            }
        }

        /// <summary>
        /// Sets an A-side legion button's energy slider to current over maximum, then re-evaluates
        /// the skill-ready effects of all legions. Example: 3 of 4 gives 0.75. B-side calls and
        /// legions missing from mLegionDataDic are ignored.
        /// </summary>
        public void OnFreshEnergyCb(EPlayerSide side, int legionId , float curEnergy, float maxEnergy)
        {
            // check 
            if (null == GetRoot() || EPlayerSide.ePlayerB == side)
            {
                return;
            }

            if (!BattleData.GetInstance().mLegionDataDic.ContainsKey(legionId))
            {
                Logger.LogWarning(" not foundLegionId:" + legionId + " int  BattleData.GetInstance ().mLegionDataDic ");
                return;
            }

            GameObject btnGo = BattleData.GetInstance().mLegionDataDic[legionId].BtnGO;

            if (null == btnGo)
            {
                Logger.LogMsg(" legionId: " + legionId + " BtnGo is Null! ");
                return;
            }


            Transform temp = btnGo.transform.FindChild("EnergySlider"); 
            if (null == temp)
            {
                Logger.LogWarning(" Not found Slider for energy! ");
                return;
            }
            UISlider us = temp.GetComponent(typeof(UISlider)) as UISlider;
            UICommonUtil.SetSliderValue(us, curEnergy / maxEnergy);
            
            UpdateUISkillEnable();

        }

        // for battle start need open energy fresh
        public void StartEnergyFresh()
        {
            // Starts GroupBlood's energy refresh with a fixed large argument. GroupBlood is
            // searched under the root on each call.
            GroupBlood gb = GetGroupBlood();
            if (null != gb)
            {
                gb.StartFresh(30000000f);
            }
        }

        // for battle end need stop energy fresh
        public void OnStopEnergyCb()
        {
            // Stops the GroupBlood energy refresh when the root contains a GroupBlood.
            GroupBlood gb = GetGroupBlood();
            if (null != gb)
            {
                gb.StopEnergy();
            }
        }

        /// <summary>
        /// Searches the root's children for a GroupBlood component; returns null when there is no
        /// root.
        /// </summary>
        GroupBlood GetGroupBlood()
        {
            if (null == GetRoot())
            {
                return null;
            }
            return GetRoot().GetComponentInChildren(typeof(GroupBlood)) as GroupBlood;
        }

        /// <summary>
        /// Seeds every A-side legion's energy slider from EnergyDotDic, using the legion's
        /// skill_point as the maximum. Legions without a recorded dot count are skipped.
        /// </summary>
        void InitFreshEnergy(EPlayerSide side)
        {
            // check
            if (null == GetRoot())
            {
                return;
            }
            if (side == EPlayerSide.ePlayerB)
            {
                return;
            }

            if (null == BattleData.GetInstance().mLegionDataDic)
            {
                Logger.LogWarning(" PlayerLegion Data Dic is Null! ");
                return;
            }
            
            float curEnergy = 0f;
            float maxEnergy = 0f;

            foreach (KeyValuePair<int, BattleLegionData> lp in BattleData.GetInstance().mLegionDataDic)
            {
                if (null == lp.Value)
                {
                    continue;
                }

                if (!BattleData.GetInstance().EnergyDotDic[side].ContainsKey(lp.Key))
                {
                    continue;
                }
                curEnergy = BattleData.GetInstance().EnergyDotDic[side][lp.Key];
                maxEnergy = lp.Value.skillData.skill_point;
                OnFreshEnergyCb(side , lp.Key, curEnergy, maxEnergy);
            }
        }

        /// <summary>
        /// Shows each legion button's idle marker exactly while that legion's fight state is
        /// eDefense, and hides it in every other state.
        /// </summary>
        void FreshHeroState()
        {
            if (null == BattleData.GetInstance().mLegionDataDic)
            {
                return;
            }

            Transform trans = null;
            
            foreach (KeyValuePair<int, BattleLegionData> lp in BattleData.GetInstance().mLegionDataDic)
            {
                if (null == lp.Value)
                {
                    continue;
                }

                if (null == lp.Value.BtnGO)
                {
                    continue;
                }

                trans = lp.Value.BtnGO.transform.FindChild(LegionUIWaitSignPath);
                if (null == trans)
                {
                    continue;
                }

                trans.gameObject.SetActive((EFightState.eDefense == lp.Value.mFightState));
            }
            
        }

        /// <summary>
        /// Turns skill-ready effects on or off for each player role entry. It skips key 0, null
        /// values, dead legions and missing buttons. A button glows only when the legion and its
        /// hero are both alive and SkillFactory allows the skill. A null skillCommonData ends the
        /// whole pass.
        /// </summary>
        void UpdateUISkillEnable()
        {
            if (BattleData.GetInstance().playerRoleDic == null || 0 >= BattleData.GetInstance().playerRoleDic.Count 
                || BattleData.GetInstance().CloseSkillBtnEffect)
            {
                return;
            }

            foreach (KeyValuePair<int, RoleData> rp in BattleData.GetInstance().playerRoleDic)
            {
                if (null == rp.Value || 0 == rp.Key)
                {
                    continue;
                }
                // Every non-zero key of playerRoleDic must exist in mLegionDataDic, because it is
                // indexed directly.
                GameObject btnGo =
                     BattleData.GetInstance().mLegionDataDic  [rp.Key].BtnGO;

                if (!BattleData.GetInstance().mLegionDataDic[rp.Key].IsAlive)
                {
                    Logger.Assert(false, " legion is Dead:" + rp.Key );
                    continue;
                }

                if (null == btnGo)
                {
                    Logger.Assert(false, " btnGo is Null! for key:" + rp.Key );
                    continue;
                }
                
                //检测是否死亡
                bool bAlive = BattleData.GetInstance().IsLegionIsAlive(rp.Key);
                bool bHAlive = BattleData.GetInstance().IsHeroAlive(rp.Key);

                bool bEnable = false;
                // 军团和英雄必须都是活着的
                if (bAlive && bHAlive)
                {
                    SkillCommonData scd = BattleData.GetInstance().mLegionDataDic[rp.Key].skillCommonData;
                    if(null == scd)
                    {
                        Logger.LogWarning("skillCommonData is null! check Create running well!");
                        return;
                    }                    
                    bool b = SkillFactory.GetInstance().EnableUse_2_0(scd);
                    if (b)
                    {
                        bEnable = true;
                    }
                    ShowSkillEnableEffect(btnGo, bEnable);
                }
            }
        }






        // for head hand
        public void ShowSkillEnableEffect(GameObject btnGo, bool enable)
        {
            // Enabling spawns one effect per button name, parents it at the button's origin at
            // unit scale, toggles it off and on, copies the button's layer and records it; a name
            // already recorded is left as it is. Disabling despawns the recorded effect, hides it
            // and re-parents it under the pool root.
            if (null == btnGo)
            {
                return;
            }
            
            if (enable)
            {
                if (btnSkillEffect.ContainsKey(btnGo.name))
                {
                    return;
                }

                GameObject go = Nest.GetInstance().SpawnImmediate(SkillEffectPath , true , true , true) as GameObject ;
                if (null==go)
                {
                    return;
                }
                go.transform.parent = btnGo.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.SetActive(false);
                go.SetActive(true);

                go.SetLayerRecursively(btnGo.layer);
                btnSkillEffect.Add(btnGo.name, go.transform);
            }
            else
            {
                if (null == btnGo || !btnSkillEffect.ContainsKey(btnGo.name))
                {
                    return;
                }
                Transform temp = btnSkillEffect[btnGo.name];
                btnSkillEffect.Remove(btnGo.name);
                if (null != temp)
                {
                    Nest.GetInstance().Despawn(temp.gameObject);
                    temp.gameObject.SetActive(false);
                    temp.parent = (GoPoolFactory.GetPool().GetPoolRootObj() as GameObject).transform;
                }
            }
        }

        /// <summary>
        /// Returns every recorded effect to the pool in the same way as the disable branch, then
        /// empties the record so the next activation starts with none.
        /// </summary>
        void ClearSpawnedEffect()
        {
            if (null == btnSkillEffect || 0 >= btnSkillEffect.Count)
            {
                return;
            }
            foreach (KeyValuePair<string, Transform> lp in btnSkillEffect)
            {
                if (null == lp.Value)
                {
                    continue;
                }

                Nest.GetInstance().Despawn(lp.Value.gameObject);
                lp.Value.gameObject.SetActive(false);
                lp.Value.parent = (GoPoolFactory.GetPool().GetPoolRootObj() as GameObject).transform;
            }
            btnSkillEffect.Clear();
        }

        /// <summary>
        /// Switches input on or off for the five soldier buttons and the two collective command
        /// buttons together.
        /// </summary>
        public void EnableBattleInput(bool enable)
        {
            EnableSkillBtn(enable);
            EnableBattleStateBtn(enable);
        }


        /// <summary>
        /// Uses the root field directly after the GetRoot check. Every button path must resolve,
        /// because the FindChild results are used without checks.
        /// </summary>
        public void EnableSkillBtn(bool enable)
        {
            if (null == GetRoot())
            {
                Logger.Assert(false , " EnableSkillBtn GetRoot() is Null! ");
                return;
            }
            BoxCollider bc = root.transform.FindChild(button1).gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;

            EnableBoxCollider(bc, enable);

             bc = root.transform.FindChild(button2).gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;

            EnableBoxCollider(bc, enable);

             bc = root.transform.FindChild(button3).gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;

            EnableBoxCollider(bc, enable);

             bc = root.transform.FindChild(button4).gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;

            EnableBoxCollider(bc, enable);

             bc = root.transform.FindChild(button5).gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;

            EnableBoxCollider(bc, enable);
        }

        /// <summary>
        /// Same pattern for the defense and offense buttons. Both paths must exist.
        /// </summary>
        public void EnableBattleStateBtn(bool enable)
        {
            if (null == GetRoot())
            {
                Logger.Assert(false, " EnableSkillBtn GetRoot() is Null! ");
                return;
            }
            BoxCollider bc = root.transform.FindChild(AllDefense).gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;

            EnableBoxCollider(bc, enable);

            bc = root.transform.FindChild(AllOffense).gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;

            EnableBoxCollider(bc, enable);
        }

        /// <summary>
        /// Shows or hides both collective command buttons. FreshSpeedUp passes true only in manual
        /// mode.
        /// </summary>
        public void ActiveBattleStateBtn(bool act)
        {
            if (null == GetRoot())
            {
                Logger.Assert(false, " EnableSkillBtn GetRoot() is Null! ");
                return;
            }
            Transform temp = root.transform.FindChild(AllDefense);
            if (null != temp)
            {
                temp.gameObject.SetActive(act);
            }

            temp = root.transform.FindChild(AllOffense);
            if (null != temp)
            {
                temp.gameObject.SetActive(act);
            }
        }


        /// <summary>
        /// A missing collider triggers an assertion and is otherwise skipped.
        /// </summary>
        void EnableBoxCollider(BoxCollider boxC, bool enable)
        {
            if (null == boxC)
            {
                Logger.Assert(false, " BoxCollider is Null! ");
                return;
            }
            boxC.enabled = enable;            
        }

        /// <summary>
        /// Rebuilds both button tables for keys 1 to 5, with every flag false and the collider of
        /// the matching soldier button. Both tables are cleared first, so repeated calls do not hit
        /// duplicate-key exceptions from Dictionary.Add.
        /// </summary>
        public void InitButtonCollider()
        {
            buttonColliderBoolDic.Clear();
            buttonColliderDic.Clear();

            BoxCollider bc = new BoxCollider();   
            for (int i = 1; i < 6;++i )
            {  
                buttonColliderBoolDic.Add(i,false);
                if (i == 1)
                {
                    bc = root.transform.FindChild(button1).gameObject.GetComponent<BoxCollider>();
                }
                else if (i == 2)
                {
                    bc = root.transform.FindChild(button2).gameObject.GetComponent<BoxCollider>();
                }
                else if (i == 3)
                {
                    bc = root.transform.FindChild(button3).gameObject.GetComponent<BoxCollider>();
                }
                else if (i == 4)
                {
                    bc = root.transform.FindChild(button4).gameObject.GetComponent<BoxCollider>();
                }
                else if (i == 5)
                {
                    bc = root.transform.FindChild(button5).gameObject.GetComponent<BoxCollider>();
                }

                buttonColliderDic.Add(i, bc);
            }
        }

        /// <summary>
        /// Copies each flag onto its collider. InitButtonCollider must run first, or the lookups
        /// for keys 1 to 5 throw KeyNotFoundException.
        /// </summary>
        public void UpdateButtonCollider()
        {
            for (int i = 1; i < 6; ++i)
            {
                if (buttonColliderBoolDic[i])
                    buttonColliderDic[i].enabled = true;
                else
                    buttonColliderDic[i].enabled = false;
            }        
        }
    
        /// <summary>
        /// The Android back button closes through the base frame, then raises a battle pause event.
        /// </summary>
        public override void CloseByAndroidBackBtn()
        {
          
            base.CloseByAndroidBackBtn();
            BattlePause(null , null , string.Empty); 

        }

        /// <summary>
        /// Returns the object at path BTN under the root. The path must exist.
        /// </summary>
        public GameObject GetBtnGameObject(string BTN)
        {
            return this.GetRoot().transform.Find(BTN).gameObject;
        }

        ~StageBattleFrame()
        {
        }
    }
}
