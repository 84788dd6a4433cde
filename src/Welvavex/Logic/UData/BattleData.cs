using System.Collections;
using System.Collections.Generic;
using ZensaRix.Db;
using static ZensaRix.Db.ini_form_info;
using static ZensaRix.Db.pve_form_info;
using static ZensaRix.Db.role_info;
using static ZensaRix.Db.tve_stage_info;
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Formation;
using Welvavex.Logic.Formation.Mgr;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Skill;
using Welvavex.Logic.Stage;
using Welvavex.Logic.TimeClock;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using ZensaRix.NetWork;
using UnityEngine;

using ZensaRix.Time;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.UData {
	public class BattleData {
		/// <summary>
		/// Private so that instances only come from GetInstance. Several fields start at -1 to mean
		/// "none yet"; for example superHeroCombat starts at -1, so the first real combat value
		/// passed to SetMaxCombatRoleId always replaces it.
		/// </summary>
		private BattleData () {
			playerTeamSkillID = -1;
			// Two-slot arrays in this class are indexed by (int)side, with ePlayerA and ePlayerB
			// as the two entries.
			this.superHeroId = new int[] { -1, -1 };
			this.superHeroCombat = new int[] { -1, -1 };
			this.memberCount = new int[2];
			this.force = new int[2];
			this.legionDataDic = new Dictionary<int, BattleLegionData> ();
			this.enemyLegionDataDic = new Dictionary<int, BattleLegionData> ();
			this.towerBlood = new float[2];
			this.legionFightState_A = new Dictionary<int, EFightState> ();
			this.legionFightState_B = new Dictionary<int, EFightState> ();
			this.mFightState = EFightState.eOffense;
			this.playerRoleDic = new Dictionary<int, RoleData> ();
			this.enemyRoleDic = new Dictionary<int, RoleData> ();
			// One died-legion list per side; LegionDie appends to it and IsLegionIsAlive reads
			// slot 0.
			this.dieLegionList = new List<int> []{ new List<int> (), new List<int> () };
			this.roleNameList = new List<string> ();
			this.eventDic = new Dictionary<int, Void_EventDataBase> ();
			this.pendingQueue = new List<int> ();
			this.pendingBattleEvent = new Dictionary<int, EventDataBase> ();
			this.mPlayModel = EPlayerPlayModel.eManual;
			this.pvpRoleBufInfoDic = new Dictionary<int, int[]> ();
			this.sideAPassiveSkill = new Dictionary<int, int[]> ();
			this.sideBPassiveSkill = new Dictionary<int, int[]> ();
			this.DefaultSpeedUpIconState = 1;
			this.DataTimerId = -1;
			this.dataTimer = TimerFactory.GetInstance ();
			this.playerState = EGroupState.eOffense;
			this.enemyName = string.Empty;
			this.enemyPlayerId = string.Empty;
			this.offenseMissionLables = "battle_atk_cond";
			this.defenseMissionLables = "battle_def_cond";
			this.killbossMissionLables = "battle_killboss_cond";
			this.MissionLables = string.Empty;
			// Sized from the static missionLen at construction time, so changing missionLen later
			// does not resize an existing instance; CalculatePveResult writes indices 0 to 2.
			this.missionResult = new bool[ missionLen];
			this.deadLegionCount_standard = 1;
			this.survivalPercent_standard = 100;
			this.killPercent_standard = 100;
			this.ofBattleTime_standard = 60;
			this.deBattleTime_standard = 120;
			this.towerBloodLeft_standard = 0.6f;
			this.survivalRate = 1f;
			this.cardId = -1;
			this.cardColor = -1;
			this.newGold = 999;
			this.newExp = 909;
			this.newGloryGold = 90909;
			this.ActivityID = -1;
			this.PvpPlayerID = string.Empty;
			mMainBloodSide = EPlayerSide.ePlayerCount;
			towerSkillBaseId = -1;
			towerEnergyTimerId = -1;
			hero_cache_data = new List<HeroCacheData> ();
			curFrameAutoPlayer = -1;
			// Seeds legion keys 1 to 4 with eDefense through the property, which returns the
			// dictionary created a few statements earlier.
			for ( int i = 1; i <= 4; i ++ ) {
				LegionFightState_A.Add (i, EFightState.eDefense);
			}
		}

		/// <summary>
		/// Read once per construction to size missionResult.
		/// </summary>
		public static int missionLen = 3;
		/// <summary>
		/// A passive-skill entry whose id equals EmptySkillID is skipped by StartPassiveSkill, and
		/// a zero slot in the passive tables is skipped by StopLegionSkill.
		/// </summary>
		public const int EmptySkillID = 0;
		public const int DisableSkillID = -1;
		public const float perDotTime = 30000000f;
		public const float EnergyGrowStep = 3.3333333E-08f;

		/// <summary>
		/// Set by UseTeamSKill, reset by Play and read by EnableUseTeamSkill, which allows one team
		/// skill per side per Play.
		/// </summary>
		private bool isTeamSkillDone = false;
		private bool isEnemyTeamSkillDone = false;

		public delegate void OnMemberCountChange (EPlayerSide side, int d);

		public delegate void OnCombtChange (EPlayerSide side, int d);

		public delegate void OnTowerBloodChange (EPlayerSide side, float curHp, float totalHp);

		public delegate void OnHeroBloodChange (EPlayerSide side, int legionId, int roleType, float curHp, float totalHp);

		public delegate void OnEnergyChange (EPlayerSide side, int legionId, float curEnergy, float maxEnergy);

		public delegate void OnUpdateEnergy ();

		public delegate void AddDotEffect (int i);

		public delegate void OnTimerChange (int minute, int scond);

		public delegate void OnTeamDie (int legionid, int roleId, EPlayerSide side);

		public delegate void OnLegionDie (int legionId, EPlayerSide side);

		public delegate void OnCambtLeftCb (EPlayerSide side, int left, string teamId);

		public delegate void OnAutoPlay ();

		public delegate void OnLegionCreateCb (int teamId);

		public delegate void OnPrepareClickBtnCb (int id);

		public delegate void OnReliefTroopOk (RoleData td, int heroType, GameObject dieLegionUI, int dieLegionId);

		public delegate void OnSoldierBloodChange (EPlayerSide side, int roleType, int legionid, float curHp, float cutHp);

		public delegate void OnStopEnergy ();

		public delegate void OnUserGetNewCardCb (List<RoleData> cardInfo, int selectedIndex);

		/// <summary>
		/// DestroyData nulls most of these events; onStopEnergy and onFightStateChangeCb are not
		/// cleared there and live as long as the instance.
		/// </summary>
		public event OnMemberCountChange onMemberChangeCb;

		public event OnCombtChange onCombtChangeCb;

		public event OnTowerBloodChange onTowerBloodChange;

		public event OnHeroBloodChange onHeroBloodChange;

		public event OnEnergyChange onFreshEnergy;

		public event OnUpdateEnergy onUpdateEnergy;

		public event OnTimerChange onTimerChangeCb;

		public event OnTeamDie onTeamDieCb;

		public event OnLegionDie onLegionDie;

		public event OnCambtLeftCb onCombtLeftCb;

		public event OnAutoPlay onAutoPlay;

		public event OnLegionCreateCb onLegionCreateCb;

		public event OnPrepareClickBtnCb onPrepareClickBtn;

		public event OnReliefTroopOk onReliefTroopOk;

		public event OnSoldierBloodChange onSoldierBloodChange;

		public event OnStopEnergy onStopEnergy;

		public event Void_Void onFightStateChangeCb;

		public event OnUserGetNewCardCb onUserGetNewCardCb;

		private bool IsTeamSkillDone {
			get {
				return isTeamSkillDone;
			}
			set {
				isTeamSkillDone = value;
			}
		}
		private bool IsEnemyTeamSkillDone {
			get {
				return isEnemyTeamSkillDone;
			}
			set {
				isEnemyTeamSkillDone = value;
			}
		}
		private int playerTeamSkillID = -1;
		private int enemyTeamSkillID;
		private bool isInitDotEffect = false;
		/// <summary>
		/// Running total of damage dealt by side A, added in OnNormalAttacked. DestroyData does not
		/// zero it, so it only restarts when Destroy drops the instance.
		/// </summary>
		private float PlayerDamageRecord;
		private int[] superHeroId;
		private int[] superHeroCombat;
		private int[] memberCount;
		private int[] force;

		/// <summary>
		/// Side A legion records keyed by legion id; GetLegionDataDic returns this for ePlayerA and
		/// the enemy dictionary for ePlayerB.
		/// </summary>
		private Dictionary<int, BattleLegionData> legionDataDic;

		/// <summary>
		/// Filled by StartPassiveSkill with side A skills whose status_target is 2 and
		/// status_duration is 999; CurRoleAllDead restarts them for still-living legions after a
		/// new enemy wave loads.
		/// </summary>
		public List<Skill.SkillCommonData> sideAPsvSkillForBList;//主角   被动技能in怪物列表中的技能

		private Dictionary<int, BattleLegionData> enemyLegionDataDic;
		private float[] towerBlood;
		/// <summary>
		/// Per-legion fight states for side A; the constructor fills keys 1 to 4.
		/// </summary>
		private Dictionary<int, EFightState> legionFightState_A;
		private Dictionary<int, EFightState> legionFightState_B;
		private EFightState mFightState;
		public int time_minute;
		public int time_second;
		public Dictionary<int, RoleData> playerRoleDic;
		public Dictionary<int, RoleData> enemyRoleDic;
		private List<int>[] dieLegionList;
		private List<string> roleNameList;

		#region battleEvents

		/// <summary>
		/// Maps an event id to the handler ExecuteEvent calls. ReserveAllEventHandle temporarily
		/// points entries at ReceivePendingEvent, and ReleaseAllEventHandle rebuilds the table.
		/// </summary>
		private Dictionary<int, Void_EventDataBase> eventDic;
		/// <summary>
		/// Event ids in first-arrival order, paired with pendingBattleEvent, which keeps the event
		/// data per id; ExecutePendingEvent replays them in this order.
		/// </summary>
		private List<int> pendingQueue;
		private Dictionary<int, EventDataBase> pendingBattleEvent;


		#endregion

		#region playModel and SkillInfo

		/// <summary>
		/// Created lazily by GetSkillMachine; ClearAllTeam and DestroyData null them so the next
		/// access builds a fresh machine.
		/// </summary>
		private SkillMachine playerASkillMachine = null;
		private SkillMachine playerBSkillMachine = null;
		private EPlayerPlayModel mPlayModel = EPlayerPlayModel.eManual;
		/// <summary>
		/// Keyed by the position of each entry in the list passed to NetPvpRoleProBuffer, starting
		/// at 0; GetEnemyPropertyPro reads key legionId - 1.
		/// </summary>
		public Dictionary<int, int[]> pvpRoleBufInfoDic = new Dictionary<int, int[]> ();

		#endregion
		#region PassiveSkill
		/// <summary>
		/// Legion id to a five-slot array of started passive skill ids; StopLegionSkill stops the
		/// non-zero slots when that legion dies.
		/// </summary>
		private Dictionary<int, int[]> sideAPassiveSkill = new Dictionary<int, int[]> ();
		private Dictionary<int, int[]> sideBPassiveSkill = new Dictionary<int, int[]> ();
		#endregion

		public bool pvpIsNPC = false;
		public int DefaultSpeedUpIconState = 1;
		/// <summary>
		/// Play increments this, so a fresh battle starts at wave 1; LoadNextWaveEnemy overwrites
		/// it with the wave number carried by its event.
		/// </summary>
		private int curEnemyWave;
		/// <summary>
		/// Held across the asynchronous appear-effect chain (camera animation and timers) and
		/// cleared by OnNewEnemyAppearEnd.
		/// </summary>
		private Event_NewEnemyAppear eventN;
		/// <summary>
		/// Written by dataTimer.Create through its out parameter and used to stop and remove that
		/// timer.
		/// </summary>
		public int DataTimerId = -1;
		private ITimer dataTimer = TimerFactory.GetInstance ();
		/// <summary>
		/// Millisecond timestamp from Time.time that OnTimerCb measures elapsed intervals against.
		/// </summary>
		private long startTime;
		private int interval;
		private int enemyAdviceForce;
		private EGroupState playerState = EGroupState.eOffense;

		/// <summary>
		/// When true, OnTimerCb keeps moving startTime forward, so paused time is never counted.
		/// </summary>
		private bool time_pause = false;

		private static BattleData dataInstance;

		public bool reliefTroop = false;
		private RoleData reliefTroopTeamData = null;
		public ReinforceData reliefTroopPlayerInfo;
		public bool isVictory = false;
		public string enemyName;
		public int enemyForce;
		public int robTalLangId;
		public string enemyPlayerId = string.Empty;
		public int treaChipId;
		public int		isGet;
		private string offenseMissionLables;
		private string defenseMissionLables;
		private string killbossMissionLables;
		public string MissionLables;
		public bool[] missionResult;
		public int deadLegionCount;
		public int deadLegionCount_standard = 1;
		public bool deadLegionUnderCount;
		public int survivalPercent_standard = 100;
		public bool isSurvivalOverPercent;
		public int killPercent_standard = 100;
		public int killPercent = 0;
		public bool isKillOverPercent;
		public int battleTime = 0;
		private bool recordBattleTime = false;
		public int ofBattleTime_standard = 60;
		public int deBattleTime_standard = 120;
		public bool isInSpeTime;
		public float towerBloodLeft_standard = 0.6f;
		public bool towerDie;
		public float survivalRate = 1f;
		public int starCount;
		public int coin;
		public int exp;
		public int endTime;
		public int cardId = -1;
		public int cardColor = -1;
		public int newGold = 999;
		public int newExp = 909;
		public int newGloryGold = 90909;
		public int arenaRank = 0;
		public int resourceType;
		public int curLevel;
		public StageListData stageData;
		public ELevelType stageType;
		public EGoal goalType;
		public List<itemInfo> dropItemInfo;
		public List<DropBoxInfo> curBoxList = null;

		public int ActivityID = -1;//当前关卡id  竞技场id 活动id
		public string PvpPlayerID = string.Empty;

		private int pveLevelID = 0;
		private string mapString;
		private int direction;

		/// <summary>
		/// ePlayerCount means no main legion chosen yet; FreshMainTowerAnger returns early in that
		/// case. OnLoadActorEnd sets it.
		/// </summary>
		private EPlayerSide mMainBloodSide = EPlayerSide.ePlayerCount;
		private int mMainBloodLegionId = 0;//主血条的位置 

		/// <summary>
		/// Filled by SetBossLegionId and SetBuildingLegionId, then read by OnLoadActorEnd to pick
		/// the main health bar legion.
		/// </summary>
		private int BossLegionId_B;
		private int TowerLegionId_A;
		private int TowerLegionId_B;

		/// <summary>
		/// Tower energy as a fraction from 0 to 1, advanced by the repeating timer created in
		/// FreshMainTowerAnger.
		/// </summary>
		private float TowerEnergy;
		private int towerSkillBaseId = -1;
		private int towerEnergyTimerId = -1;
		public int pve_end_stage_id;
		public int pve_end_gold;
		public int pve_end_exp;

		public int pve_end_card_exp;
		public List<HeroCacheData> hero_cache_data;

		public TeamSkillMachine playerTSkill;
		public TeamSkillMachine enemyTSkill;
		public SkillCommonData playerTSkillCommonData;
		public SkillCommonData enemyTSkillCommonData;

		/// <summary>
		/// Which side asked for an automatic skill before the pending timer fires: -1 none, 0 side
		/// A, 1 side B, 2 both.
		/// </summary>
		int curFrameAutoPlayer = -1;

		public List<int> neutralLegionIds = new List<int>() ;
		private int legionId;
		/// <summary>
		/// Last attacking legion per side, written by Record and read through ReadRecord.
		/// </summary>
		private Dictionary<ERecordType, BattleRecordNode> reDic = new Dictionary<ERecordType, BattleRecordNode>();
		public bool CloseSkillBtnEffect;
		/// <summary>
		/// Gates checked by IsEnalbeUpdateEnergy; Play enables both, and StopEnergy disables them.
		/// </summary>
		private bool playerAEnableUpdateEnergy = true;
		private bool playerBEnableUpdateEnergy = true;
		/// <summary>
		/// Side to (legion id to current energy). ChangeEnergy clamps each value to the range from
		/// 0 to that legion's skill_point.
		/// </summary>
		private Dictionary<EPlayerSide, Dictionary<int, float>> energyDotDic = new Dictionary<EPlayerSide, Dictionary<int, float>> ();
		/// <summary>
		/// Filled by AddRoleSkillInfo with 0 per legion. InitEnergyDotDic stores these same
		/// dictionary objects in energyDotDic, so later energy changes are written into them as
		/// well.
		/// </summary>
		private Dictionary<int, float> PlayerAInitEnergy = null;
		private Dictionary<int, float> PlayerBInitEnergy = null;
		private SkillBase.OnChangeSkillState skillStateChangeCb;
		private string[] missionLableArray;

		public int PlayerTeamSkillID {
			get {
				return playerTeamSkillID;
			}
			set {
				playerTeamSkillID = value;
			}
		}

		public int EnemyTeamSkillID {
			get {
				return enemyTeamSkillID;
			}
			set {
				enemyTeamSkillID = value;
			}
		}

		public bool IsInitDotEffect {
			get {
				return isInitDotEffect;
			}
			set {
				isInitDotEffect = value;
			}
		}

		public int[] SuperHeroId {
			get {
				return this.superHeroId;
			}
			set {
				this.superHeroId = value;
			}
		}

		public int[] SuperHeroCombat {
			get {
				return this.superHeroCombat;
			}
			set {
				this.superHeroCombat = value;
			}
		}

		public int[] MemeberCount {
			get {
				return memberCount;
			}
			set {
				this.memberCount = value;
			}
		}

		public int[] Force {
			get {
				return this.force;
			}
			set {
				this.force = value;
			}
		}

		public Dictionary<int, BattleLegionData> mLegionDataDic {
			get {
				return legionDataDic;
			}
			set {
				legionDataDic = value;
			}
		}

		public Dictionary<int, BattleLegionData> mEnemyLegionDataDic {
			get {
				return this.enemyLegionDataDic;
			}
			set {
				this.enemyLegionDataDic = value;
			}
		}

		public float[] mTowerBlood {
			get {
				return towerBlood;
			}
			set {
				towerBlood = value;
			}
		}

		public Dictionary<int, EFightState> LegionFightState_A {
			get {
				return legionFightState_A;
			}
			set {
				legionFightState_A = value;
			}
		}

		public Dictionary<int, EFightState> LegionFightState_B {
			get {
				return legionFightState_B;
			}
			set {
				legionFightState_B = value;
			}
		}

		public EFightState fightState {
			get {
				return mFightState;
			}
			set {
				mFightState = value;
			}
		}


		public List<int> []mDieLegionList {
			get {
				return dieLegionList;
			}
			set {
				dieLegionList = value;
			}
		}

		public List<string> mRoleNameList {
			get {
				return roleNameList;
			}
			set {
				roleNameList = value;
			}
		}

		public int mEnemyAdviceForce {
			get {
				return enemyAdviceForce;
			}
			set {
				enemyAdviceForce = value;
			}
		}

		public EGroupState PlayerState {
			get {
				return this.playerState;
			}
			set {
				this.playerState = value;
			}
		}

		#region 友军援助相关

		public ReinforceData mReliefTroopPlayerInfo {
			get {
				return this.reliefTroopPlayerInfo;
			}
			set {
				this.reliefTroopPlayerInfo = value;
			}
		}

		public RoleData friendArmyRoleData {
			get {
				return this.reliefTroopTeamData;
			}
			set {
				this.reliefTroopTeamData = value;
			}
		}
		#endregion

		#region  GetIntProperty
		/// <summary>
		/// Stored on LocalUserData rather than here, so the value survives Destroy and a new
		/// instance.
		/// </summary>
		public int CurStageMapID {
			get {
				return LocalUserData.GetInstance ().curStageMapId;
			}
			set {
				LocalUserData.GetInstance ().curStageMapId = value;
			}
		}

		public int StageID {
			get {
				return LocalUserData.GetInstance ().currentStageid;
			}
			set {
				LocalUserData.GetInstance ().currentStageid = value;
			}
		}

		/// <summary>
		/// In single mode the current stage id doubles as the PVE level id; otherwise the value set
		/// through this property is returned.
		/// </summary>
		public int PveLevelID {
			get {
				if ( SysUtil.isSingle ) {
					//这个是方便活动以外调试的代码
					return this.StageID;
				}
				else {
					return this.pveLevelID;
				}
			}
			set {
				pveLevelID = value;
			}
		}

		public string mMapString {
			get {
				return mapString;
			}
			set {
				mapString = value;
			}
		}

		public int mdirection {
			get {
				return direction;
			}
			set {
				direction = value;
			}
		}

		public string[] aMissionLables {
			get {
				return missionLableArray;
			}
			set {
				missionLableArray = value;
			}
		}

		public EPlayerSide MainBloodSide {
			get {
				return this.mMainBloodSide;
			}
		}

		public int MainBloodLegionId {
			get {
				return this.mMainBloodLegionId;
			}
		}

		#endregion

		/// <summary>
		/// Lazily creates the singleton. After Destroy nulls dataInstance, the next call builds a
		/// new instance with constructor defaults, and none of the old per-battle state carries
		/// over.
		/// </summary>
		public static BattleData GetInstance () {
			if ( dataInstance == null ) {
				dataInstance = new BattleData ();
			}

			return dataInstance;
		}

		/// <summary>
		/// Static feature switch per stage type. For example eDropBox is open for the three PVE
		/// level types and ePveActivity, eSkipBattle only for eRob, and eManualUseTeamSkill depends
		/// on the singleton's current play model, which creates the singleton if none exists.
		/// Unlisted features default to open.
		/// </summary>
		public static bool IsStageBattleFeatureOpen (EStageBattleFeature eFeature, ELevelType eType) {
			bool isOpen = false;
			switch ( eFeature ) {
			case EStageBattleFeature.eSkipStory:
				isOpen = true;
				break;
			case EStageBattleFeature.eAutoUseTeamSkill:
				isOpen = false;
				break;
			case EStageBattleFeature.eDropBox:
				isOpen = IsPveLevel (eType) || ELevelType.ePveActivity == eType;
				break;
			case EStageBattleFeature.eSkipBattle:
				isOpen = ELevelType.eRob == eType;
				break;
			case EStageBattleFeature.eFriendHelp:
				isOpen = IsPveLevel (eType);
				break;
			case EStageBattleFeature.eBattlePause:
				isOpen = IsPveLevel (eType) || eType == ELevelType.ePveActivity || ELevelType.eDott == eType;
				break;
			case EStageBattleFeature.eTexasBeforeBattle:
				isOpen = ELevelType.eWorldBoss != eType;
				break;
			case EStageBattleFeature.eSkipPrepare:
				isOpen = eType == ELevelType.eWorldBoss && LocalUserData.GetInstance ().GameActInstance.AutoFight_worldBoss;
				break;
			case EStageBattleFeature.eGank:
				isOpen = ELevelType.ePvpArena != eType;
				break;
			case EStageBattleFeature.eManualUseTeamSkill:
				isOpen = GetInstance ().GetPlayModel () == EPlayerPlayModel.eManual;
				break;
			default:
				isOpen = true;
				break;
			}
			return isOpen;
		}

		/// <summary>
		/// Returns 1 only for side B in a world boss stage and -1 in every other case.
		/// </summary>
		public float GetMinHp (EPlayerSide side, int legionId) {
			float minHp = -1f;
			if ( stageType == ELevelType.eWorldBoss && side == EPlayerSide.ePlayerB ) {
				minHp = 1f;
			}
			return minHp;
		}

		/// <summary>
		/// Registers event handlers before filling the handler table that ExecuteEvent reads, then
		/// builds the energy table. If AddRoleSkillInfo has not run for a side, that side's entry
		/// is null and no energy change is accepted for it.
		/// </summary>
		public void InitData () {
			this.mFightState = EFightState.eOffense;
			RegisterBattleEvent ();
			RecordBattleEvents ();
			InitEnergyDotDic ();
		}

		#region Register And UnRegisterEvent

		/// <summary>
		/// The three flow events go to ExecuteEvent, which forwards them through eventDic so their
		/// handlers can be swapped at run time. UnRegisterBattleEvent must list the same id and
		/// handler pairs for them to be detached.
		/// </summary>
		private void RegisterBattleEvent () {
			IEventFactory.GetInstance ().RegisterEvent (EventID.EID_LegionNormalAttacked, OnNormalAttacked);
			IEventFactory.GetInstance ().RegisterEvent (EventID.EID_OnActorAttack, OnActorAttack);
			IEventFactory.GetInstance ().RegisterEvent (EventID.EID_OnActorBeAttacked, OnActorBeAttacked);
			IEventFactory.GetInstance ().RegisterEvent (EventID.EID_NewEnemyAppear, OnNewEnemyAppear);
			IEventFactory.GetInstance ().RegisterEvent (EventID.EID_JudeHeroSkillEnable, OnEvent_JudgeHeroSkillEnable);
			IEventFactory.GetInstance ().RegisterEvent (EventID.EID_DeadOnBattle, OnDeadBattleEvent);
			IEventFactory.GetInstance ().RegisterEvent (EventID.EID_OnSkipBattle, OnSkipBattle);
			IEventFactory.GetInstance ().RegisterEvent (EventID.EID_OnLegionChangeState, OnLegionChangeState);
			IEventFactory.GetInstance ().RegisterEvent (EventID.EID_LoadNextWaveEnemy, ExecuteEvent);
			IEventFactory.GetInstance ().RegisterEvent (EventID.EID_HeroSkill, ExecuteEvent);
			IEventFactory.GetInstance ().RegisterEvent (EventID.EID_ReinForce, ExecuteEvent);
		}

		private void UnRegisterBattleEvent () {
			IEventFactory.GetInstance ().UnregisterEvent (EventID.EID_LegionNormalAttacked, OnNormalAttacked);
			IEventFactory.GetInstance ().UnregisterEvent (EventID.EID_OnActorAttack, OnActorAttack);
			IEventFactory.GetInstance ().UnregisterEvent (EventID.EID_OnActorBeAttacked, OnActorBeAttacked);
			IEventFactory.GetInstance ().UnregisterEvent (EventID.EID_NewEnemyAppear, OnNewEnemyAppear);
			IEventFactory.GetInstance ().UnregisterEvent (EventID.EID_JudeHeroSkillEnable, OnEvent_JudgeHeroSkillEnable);
			IEventFactory.GetInstance ().UnregisterEvent (EventID.EID_DeadOnBattle, OnDeadBattleEvent);
			IEventFactory.GetInstance ().UnregisterEvent (EventID.EID_OnSkipBattle, OnSkipBattle);
			IEventFactory.GetInstance ().UnregisterEvent (EventID.EID_OnLegionChangeState, OnLegionChangeState);
			IEventFactory.GetInstance ().UnregisterEvent (EventID.EID_LoadNextWaveEnemy, ExecuteEvent);
			IEventFactory.GetInstance ().UnregisterEvent (EventID.EID_HeroSkill, ExecuteEvent);
			IEventFactory.GetInstance ().UnregisterEvent (EventID.EID_ReinForce, ExecuteEvent);
		}
		#endregion

		#region  流程控制


		/// <summary>
		/// Binds the swappable event ids to their real handlers; ReleaseAllEventHandle calls this
		/// after clearing the table.
		/// </summary>
		private void RecordBattleEvents () {
			RecordBattleEvent (EventID.EID_LoadNextWaveEnemy, LoadNextWaveEnemy);
			RecordBattleEvent (EventID.EID_HeroSkill, OnEvent_HeroSkill);
			RecordBattleEvent (EventID.EID_ReinForce, OnReinForce);
		}

		private void ClearBattleEvent () {
			if ( eventDic != null ) {
				eventDic.Clear ();
			}
		}

		/// <summary>
		/// Rejects a second registration for the same id with a warning and keeps the first, which
		/// is why ReleaseAllEventHandle clears the table before re-recording.
		/// </summary>
		private void RecordBattleEvent (int eventId, Void_EventDataBase data) {
			if ( eventDic == null ) {
				eventDic = new Dictionary<int, Void_EventDataBase>();
			}
			if ( eventDic.ContainsKey (eventId) ) {
				Logger.LogWarning (" duplicate eventId add to battlEventList! eventId:" + eventId.ToString());
				return;
			}
			eventDic.Add (eventId, data);
		}

		/// <summary>
		/// An id with no entry, or with a null handler, is dropped without any message.
		/// </summary>
		private void ExecuteEvent (EventDataBase data) {
			int eid = data.Id;
			if ( eventDic.ContainsKey (eid) && eventDic [eid] != null ) {
				eventDic [eid].Invoke (data);
			}
		}

		/// <summary>
		/// Queues an event id only once. While an id is already queued, later events with that id
		/// are ignored, so the first data received is the one replayed.
		/// </summary>
		private void ReceivePendingEvent (EventDataBase data) {
			if ( !pendingQueue.Contains (data.Id) ) {
				pendingQueue.Add (data.Id);
				if ( !pendingBattleEvent.ContainsKey (data.Id) )
					pendingBattleEvent.Add (data.Id, data);
				else
					pendingBattleEvent [data.Id] = data;
			}
		}

		/// <summary>
		/// Copies and clears the queue before replaying, because a replayed handler may queue
		/// again. ClearPendingEvent then empties both the queue and the data map, so anything
		/// queued during the replay is discarded.
		/// </summary>
		private void ExecutePendingEvent () {
			if ( pendingQueue == null || 0 >= pendingQueue.Count || pendingBattleEvent == null || 0 >= pendingBattleEvent.Count ) {
				Logger.LogMsg ("No pendingBattle Event!");
				return;
			}
			List<int> curEvents = new List<int>();
			curEvents.AddRange (pendingQueue.GetRange (0, pendingQueue.Count));
			pendingQueue.Clear ();
			for ( int i = 0, iMax = curEvents.Count; i < iMax; i++ ) {
				if ( pendingBattleEvent.ContainsKey (curEvents [i]) ) {
					ExecuteEvent (pendingBattleEvent [curEvents [i]]);
				}
			}
			ClearPendingEvent ();
		}

		private void ClearPendingEvent () {
			if ( pendingBattleEvent != null )
				pendingBattleEvent.Clear ();
			if ( pendingQueue != null )
				pendingQueue.Clear ();
		}

		/// <summary>
		/// Points every handler except eventId at ReceivePendingEvent. For example, during
		/// LoadNextWaveEnemy, hero skill and reinforce events are queued while wave events still
		/// reach LoadNextWaveEnemy. The keys are copied first so the dictionary is not enumerated
		/// while its values are being assigned.
		/// </summary>
		private void ReserveAllEventHandle (int eventId) {
			List<int> eventList = new List<int>(this.eventDic.Keys);
			for ( int i = 0, iMax = eventList.Count; i < iMax; i++ ) {
				if ( eventList [i] != eventId )
					eventDic [eventList [i]] = ReceivePendingEvent;
			}
		}

		/// <summary>
		/// Restores the real handlers; OnNewEnemyAppearEnd calls this before replaying the queue so
		/// the replayed events reach them.
		/// </summary>
		private void ReleaseAllEventHandle () {
			ClearBattleEvent ();
			RecordBattleEvents ();
		}

		#endregion




		#region  GetBattle Role

		/// <summary>
		/// Replaces the stored hero only on a strictly higher combat value, so a tie keeps the
		/// first hero. For example, stored -1 and combat 500 replaces it, then a later 500 does
		/// not.
		/// </summary>
		public void SetMaxCombatRoleId (EPlayerSide side, int combat, int heroId) {
			int oldCombat = SuperHeroCombat [(int)side];
			if ( combat > oldCombat ) {
				SuperHeroCombat [(int)side] = combat;
				SuperHeroId [(int)side] = heroId;
			}
		}

		/// <summary>
		/// Any side other than ePlayerA, including ePlayerCount, gets the enemy dictionary.
		/// </summary>
		public Dictionary<int, RoleData> GetBattleRoleDic (EPlayerSide side) {
			if ( side == EPlayerSide.ePlayerA ) {
				return playerRoleDic;
			}
			return enemyRoleDic;
		}

		/// <summary>
		/// Dott stages return the activity's form list itself. Other stages return a new SortedList
		/// copied from the form dictionary, ordered by key, or null after an assert when formId is
		/// unknown.
		/// </summary>
		public SortedList GetBattleFormDic (int formId) {
			if ( stageType == ELevelType.eDott ) {
				return LocalUserData.GetInstance ().GameActInstance.GetDottForms ();
			} else if ( !LocalUserData.GetInstance ().formDatasDic.ContainsKey (formId) ) {
				Logger.Assert (false, "LocalUserData.GetInstance ().formDatasDic don't Contains --building-- key :)" + formId);
				return null;
			}
			return new SortedList (LocalUserData.GetInstance ().formDatasDic [formId]);
		}

		#endregion

		#region Event

		/// <summary>
		/// 记录Player造成的所有伤害
		/// </summary>
		/// <param name="eData">E data.</param>
		public void OnNormalAttacked (EventDataBase eData) {
			// The explicit cast throws if another event type arrives on this id. Only attackers
			// not on side B add to the total. In world boss stages the total, truncated to int,
			// becomes OnceAttackDamage, which SendWorldBossFightEnd later reports, and a killer
			// flag raises EID_LegionKillerAttack, which OnWorldBossPlay listens for.
			Event_NormalAttacked data = (Event_NormalAttacked)eData; 
			IActor attack = data.AttackActor;
			if ( attack == null ) {
				return;
			} else if ( attack.GetActorPlayerSide () == EPlayerSide.ePlayerB ) {
				return;
			} else {
				PlayerDamageRecord += data.Damage;
				if ( this.stageType == ELevelType.eWorldBoss ) {
					LocalUserData.GetInstance ().GameActInstance.OnceAttackDamage = (int)PlayerDamageRecord;
				}
				if ( LocalUserData.GetInstance ().GameActInstance.IsKiller ) {
					IEventFactory.GetInstance ().SendEvent (new EventDataBase (EventID.EID_LegionKillerAttack));
				}
			}
		}

		private void OnActorAttack (EventDataBase eData) {
			// The explicit cast throws on a mismatched type, so the null check only catches a null
			// event; both attack events feed NeedToAddEnergy.
			Event_ActorAttack ea = (Event_ActorAttack)eData;
			if ( null == ea ) {
				return;
			}
			NeedToAddEnergy (ea);
		}

		private void OnActorBeAttacked (EventDataBase eData) {
			// Passed where an Event_ActorAttack is expected, so this type derives from it;
			// NeedToAddEnergy tells the two apart by exact runtime type.
			Event_ActorBeAttacked eb = (Event_ActorBeAttacked)eData;
			if ( null == eb ) {
				return;
			}
			NeedToAddEnergy (eb);
		}

		#endregion

		#region OperateBattle

		public bool IsEnableUserInput (bool force = false) {
			// Only the eAuto1 play model blocks input; every other model allows it.
			if ( this.GetPlayModel () == EPlayerPlayModel.eAuto1 ) {
				return false;
			}
			return true;
		}

		public bool EnableChangePlayModel (bool showMsg) {
			// Arena and rob stages always lock the mode. Elsewhere the eFightUp2 feature must be
			// unlocked, and showMsg decides whether the lock message or the unlock hint is shown.
			if ( stageType == ELevelType.ePvpArena || stageType == ELevelType.eRob ) {
				if ( showMsg ) {
					ErrorMessageBox.GetInstance ().MsgBox (ELogicErrorCode.ePlayModeLockedInArena, null);
				}
				return false;
			}
			if (! UICommonUtil.UnlockNewFeature (EHomeFeature.eFightUp2, showMsg) ) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Defers the actual skill use to a short one-shot timer and records which side asked.
		/// Requests from both sides before it fires merge into 2. Each call starts its own timer:
		/// the first one to fire handles the request and resets the marker to -1, and later ones
		/// find -1 and do nothing.
		/// </summary>
		public void AutoUseSkill (EPlayerSide side, bool isForStory = false) {
			int skillId = -1;
			TimerFactory.GetInstance ().CreateAndStart (1, AutoUseSkill, out skillId, false, false, true);
			if ( curFrameAutoPlayer == -1 ) {
				curFrameAutoPlayer = (int)side;
			} 
			else if ( curFrameAutoPlayer != (int)side ){
				curFrameAutoPlayer = 2;
			}
		}

		/// <summary>
		/// Timer callback. Fires the recorded side's skill machine, or both for 2, then clears the
		/// marker.
		/// </summary>
		private void AutoUseSkill () {
			if ( curFrameAutoPlayer == 0 ) {
				GetSkillMachine (EPlayerSide.ePlayerA).UseSkill (false);
			} 
			else if ( curFrameAutoPlayer == 1 ) {
				GetSkillMachine (EPlayerSide.ePlayerB).UseSkill (false);
			} 
			else if ( curFrameAutoPlayer == 2 ) {
				GetSkillMachine (EPlayerSide.ePlayerA).UseSkill (false);
				GetSkillMachine (EPlayerSide.ePlayerB).UseSkill (false);
			}
			curFrameAutoPlayer = -1;
		}

		public void SetBossLegionId (EPlayerSide side, int legionId) {
			// Only side B's boss legion is remembered; a side A id is ignored.
			switch ( side ) {
			case EPlayerSide.ePlayerA:
				break;
			case EPlayerSide.ePlayerB:
				BossLegionId_B = legionId;
				break;
			default:
				break;
			}
		}

		public void SetBuildingLegionId (EPlayerSide side, int legionId) {
			switch ( side ) {
			case EPlayerSide.ePlayerA:
				TowerLegionId_A = legionId;
				break;
			case EPlayerSide.ePlayerB:
				TowerLegionId_B = legionId;
				break;
			default:
				break;
			}
		}

		public ILegion GetShowTimeLegion () {
			return StageBattleFactory.GetCurStageBattle ().GetLegionById (mMainBloodSide, mMainBloodLegionId);
		}

		/// <summary>
		/// Returns null unless the main legion exists in the side's data dictionary, is live in the
		/// stage battle and has a hero actor.
		/// </summary>
		public GameObject GetShowTimeCenterGo () {
			Dictionary<int, BattleLegionData> legionDataDic = BattleData.GetInstance ().GetLegionDataDic (mMainBloodSide);
			if ( legionDataDic == null )
				return null;
			if (! legionDataDic.ContainsKey (mMainBloodLegionId) )
				return null;
			ILegion showTimeLegion = null;
			if ( (showTimeLegion = GetShowTimeLegion ()) == null )
				return null;
			return showTimeLegion.GetHeroActor () == null ? null : showTimeLegion.GetHeroActor ().GetGameObject ();
		}

		public void OnLoadActorEnd () {
			// Chooses the main health bar legion. Kill-boss stages use the enemy boss. Attack
			// stages prefer the enemy tower, fall back to the boss, and keep the previous id if
			// neither exists in the stage battle. Defense and dott stages use the player's own
			// tower.
			switch ( goalType ) {
			case EGoal.eKillBoss:
				mMainBloodSide = EPlayerSide.ePlayerB;
				mMainBloodLegionId = BossLegionId_B;
				break;
			case EGoal.eAttack:
				mMainBloodSide = EPlayerSide.ePlayerB;
				if ( StageBattleFactory.GetCurStageBattle ().GetLegionById (mMainBloodSide, TowerLegionId_B) != null )
					mMainBloodLegionId = TowerLegionId_B;
				else if ( StageBattleFactory.GetCurStageBattle ().GetLegionById (mMainBloodSide, BossLegionId_B) != null )
					mMainBloodLegionId = BossLegionId_B;
				break;
			case EGoal.eDefense:
			case EGoal.eDott:
				mMainBloodSide = EPlayerSide.ePlayerA;
				mMainBloodLegionId = TowerLegionId_A;
				break;
			default:
				Debug.LogWarning ("BattleData OnLoadActorEnd not found case for type:" + goalType.ToString());
				break;
			}
		}

		public void Play () {
			// One-second repeating data timer; OnTimerCb turns its ticks into whole elapsed
			// intervals.
			CreateDataTimer (1000);
			BattleRecordTimeStart (true);// call recording time cmd
			// Energy is enabled before FreshEnergy runs, because ChangeEnergy ignores disabled
			// sides.
			EnalbeUpdateEnergy (EPlayerSide.ePlayerA, true);
			EnalbeUpdateEnergy (EPlayerSide.ePlayerB, true);

			GetSkillMachine (EPlayerSide.ePlayerA).Start ();
			GetSkillMachine (EPlayerSide.ePlayerB).Start ();

			IsTeamSkillDone = false;
			IsEnemyTeamSkillDone = false;

			// Team skill machines are rebuilt on every Play with the current team skill ids and
			// started unpaused.
			this.playerTSkill = new TeamSkillMachine (EPlayerSide.ePlayerA, this.PlayerTeamSkillID);
			this.enemyTSkill = new TeamSkillMachine (EPlayerSide.ePlayerB, this.EnemyTeamSkillID);

			this.playerTSkill.Start ();
			this.enemyTSkill.Start ();
			// Arena disables team dragging and root UI input until BattleEnd re-enables it, rob
			// disables all input, world boss starts listening for the killing blow, and other
			// stages remove the enable pan.
			if ( stageType == ELevelType.ePvpArena ) {
				StageBattleFactory.GetCurStageBattle ().EnableDragTeam (false);
				StageBattleFactory.GetCurStageBattle ().EnableUserInput (true);
				GUIFrameMgrFactory.GetInstance ().EnableUIInput (false, EUIRootType.eUIRoot);
			} else if ( stageType == ELevelType.eRob ) {
				StageBattleFactory.GetCurStageBattle ().EnableAllInput (false);
			} else if ( stageType == ELevelType.eWorldBoss ) {
				OnWorldBossPlay ();
			} else {
				StageBattleFactory.GetCurStageBattle ().DestroyEnablePan ();
			}
			// Each call adds another subscription, so a second Play on the same instance would
			// handle each ground click twice.
			StageBattleFactory.GetCurStageBattle ().onClickGround += OnOnePointClick;

			this.curEnemyWave++;
			FreshEnergy ();
			// Legion skill data is created before passive skills start, and FreshEnergy runs
			// before both, so dott energy is restored from saved state first.
			CreateLegionSkillData (this.legionDataDic, EPlayerSide.ePlayerA);
			CreateLegionSkillData (this.enemyLegionDataDic, EPlayerSide.ePlayerB);
			StartPassiveSkill (this.legionDataDic, EPlayerSide.ePlayerA);
			StartPassiveSkill (this.enemyLegionDataDic, EPlayerSide.ePlayerB);
			StartRecord ();
		}

		/// <summary>
		/// Builds two SkillCommonData per legion record, one for the active skill and one for the
		/// normal attack. Each is handed to SkillFactory with the live legion from the stage battle
		/// and stored on the record; null records are skipped.
		/// </summary>
		private void CreateLegionSkillData (Dictionary<int, BattleLegionData> dataDic, EPlayerSide side) {
			SkillCommonData skillData = null;
			if ( dataDic != null ) {
				foreach ( KeyValuePair<int, BattleLegionData> kv in dataDic ) {
					if ( kv.Value == null ) {
						continue;
					}
					skillData = new SkillCommonData ();
					skillData.data = kv.Value.skillData;
					if ( kv.Value.roleData != null )
						skillData.heroInfo = kv.Value.roleData.roleHeroInfo;
					skillData.heroLegion = StageBattleFactory.GetCurStageBattle ().GetLegionById (side, kv.Key);
					skillData.side = (int)side;
					SkillFactory.GetInstance ().CreateHeroSkill_2_0 (skillData);
					kv.Value.skillCommonData = skillData;

					skillData = new SkillCommonData ();
					skillData.data = kv.Value.normalAttackSkillData;
					if ( kv.Value.roleData != null )
						skillData.heroInfo = kv.Value.roleData.roleHeroInfo;
					skillData.heroLegion = StageBattleFactory.GetCurStageBattle ().GetLegionById (side, kv.Key);
					skillData.side = (int)side;
					SkillFactory.GetInstance ().CreateHeroSkill_2_0 (skillData);
					kv.Value.normalCommonData = skillData;
				}
			}
		}

		/// <summary>
		/// Team skills are always built at level 1, with no hero legion or hero info.
		/// </summary>
		private SkillCommonData CreateTeamSkillCommonData (EPlayerSide side, int skillId) {
			SkillCommonData commonData = new SkillCommonData ();
			commonData.data = Formula_cs.GetActiveSkillByIDAndStar(skillId, 1);
			commonData.side = (int)side;
			SkillFactory.GetInstance ().CreateHeroSkill_2_0 (commonData);
			return commonData;
		}

		/// <summary>
		/// Rebuilds this side's passive table from scratch for living legions that have a hero
		/// team. Building legions may add their second skill when it meets the table condition
		/// below, then every role adds skills three to five when unlocked at the hero team's card
		/// level. PVE cards use their stored skill levels, and other cards use level 1. Each skill
		/// is created, started, and its id stored at the slot matching its position in the list.
		/// </summary>
		private void StartPassiveSkill (Dictionary<int, BattleLegionData> dataDic, EPlayerSide side) {
			if ( dataDic == null )
				return;
			Dictionary<int, int[]> skillDic = side == EPlayerSide.ePlayerA ? sideAPassiveSkill : sideBPassiveSkill;
			if ( skillDic != null ) {
				skillDic.Clear ();
			}
			skill_active_info_data_Extend skillData = null;
			Legion legion = null;
			List<skill_active_info_data_Extend> skillList = new List<skill_active_info_data_Extend>();
			foreach ( KeyValuePair<int, BattleLegionData> kv in dataDic ) {
				if ( kv.Value == null )
					continue;

				legion = StageBattleFactory.GetCurStageBattle ().GetLegionById (side, kv.Key);
				if ( legion == null || legion.HeroTeam == null || legion.IsAlive () == false ) {
					continue;
				}
				if ( kv.Value.roleData != null ) {
					int lv = legion.HeroTeam.GetCardLevel ();
					bool[] isUnLock = Formula_cs.IsSkillUnlock (kv.Value.roleData, lv);

					if ( legion.teamType == ETeamType.eBuilding ) {
						skillData = Formula_cs.GetActiveSkillByIDAndStar (kv.Value.roleData.roleHeroInfo.skill_id2, 1);
						if ( null != skillData ) {
							// The building's second skill counts as passive only when one of these
							// two table values matches.
							if ( 999 == skillData.status_duration || skillData.status_effect == 23 ) {
								skillList.Add (skillData);
							}
						}
						if ( !skillDic.ContainsKey (kv.Key) )
							skillDic.Add (kv.Key, new int[ 5 ]);
					} else {
						if ( skillDic.ContainsKey (kv.Key) )
							continue;
						skillDic.Add (kv.Key, new int[ 5 ]);
					}

					// A card with card list data uses its own skill levels; otherwise level 1 is
					// used.
					bool IsCardFromPve = kv.Value != null && kv.Value.roleData != null && null != kv.Value.roleData.cardListData;

					if ( isUnLock [2] ) { //skill_id3
						skillData = Formula_cs.GetActiveSkillByIDAndStar (kv.Value.roleData.roleHeroInfo.skill_id3,
							IsCardFromPve ? kv.Value.roleData.cardListData.skill3_level : 1);
						skillList.Add (skillData);
					}
					if ( isUnLock [3] ) {
						skillData = Formula_cs.GetActiveSkillByIDAndStar (kv.Value.roleData.roleHeroInfo.skill_id4,
							IsCardFromPve ? kv.Value.roleData.cardListData.skill4_level : 1);
						skillList.Add (skillData);
					}
					if ( isUnLock [4] ) {
						skillData = Formula_cs.GetActiveSkillByIDAndStar (kv.Value.roleData.roleHeroInfo.skill_id5,
							IsCardFromPve ? kv.Value.roleData.cardListData.skill5_level : 1);
						skillList.Add (skillData);
					}
				}

				for ( int i = 0, iMax = skillList.Count; i < iMax; i++ ) {
					if ( skillList [i] == null || skillList [i].id == EmptySkillID )
						continue;
					SkillCommonData skill_tmc = new SkillCommonData();
					skill_tmc.data = skillList [i];
					skill_tmc.side = (int)side;
					skill_tmc.heroLegion = legion;
					if ( kv.Value.roleData != null ) {
						skill_tmc.heroInfo = kv.Value.roleData.roleHeroInfo;
					}
					// Side A skills with these two table values are also kept so that
					// CurRoleAllDead can restart them against a newly loaded enemy wave.
					if ( side == EPlayerSide.ePlayerA && skill_tmc.data.status_target == 2 && 999 == skill_tmc.data.status_duration ) {
						if ( this.sideAPsvSkillForBList == null ) {
							this.sideAPsvSkillForBList = new List<SkillCommonData>();
						}
						if ( !this.sideAPsvSkillForBList.Contains (skill_tmc) ) {
							this.sideAPsvSkillForBList.Add (skill_tmc);
						}
					}
					SkillFactory.GetInstance ().CreateHeroSkill_2_0 (skill_tmc);
					if ( skill_tmc != null ) {
						int passiveId = skill_tmc.id;
						SkillFactory.GetInstance ().Start_2_0 (passiveId);
						// At most four skills reach this loop (the building's second skill plus
						// skills three to five), so index i stays inside the five-slot array.
						// Example: a building with its second skill qualifying and skills three
						// and four unlocked fills slots 0, 1 and 2.
						skillDic [kv.Key] [i] = passiveId;
					}
				}
				skillList.Clear ();
			}
		}

		public void InitPlayerPlayModel () {
			// Uses the mode saved for this stage type; StopAll saves the current one back.
			SwitchPlayModel (LocalUserData.GetInstance ().battleDataCommon.GetPlayModelByStageType (this.stageType));
		}

		public void BattleEnd () {
			// Stops the clock (pausing it first), disables energy on both sides and removes the
			// tower energy timer, and freezes the battle-time count. Arena and rob then restore
			// the root UI input that Play disabled.
			StopDataTimer ();	// 停用战斗时间计算
			StopEnergy ();	// 停用战斗能量恢复
			StopBattleTimeRecord ();	// call stop recording time cmd

			if ( stageType == ELevelType.ePvpArena || stageType == ELevelType.eRob ) {
				GUIFrameMgrFactory.GetInstance ().EnableUIInput (true, EUIRootType.eUIRoot);
			}
		}

		public void Quit () {
			BattleEnd ();
		}

		#endregion

		#region Team

		/// <summary>
		/// Replaces any existing role and resets the legion record to a fresh BattleLegionData,
		/// dropping earlier skill data for that slot. It then clears the old legion from the stage
		/// and spawns the new one built by RoleDataToTeamDatas.
		/// </summary>
		public void AddNewBattleTeam (RoleData newRd, RoleData oldRd, int btnId, int formId, NeedForRole curStage) {
			if ( this.playerRoleDic.ContainsKey (btnId) ) {
				this.playerRoleDic [btnId] = newRd;
			} else {
				this.playerRoleDic.Add (btnId, newRd);
			}

			if ( this.mLegionDataDic.ContainsKey (btnId) ) {
				this.mLegionDataDic [btnId] = new BattleLegionData (btnId);
			} else {
				this.mLegionDataDic.Add (btnId, new BattleLegionData (btnId));
			}

			curStage.ClearLegionById (EPlayerSide.ePlayerA, btnId);
			curStage.AddNewLegion (EPlayerSide.ePlayerA, GetInstance ().RoleDataToTeamDatas (newRd, btnId), Vector3.zero, Vector3.zero);
		}

		public void RemoveBattleTeam (int legionId, NeedForRole curStage) {
			RemoveBattleTeam (legionId);
			curStage.ClearLegionById (EPlayerSide.ePlayerA, legionId);
		}

		public void RemoveBattleTeam (int legionId) {
			// Nothing is removed when the role entry is missing or null; in that case the legion
			// record, if any, is also left in place.
			if ( playerRoleDic == null || !playerRoleDic.ContainsKey (legionId) || playerRoleDic [legionId] == null ) {
				return;
			}
			playerRoleDic.Remove (legionId);
			if ( mLegionDataDic != null && mLegionDataDic.ContainsKey (legionId) ) {
				mLegionDataDic.Remove (legionId);
			}
		}

		/// <summary>
		/// Only side A is handled. The building entry under BUILD_TEAMGROUP_ID is put back unless
		/// clearBuilding is set, and the side A skill machine is dropped so GetSkillMachine builds
		/// a new one.
		/// </summary>
		public void ClearAllTeam (EPlayerSide side, bool clearBuilding = false) {
			if ( side == EPlayerSide.ePlayerA ) {
				RoleData rd = playerRoleDic.ContainsKey (BattleDataConst.BUILD_TEAMGROUP_ID) ? playerRoleDic [BattleDataConst.BUILD_TEAMGROUP_ID] : null;
				BattleLegionData legionRecord = mLegionDataDic.ContainsKey (BattleDataConst.BUILD_TEAMGROUP_ID) ? mLegionDataDic [BattleDataConst.BUILD_TEAMGROUP_ID] : null;
				playerRoleDic.Clear ();
				mLegionDataDic.Clear ();
				if ( !clearBuilding ) {
					if ( rd != null ) {
						playerRoleDic.Add (BattleDataConst.BUILD_TEAMGROUP_ID, rd);
					}
					if ( legionRecord != null ) {
						mLegionDataDic.Add (BattleDataConst.BUILD_TEAMGROUP_ID, legionRecord);
					}
				}
				playerASkillMachine = null;
			}
		}

		public Dictionary<int, FormListData> GetPlayerFormDic (int formId) {
			// Returns the live dictionary from LocalUserData rather than a copy, unlike
			// GetBattleFormDic.
			if ( !LocalUserData.GetInstance ().formDatasDic.ContainsKey (formId) ) {
				Logger.LogWarning ("Error:LocalUserData.GetInstance ().formDatasDic not Contains Key ;key=" + formId);
				return null;
			}
			return LocalUserData.GetInstance ().formDatasDic [formId];
		}
		#endregion

		#region Destroy_Refresh
		public void StopAll () {
			// Saves the current play model for this stage type before stopping the clock and
			// energy. Unlike BattleEnd, it does not stop battle-time recording or restore UI
			// input.
			LocalUserData.GetInstance ().battleDataCommon.RecordPlayModel (this.stageType, this.mPlayModel);
			StopDataTimer ();
			StopEnergy ();
		}

		/// <summary>
		/// DestroyData clears per-battle state and UnRegisterBattleEvent detaches handlers; after
		/// DestroyInstance the next GetInstance returns a new object, although this one still runs
		/// StopRecord.
		/// </summary>
		public void Destroy () {
			DestroyData ();
			UnRegisterBattleEvent ();
			DestroyInstance ();
			StopRecord ();
		}

		/// <summary>
		/// Resets per-battle state while keeping stage info, team skill ids, reinforcement data and
		/// neutral ids, which ReFresh relies on for Next and Again. Because the events are nulled
		/// first, ClearTime's callback does not fire. ClearEnergy removes only the side entries, so
		/// the inner initial-energy dictionaries keep their values for the next InitData.
		/// </summary>
		private void DestroyData () {
			onMemberChangeCb = null;
			onCombtChangeCb = null;
			onTowerBloodChange = null;
			onHeroBloodChange = null;
			onFreshEnergy = null;
			onUpdateEnergy = null;
			onTimerChangeCb = null;
			onTeamDieCb = null;
			onLegionDie = null;
			onCombtLeftCb = null;
			onAutoPlay = null;
			onLegionCreateCb = null;
			onPrepareClickBtn = null;
			onReliefTroopOk = null;
			onSoldierBloodChange = null;
			onUserGetNewCardCb = null;
			reliefTroop = false;
			playerASkillMachine = null;
			playerBSkillMachine = null;
			if ( playerTSkill != null ) {
				playerTSkill.Stop ();
				playerTSkill = null;
			}
			if ( enemyTSkill != null ) {
				enemyTSkill.Stop ();
				enemyTSkill = null;
			}
			dropItemInfo = null;
			mDieLegionList [0].Clear ();
			mDieLegionList [1].Clear ();
			dataTimer.Stop (DataTimerId);
			dataTimer.Remove (DataTimerId);
			ClearTime ();
			ClearEnergy ();
			ClearBattleTime ();
			curEnemyWave = 0;
			mLegionDataDic.Clear ();
			mEnemyLegionDataDic.Clear ();
			playerRoleDic.Clear ();
			enemyRoleDic.Clear ();
			sideAPassiveSkill.Clear ();
			sideBPassiveSkill.Clear ();
		}

		private void DestroyInstance () {
			dataInstance = null;
		}

		public void ReFresh (string msg) {
			// Both accepted messages perform the same reset; any other string only asserts.
			switch ( msg ) {
			case "Next":
				ReFreshForNext ();
				break;
			case "Again":
				ReFreshForAgain ();
				break;
			default:
				Logger.Assert (false, "no method for msg > " + msg);
				break;
			}

		}

		private void ReFreshForNext () {
			DestroyData ();
		}

		private void ReFreshForAgain () {
			DestroyData ();
		}

		#endregion

		#region Member、Hero
		public void SetMemberCountChange (EPlayerSide side, int d) {
			// Subtracts d, so a positive d is a loss; listeners receive d rather than the new
			// total.
			memberCount [(int)side] -= d;
			if ( onMemberChangeCb != null ) {
				onMemberChangeCb (side, d);
			}
		}

		/// <summary>
		/// Replaces any existing record. Skill levels come from the card, so tempRd must carry card
		/// list data.
		/// </summary>
		public void AddPlayerLegion (int legionId, RoleData tempRd) {
			if ( tempRd == null ) {
				Logger.LogWarning ("AddPlayerLegion ");
				return;
			}
			if ( this.mLegionDataDic.ContainsKey (legionId) ) {
				this.mLegionDataDic.Remove (legionId);
			}
			BattleLegionData legionData = new BattleLegionData (legionId);
			this.mLegionDataDic.Add (legionId, legionData);
			legionData.IsAlive = true;
			legionData.mFightState = EFightState.eOffense;
			legionData.skillData = Formula_cs.GetActiveSkillByIDAndStar (tempRd.roleHeroInfo.skill_id2, tempRd.cardListData.skill2_level);
			legionData.normalAttackSkillData = Formula_cs.GetActiveSkillByIDAndStar (tempRd.roleHeroInfo.skill_id1, tempRd.cardListData.skill1_level);
			legionData.roleData = tempRd;
		}

		public void InitEnemyRoleDic () {
			// Replaces the enemy role dictionary. The assert returns its condition, which stops
			// the method when the result is null.
			this.enemyRoleDic = GetAllEnemyRoleDataDic ();
			if ( !Logger.Assert (null != enemyRoleDic, "error! GetAllEnemyRoleDataDic return null!" ) ) {
				return;
			}
			BattleLegionData legionData = null;
			role_info_data roleInfo = null;
			int skillId = 0;
			// Existing enemy legion records are reused and refreshed, new ones are added, and
			// roles whose hero id has no role info are skipped.
			foreach ( KeyValuePair<int, RoleData> kv in enemyRoleDic ) {
				if ( kv.Value == null ) {
					continue;
				}
				roleInfo = Formula_cs.GetRoleInfo (kv.Value.cardListData.hero_id);
				if ( null == roleInfo ) {
					continue;
				}
				skillId = roleInfo.skill_id2;
				if ( this.mEnemyLegionDataDic.ContainsKey (kv.Key) ) {
					legionData = this.mEnemyLegionDataDic [kv.Key];
				} else {
					legionData = new BattleLegionData (kv.Key);
					this.mEnemyLegionDataDic.Add (kv.Key, legionData);
				}
				legionData.IsAlive = true;
				legionData.skillData = Formula_cs.GetActiveSkillByIDAndStar (skillId, kv.Value.cardListData.skill2_level);
				legionData.normalAttackSkillData = Formula_cs.GetActiveSkillByIDAndStar (roleInfo.skill_id1, kv.Value.cardListData.skill1_level);
				legionData.roleData = kv.Value;
			}
		}

		public void SetBloodChange (EPlayerSide side, ETeamType teamType, int roleType, int legionId, float cutHp) {
			Dictionary<int, BattleLegionData> mLegionDataDic = GetLegionDataDic (side);
			float curHp = 0f;
			float totalHp = 0f;
			if ( mLegionDataDic.ContainsKey (legionId) ) {
				// Throws if roleType has no team entry for a known legion. When the legion is
				// unknown, both values stay 0 and the callbacks below still fire with zeros.
				curHp = mLegionDataDic [legionId].mTeamsDic [roleType].CurHp;
				totalHp = mLegionDataDic [legionId].mTeamsDic [roleType].TotalHp;
				// The main legion event carries the values from before this hit.
				if ( legionId == mMainBloodLegionId && mMainBloodSide == side ) {
					IEventFactory.GetInstance ().SendEvent (
						new Event_BattleMainLegionInfo (
							new Event_BattleMainLegionInfo.ChangeData (totalHp, curHp, cutHp, false, true),
							null
					)
					);
				}
				// Damage is truncated to int before subtracting, then the result is clamped at 0.
				// For example, 100 HP hit for 12.7 leaves 88.
				curHp -= (int)cutHp;
				if ( curHp < 0 )
					curHp = 0f;
				mLegionDataDic [legionId].mTeamsDic [roleType].CurHp = curHp;
			}
			switch ( teamType ) {
			case ETeamType.eBuilding:
				if ( onTowerBloodChange != null ) {
					onTowerBloodChange (side, curHp, totalHp);
				}
				break;
			case ETeamType.eHero:
				if ( onHeroBloodChange != null ) {
					onHeroBloodChange (side, legionId, roleType, curHp, totalHp);
				}
				if ( totalHp == 0f ) {
					Logger.LogWarning ("DataError totalHp is Null!");
				} else {
					// Sends the team skill warning on every hit at or below 80 percent; for
					// example, 800 of 1000 gives 0.8 and sends it.
					float perHpOfHero = curHp / totalHp;
					if ( 0.8f >= perHpOfHero ) {
						IEventFactory.GetInstance ().SendEvent (
							new Event_TeamSkillWait (side, EventID.EID_TeamSkillAbleForWarn)
						);
					}
				}
				break;
			case ETeamType.eSoldier:
				// Soldier teams are only marked alive here, never dead; OnDead handles death.
				if ( 0 < curHp ) {
					mLegionDataDic [legionId].mTeamsDic [roleType].IsAlive = true;
				}
				if ( onSoldierBloodChange != null ) {
					onSoldierBloodChange (side, legionId, roleType, curHp, totalHp);
				}
				break;
			default:
				Logger.Assert (false, "No case for TeamType " + teamType.ToString());
				break;
			}
		}

		/// <summary>
		/// Returns 0 when the legion or its total property is missing.
		/// </summary>
		private float GetLegionTotalHpReciprocal (EPlayerSide side, int legionId) {
			Legion legion = StageBattleFactory.GetCurStageBattle ().GetLegionById (side, legionId);
			if ( legion == null || legion.GetMyTotalPro () == null ) {
				return 0;
			}
			return legion.GetMyTotalPro ().maxHpReciprocal;
		}

		/// <summary>
		/// maxSize is applied only on the enemy path.
		/// </summary>
		public Dictionary<int, RoleData> GetRoleDataList (EPlayerSide side, int maxSize = -1) {
			if ( side == EPlayerSide.ePlayerA ) {
				return GetPlayerRoleDataDic (maxSize);
			} else {
				return GetEnemyRoleDataDic (maxSize); 
			}
		}

		/// <summary>
		/// Keeps only keys from eCount1 to eCount5 and renumbers them from eCount1 in enumeration
		/// order, so gaps close up.
		/// </summary>
		private Dictionary<int, RoleData> GetPlayerRoleDataDic (int maxSize = -1) {
			Dictionary<int, RoleData> dic = new Dictionary<int, RoleData>();
			if ( playerRoleDic != null ) {
				int temCount = (int)CountToId.eCount1;
				foreach ( KeyValuePair<int, RoleData> kv in playerRoleDic ) {
					if ( kv.Key >= (int)CountToId.eCount1 && kv.Key <= (int)CountToId.eCount5 ) {
						dic.Add (temCount++, kv.Value);
					}
				}
			}
			return dic;
		}

		/// <summary>
		/// Renumbers from 1, skipping null roles and hero id 0. Returns null for a null or empty
		/// source and trims the result when maxSize is 0 or more.
		/// </summary>
		public Dictionary<int, RoleData> GetEnemyRoleDataDic (int maxSize = -1) {
			if ( this.enemyRoleDic != null && 0 < this.enemyRoleDic.Count ) {
				int count = 0;
				Dictionary<int, RoleData> tempDic = new Dictionary<int, RoleData>();
				foreach ( KeyValuePair<int, RoleData> kv in enemyRoleDic ) {
					if ( kv.Value != null && 0 != kv.Value.cardListData.hero_id ) {
						tempDic.Add (++count, kv.Value);
					}
				}
				if ( 0 <= maxSize ) {
					CheckMaxSize (maxSize, ref tempDic);
				}
				return tempDic;
			}
			return null;
		}

		/// <summary>
		/// Removes the keys that come last in enumeration until size remain; for example, five
		/// entries and size 3 removes the fourth and fifth keys. A size of 0 or less clears
		/// everything.
		/// </summary>
		public void CheckMaxSize (int size, ref Dictionary<int, RoleData> rdDic) {
			if ( rdDic == null ) {
				Logger.Assert (false, " CheckMaxSize rdDic is Null! ");
				return;
			}
			if ( 0 >= size ) {
				rdDic.Clear ();
				return;
			}
			if ( size >= rdDic.Count )
				return;
			List<int> idList = new List<int>(rdDic.Keys);
			for ( int i = (rdDic.Count - 1); i >= size; i-- ) {
				int key = idList [i];
				rdDic.Remove (key);
			}
		}

		public Dictionary<int, RoleData> GetAllEnemyRoleDataDic () {
			if ( null != this.enemyRoleDic && 0 > enemyRoleDic.Count ) {
				return this.enemyRoleDic;
			}
			// PVP-type stages read PVP card data; PVE, activity, dott and world boss stages read
			// the PVE form list of PveLevelID.
			switch ( this.stageType ) {
			case ELevelType.ePvpLevel:
			case ELevelType.ePvpArena:
			case ELevelType.eRob:
				return GetPvpEnmeyRoleDataDic ();
			case ELevelType.ePveLevel:
			case ELevelType.ePveMBoss:
			case ELevelType.ePveLBoss:
			case ELevelType.ePveActivity:
			case ELevelType.eDott:
			case ELevelType.eWorldBoss:
				return GetPveEnemyRoleDataDic ();
			default:
				Logger.Assert (false, "No case For StageType : " + stageType.ToString() + " in GetEnemyRoleDataList");
				break;
			}
			return null;
		}


		/// <summary>
		/// Falls back to PVE data when no PVP roles are loaded. Form entries whose card id has no
		/// PVP role are skipped, and the kept ones are numbered from 1.
		/// </summary>
		private Dictionary<int, RoleData> GetPvpEnmeyRoleDataDic () {
			Dictionary<int, RoleData> roleDataDic = new Dictionary<int, RoleData>();
			Dictionary<int, PvpRoleData> pvpRoleDic = LocalUserData.GetInstance ().pvpRoleDatasDic;
			if ( null == pvpRoleDic || 0 >= pvpRoleDic.Count ) {
				return GetPveEnemyRoleDataDic ();
			}
			List<PvpFormListData> enemyFormList = LocalUserData.GetInstance ().GetPvpEnemyFormDataList ();
			if ( enemyFormList == null ) {
				Logger.LogWarning ("PvpEnemyFormData is Null!");
				return null;
			}
			int index = 0;
			int cardId = -1;
			for ( int i = 0, iMax = enemyFormList.Count; i < iMax; i++ ) {
				cardId = enemyFormList [i].formListData.card_id;
				if ( !pvpRoleDic.ContainsKey (cardId) ) {
					Logger.LogWarning (" PvpFormData card_id  not found in PvpRoleDataDic! ");
					continue;
				}
				RoleData tempRoleData = Formula_cs.GetRoleDataByPvpCardList (pvpRoleDic [cardId]);
				roleDataDic.Add (++index, tempRoleData);
			}
			return roleDataDic;
		}

		/// <summary>
		/// Entries with card id 0 or team_type 3 are skipped; GetTowerRoleData picks the team_type
		/// 3 entry instead.
		/// </summary>
		private Dictionary<int, RoleData> GetPveEnemyRoleDataDic () {
			Dictionary<int, RoleData> dic = new Dictionary<int, RoleData>();
			int levelId = BattleData.GetInstance ().PveLevelID;
			if ( !LocalUserData.GetInstance ().pveFormDatasDic.ContainsKey (levelId) ) {
				Logger.Assert (false, "error! pveFormDatasDic not contain levelId=" + levelId);
				return null;
			}
			List<PveFormInfoData> l = LocalUserData.GetInstance ().pveFormDatasDic [levelId];
			if ( null == l ) {
				Logger.Assert (false, "error! pveFormDatasDic[levelId=" + levelId + "] return null!");
				return null;
			}
			ZensaRix.Db.pve_form_list.pve_form_list_data data;
			int count = 1;
			for ( int i = 0, iMax = l.Count; i < iMax; i++ ) {
				data = l [i].pveFormInfoData;
				if ( 0 == data.card_id ) {
					continue;
				}
				if ( 3 == data.team_type ) {
					continue;
				}
				RoleData rd = Formula_cs.GetRoleDataByPveFormList (data, false);
				dic.Add (count++, rd);
			}
			return dic;
		}

		/// <summary>
		/// Returns the first team_type 3 entry of the current level's form list, built with the
		/// second argument set to true, or null when there is none.
		/// </summary>
		private RoleData GetTowerRoleData () {
			RoleData towerRd = null;
			int levelId = BattleData.GetInstance ().PveLevelID;
			if ( !LocalUserData.GetInstance ().pveFormDatasDic.ContainsKey (levelId) ) {
				return null;
			}
			List<PveFormInfoData> l = LocalUserData.GetInstance ().pveFormDatasDic [levelId];
			if ( null == l || 0 >= l.Count ) {
				towerRd = null;
			} else {
				for ( int i = 0, iMax = l.Count; i < iMax; i++ ) {
					if ( l [i] == null || l [i].pveFormInfoData == null ) {
						continue;
					}
					if ( l [i].pveFormInfoData.team_type == 3 ) {
						towerRd = Formula_cs.GetRoleDataByPveFormList (l [i].pveFormInfoData, true);
						break;
					}
				}
			}
			return towerRd;
		}

		/// <summary>
		/// Creates a legion record on demand, with a blank RoleData that only has hero info looked
		/// up from the team's role type. It then stores per-team HP. Hero and building teams use
		/// the center flag's health and max HP truncated to int; soldier teams use alive members
		/// against memberCount, so 7 of 10 gives CurHp 7 and TotalHp 10. Any other kind stores 0
		/// for both.
		/// </summary>
		public void SetTeamForce (EPlayerSide side, BattleTeam.Imple.Team team, int memberCount) {
			Dictionary<int, BattleLegionData> legionDataDic = side == EPlayerSide.ePlayerA ? mLegionDataDic : mEnemyLegionDataDic;
			BattleLegionData legion = null;
			if ( legionDataDic.ContainsKey (team.LegionId) ) {
				legion = legionDataDic [team.LegionId];
			} else {
				legion = new BattleLegionData (team.LegionId);
				legion.roleData = new RoleData ();
				legion.roleData.roleHeroInfo = Formula_cs.GetRoleInfo (team.GetTeamRoleType());
				legionDataDic.Add (team.LegionId, legion);
				legion.IsAlive = true;
			}
			int curHp = 0;
			int totalHp = 0;
			if ( legion != null ) {
				NecessaryData data = null;
				if ( !legion.mTeamsDic.ContainsKey (team.GetTeamRoleType ()) ) {
					data = new NecessaryData (team.GetTeamRoleType ());
					legion.mTeamsDic.Add (team.GetTeamRoleType (), data);
				} else {
					data = legion.mTeamsDic [team.GetTeamRoleType ()];
				}
				data.IsAlive = true;
				if ( team.GetKind () == (int)ETeamType.eHero ) {
					data.teamType = ETeamType.eHero;
					curHp = (int)team.GetCenterFlag ().GetProperty ().mHealth;
					totalHp = (int)team.GetCenterFlag ().GetProperty ().maxHp;
				} else if ( team.GetKind () == (int)EFlagType.eSoldier ) {
					data.teamType = ETeamType.eSoldier;
					curHp = team.GetCurAliveMemQuantity ();
					totalHp = memberCount;
				} else if ( team.GetKind () == (int)ETeamType.eBuilding ) {
					data.teamType = ETeamType.eBuilding;
					curHp = (int)team.GetCenterFlag ().GetProperty ().mHealth;
					totalHp = (int)team.GetCenterFlag ().GetProperty ().maxHp;
				}
				data.CurHp = curHp;
				data.TotalHp = totalHp;
			}
		}

		#endregion

		#region Time
		public EPlayerSide GetOverTimeWinSide () {
			// When time runs out, dott goals go to side A and every other goal goes to side B.
			if ( goalType == EGoal.eDott ) {
				return EPlayerSide.ePlayerA;
			}
			return EPlayerSide.ePlayerB;
		}

		/// <summary>
		/// Creates a repeating timer that calls OnTimerCb every aInterval milliseconds, starts it
		/// and clears the pause flag.
		/// </summary>
		public void CreateDataTimer (int aInterval) {
			this.interval = aInterval;
			dataTimer.Create (interval, OnTimerCb, out DataTimerId, true, true, false);
			dataTimer.Start (this.DataTimerId);
			this.time_pause = false;
		}

		public void StopDataTimer () {
			PauseTime ();
			dataTimer.Stop (this.DataTimerId);
		}

		/// <summary>
		/// Measures real elapsed milliseconds instead of counting ticks, so late ticks still
		/// advance by whole intervals. With interval 1000 and 2500 ms elapsed, the clock moves 2
		/// seconds and the leftover 500 ms is dropped because startTime resets to now. A zero time
		/// scale or a pause only moves the baseline forward.
		/// </summary>
		public void OnTimerCb () {
			int timeScale = ZensaRix.Time.Clock.GetInstance ().GetCShapeTimeScale ();
			long curTime = (long)(Time.time * 1000);

			if ( timeScale == 0 || time_pause ) {//播剧情或未初始化前暂停
				startTime = curTime;
				return;
			}
			int timeCount = (int)(curTime - startTime);
			if ( timeCount < this.interval )
				return;
			startTime = curTime;
			int temTime = timeCount / this.interval;
			BattleRecordTimeChange (temTime);
			SetTimerChange (temTime);
		}

		/// <summary>
		/// Resets both clocks and notifies listeners with 0:00.
		/// </summary>
		public void ClearTime () {
			this.time_second = 0;
			this.time_minute = 0;
			this.startTime = 0;
			this.time_pause = false;

			if ( onTimerChangeCb != null ) {
				onTimerChangeCb (0, 0);
			}
		}

		public void PauseTime () {
			this.time_pause = true;
		}

		public void ResumeTime () {
			this.time_pause = false;
		}

		/// <summary>
		/// Counts down by d seconds, borrowing one minute when seconds go negative; for example,
		/// 1:00 minus 1 becomes 0:59. A negative minute clamps the display to 0:00.
		/// </summary>
		public void SetTimerChange (int d) {
			time_second -= d;
			if ( time_second < 0 ) {
				time_second = 60 + time_second;
				time_minute--;
			} else if ( time_second >= 60 ) {
				if ( time_second / 60 > 0 ) {
					time_minute = time_second / 60;
					time_second = time_second % 60;
				} else {
					int temp = time_second - 60;
					time_second = temp;
					time_minute++;
				}
			}
			if ( time_minute < 0 ) {
				time_second = 0;
				time_minute = 0;
			}

			if ( onTimerChangeCb != null ) {
				onTimerChangeCb (time_minute, time_second);
			}
		}

		/// <summary>
		/// HiddenTimeCode only notifies listeners with minute -1 and returns. Otherwise the
		/// baseline resets so the first tick measures from now; a positive d is split into minutes
		/// and seconds (150 becomes 2:30), and zero or less sets both to -1.
		/// </summary>
		public void SetTime (int d) {

			if ( Stage.StageBattle.HiddenTimeCode == d ) {
				if ( onTimerChangeCb != null ) {
					onTimerChangeCb (-1, d);
				}
				return;
			}

			startTime = (long)(Time.time * 1000);

			if ( d > 0 ) {
				time_second = d;
				if ( time_second < 0 ) {
					time_second = 60 + time_second;
					time_minute--;
				} else if ( time_second >= 60 ) {
					if ( time_second / 60 > 0 ) {
						time_minute = time_second / 60;
						time_second = time_second % 60;
					} else {
						int temp = time_second - 60;
						time_second = temp;
						time_minute++;
					}
				}
			} else {
				time_minute = -1;
				time_second = -1;
			}
			if ( onTimerChangeCb != null ) {
				onTimerChangeCb (time_minute, time_second);
			}
		}

		#endregion

		#region Legion team...
		public void OnCreateLegion (int legionId) {
			if ( onLegionCreateCb != null ) {
				onLegionCreateCb (legionId);
			}
		}

		/// <summary>
		/// isNew restarts the count from 0; otherwise counting resumes from the current value.
		/// </summary>
		public void BattleRecordTimeStart (bool isNew) {
			if ( isNew ) {
				battleTime = 0;
			}
			recordBattleTime = true;
		}

		/// <summary>
		/// Adds whole timer intervals, so with the 1000 ms data timer battleTime counts seconds.
		/// </summary>
		public void BattleRecordTimeChange (int d) {
			if ( recordBattleTime ) {
				battleTime += d;
			}
		}

		public void StopBattleTimeRecord () {
			recordBattleTime = false;
		}

		public void ClearBattleTime () {
			battleTime = 0;
			recordBattleTime = false;
		}
		#endregion

		#region Drop_Battle
		private void TeamDie (int legionId, int roleId, EPlayerSide side) {
			if ( onTeamDieCb != null ) {
				onTeamDieCb (legionId, roleId, side);
			}
		}

		private void OnTeamReBorn (int legionId, int roleId, EPlayerSide side) {
		}

		private void LegionDie (int legionId, EPlayerSide side) {
			// Side A legions at or above FRIEND_TEAM_GROUP_START_ID count toward deadLegionCount,
			// which sets the PVE stars, except the relief legion. The friendly building also sets
			// towerDie, and the role entry is removed.
			if ( side == EPlayerSide.ePlayerA && legionId >= BattleDataConst.FRIEND_TEAM_GROUP_START_ID ) {
				if ( legionId != BattleDataConst.FRIEND_TEAM_GROUP_ID ) {
					++deadLegionCount;
					if ( legionId == BattleDataConst.FRIEND_TEAM_GROUP_BUILD_ID ) {
						towerDie = true;
					}
				}
				if ( playerRoleDic.ContainsKey (legionId) ) {
					playerRoleDic.Remove (legionId);
				}
			}
			if ( null == mDieLegionList [(int)side] ) {
				mDieLegionList [(int)side] = new List<int>();
			}
			mDieLegionList [(int)side].Add (legionId);

			// Stops this legion's passive skills (and the tower energy timer for the friendly
			// building) before listeners hear of the death.
			StopLegionSkill (legionId, side);
			if ( onLegionDie != null ) {
				onLegionDie (legionId, side);
			}
		}

		private void OnLegionChangeState (EventDataBase eData) {
			if ( null == eData )
				return;
			Event_LegionChangeFightState lcea = eData as Event_LegionChangeFightState;
			EPlayerSide side = lcea.side;
			int legionId = lcea.legionId;
			EFightState fightState = lcea.fightState;
			// Only side A legions are tracked here; listeners are told only when the state
			// actually changes.
			if ( side == EPlayerSide.ePlayerB )
				return;
			if ( !this.mLegionDataDic.ContainsKey (legionId) || this.mLegionDataDic [legionId] == null ) {
				Logger.LogWarning ("not found BattleLegionData for LegionId:" + legionId);
				return;
			}
			BattleLegionData bldata = this.mLegionDataDic [legionId];
			EFightState oldState = bldata.mFightState;
			bldata.mFightState = fightState;
			if ( oldState != fightState && this.onFightStateChangeCb != null ) {
				this.onFightStateChangeCb ();
			}
		}

		#region 战斗中死亡

		private void OnDeadBattleEvent (EventDataBase data) {
			Event_DeadOnBattle ed = (Event_DeadOnBattle)data;
			OnDead (ed.flagType, ed.legionId, ed.teamRoleType, ed.side);
		}

		/// <summary>
		/// Only rob stages react, passing each side's summed combat power of living legions to
		/// SendRobEnd; other stage types log a warning.
		/// </summary>
		private void OnSkipBattle (EventDataBase data) {
			switch ( stageType ) {
			case ELevelType.eRob:
				int playerForce = GetRealForce (EPlayerSide.ePlayerA);
				int enemyForce = GetRealForce (EPlayerSide.ePlayerB);
				SendRobEnd (playerForce, enemyForce);
				break;
			default:
				Logger.LogWarning (stageType.ToString() + " can't SkipBattle! Only Rob has this function");
				break;
			}
		}

		private void OnDead (EFlagType teamType, int legionId, int teamRoleType, EPlayerSide side) {
			Dictionary<int, BattleLegionData> legionDataDic = side == EPlayerSide.ePlayerA ? mLegionDataDic : mEnemyLegionDataDic;
			switch ( teamType ) {
			case EFlagType.eLegion:
				// Unknown or already-dead legions return early, so LegionDie runs once per legion.
				// IsAlive is set false after it.
				if ( !legionDataDic.ContainsKey (legionId) ) {
					return;
				}
				if ( !legionDataDic [legionId].IsAlive ) {
					return;
				}
				LegionDie (legionId, side);
				legionDataDic [legionId].IsAlive = false;
				// A dead enemy legion drops the next queued item at its position. A dead side A
				// legion instead has every team record marked dead.
				if ( side == EPlayerSide.ePlayerB ) {	//Only ePlayerB can dropItems !!
					Legion legion = StageBattleFactory.GetCurStageBattle ().GetLegionById (side, legionId);
					if ( legion == null ) {
						Logger.LogMsg (" not found Legion for legionid:" + legionId);
					} else {
						ShowDropBox (legion.GetPosition ());
					}
				} else if ( null == legionDataDic || !legionDataDic.ContainsKey (legionId) || legionDataDic [legionId] == null || null == legionDataDic [legionId].mTeamsDic ) {
					Logger.LogMsg ("TempLegionDataDic is Null!");
				} else {
					foreach ( var kv in legionDataDic [legionId].mTeamsDic ) {
						if ( kv.Value == null ) {
							continue;
						}
						kv.Value.IsAlive = false;
					}
				}
				break;
			case EFlagType.eTeam:
				break;
			case EFlagType.eSoldier:
				break;
			default:
				break;
			}
		}

		// 推尸山返生接口保留
		public void OnReBorn (EFlagType teamType, int legionId, int roleId, EPlayerSide side) {
		}
		#endregion

		public void AutoPlay () {
			if ( onAutoPlay != null ) {
				onAutoPlay ();
			}
		}

		public void OnPrepareClickBtn (int id) {
			if ( this.onPrepareClickBtn != null ) {
				this.onPrepareClickBtn.Invoke (id);
			}
		}

		#endregion

		#region 战斗准备数据
		public void AssembleBuildingInfo (int buildingLevel) {
			// Only dott and PVP level stages add a building form here; the other listed types need
			// nothing.
			switch ( stageType ) {
			case ELevelType.eDott:
				AssembleBuilding_Dott (buildingLevel);
				break;
			case ELevelType.ePvpLevel:
				AssembleBuilding_PvpLevel (buildingLevel);
				break;
			case ELevelType.ePvpArena:
				AssembleBuilding_Arena (buildingLevel);
				break;
			case ELevelType.ePveLevel:
			case ELevelType.ePveMBoss:
			case ELevelType.ePveLBoss:
			case ELevelType.ePveActivity:
			case ELevelType.eRob:
			case ELevelType.eWorldBoss:
				break;
			default:
				Logger.LogWarning ("AssembleBuildingInfo not found case for LevelType:" + stageType.ToString() + "Notify QRM!");
				break;
			}
		}

		private void AssembleBuilding_Dott (int buildingLevel) {
			// Requires exactly one ini_form row of this type, sets its level, and adds it to the
			// PVE form data.
			List<ini_form_info_data> tempList = Formula_cs.GetIniFormInfo (4, null);
			if ( tempList == null || tempList.Count != 1 ) {
				Logger.LogWarning ("Data Error! Get ini_form_info for levelId:" + 4);
				return;
			}
			ini_form_info_data initData = tempList [0];
			initData.level = buildingLevel;
			LocalUserData.GetInstance ().AddPveFormData_IniForm (initData);
		}

		private void AssembleBuilding_PvpLevel (int buildingLevel) {
			int typePos = 3;
			// The form type switches when the stage's output_type is 2.
			if ( stageData.stageInfoData.output_type == 2 ) {
				typePos = 5;
			}
			List<ini_form_info_data> tempList = Formula_cs.GetIniFormInfo (typePos, null);
			if ( tempList == null || tempList.Count != 1 ) {
				Logger.LogWarning ("Data Error! Get ini_form_info for levelId:" + 3);
				return;
			}
			ini_form_info_data initData = tempList [0];
			initData.level = buildingLevel;
			LocalUserData.GetInstance ().AddPveFormData_IniForm (initData);
		}

		/// <summary>
		/// Assembles the building arena.
		/// </summary>
		/// <param name="buildingLevel">Building level.</param>
		private void AssembleBuilding_Arena (int buildingLevel) {
		}

		public void SetStageInfo_Dott (ELevelType aStageType, DottEnemyData aStageData, float playerInitEnergy) {
			// The stage type is set first because AssembleBuildingInfo switches on it. Rewards
			// come straight from the table without the indulge adjustment, the map id is 0, the
			// building level is the player's level, and stageData is left as it was.
			this.stageType = aStageType;
			var data = (tve_stage_info_data)aStageData.GetData ();
			this.StageID = data.id;
			this.CurStageMapID = 0;
			this.goalType = EGoal.eDott;
			this.mMapString = data.s_map_file;
			this.mdirection = data.direction;
			this.newExp = data.reward_exp;
			this.newGold = data.reward_gold;
			AssembleBuildingInfo (LocalUserData.GetInstance ().userListData.level);
		}

		public void SetStageInfo (ELevelType aStageType, StageListData aStageData) {
			stageData = aStageData;
			StageID = stageData.stageInfoData.id;
			CurStageMapID = stageData.stageInfoData.map_id;
			mMapString = stageData.stageInfoData.s_map_file;
			mdirection = stageData.stageInfoData.direction;
			// The stage type is set before the switch so that AssembleBuildingInfo sees it. PVE
			// levels scale rewards through IndulgeFactory and derive PlayerState from the goal,
			// while PVP levels always attack and take their gold from the raid calculation.
			this.stageType = aStageType;
			switch ( stageType ) {
			case ELevelType.ePveLevel://pve
			case ELevelType.ePveMBoss://pve_mid
			case ELevelType.ePveLBoss:
				newExp = (int)IndulgeFactory.GetInstance ().ChangeWithIndulge (stageData.stageInfoData.reward_exp);
				newGold = (int)IndulgeFactory.GetInstance ().ChangeWithIndulge (stageData.stageInfoData.reward_gold);

				goalType = (EGoal)(stageData.stageInfoData.goal);
				PlayerState = goalType == EGoal.eAttack ? EGroupState.eOffense : EGroupState.eDefense;

				mEnemyAdviceForce = stageData.stageInfoData.enemy_power;
				break;
			case ELevelType.ePvpLevel:
				mEnemyAdviceForce = stageData.pvpStageListData.player_force;
				newGold = Formula_cs.GetPvpStageCanBeRaid (stageData);
				goalType = EGoal.eAttack;
				AssembleBuildingInfo (stageData.pvpStageListData.level);
				break;
			default:
				Logger.LogMsg ("StageType " + aStageType + "  not be found !  (BattleData_SetStageInfo)");
				break;
			}
		}


		/// <summary>
		/// Usually combines the base array with itself. World boss stages first overwrite the
		/// caller's baseResult[0] with the boss's maximum HP. PVP hero legions with a buffer at
		/// legionId - 1 add it element-wise; for example, base 100,20 with buffer 10,5,3 gives
		/// 110,25,3 as the second array.
		/// </summary>
		public int[,] GetEnemyPropertyPro (int legionId, bool isHero, int[] baseResult) {
			int[,] result = null;
			switch ( stageType ) {
			case ELevelType.ePveLevel:
			case ELevelType.ePveMBoss:
			case ELevelType.ePveLBoss:
			case ELevelType.ePveActivity:
			case ELevelType.eDott:
				result = Formula_cs.CombainIntegerArray (baseResult, baseResult);
				break;
			case ELevelType.eWorldBoss:
				baseResult [0] = LocalUserData.GetInstance ().GameActInstance.BossHpMax;
				result = Formula_cs.CombainIntegerArray (baseResult, baseResult);
				break;
			case ELevelType.ePvpLevel:
			case ELevelType.ePvpArena:
			case ELevelType.eRob:
				if ( GetInstance ().pvpRoleBufInfoDic.ContainsKey (legionId - 1) && isHero ) {
					int[] buf = GetInstance ().pvpRoleBufInfoDic [legionId - 1];
					int[] to_be_used = new int[buf.Length];
					for ( int i = 0, iMax = buf.Length; i < iMax; i++ ) {
						to_be_used [i] = buf [i];
					}
					for ( int i = 0, iMax = Mathf.Min (to_be_used.Length, baseResult.Length); i < iMax; i++ ) {
						to_be_used [i] += baseResult [i];
					}
					result = Formula_cs.CombainIntegerArray (baseResult, to_be_used);
				} else {
					result = Formula_cs.CombainIntegerArray (baseResult, baseResult);
				}
				break;
			default:
				Logger.Assert (false, " GetEnemyPropertyPro not found case for the stageType:" + stageType.ToString());
				result = Formula_cs.CombainIntegerArray (baseResult, baseResult);
				break;
			}
			return result;
		}

		public float GetPropertyHp (EPlayerSide side, int legionId, int cardListId, float maxHp) {
			float hp = maxHp;
			switch ( stageType ) {
			case ELevelType.eDott:
				CardBattleStatus cardStatus = null;
				if ( side == EPlayerSide.ePlayerA ) {
					cardStatus = LocalUserData.GetInstance ().GameActInstance.GetCardDottStatusByCardId (cardListId);
				} else if ( side == EPlayerSide.ePlayerB ) {
					cardStatus = LocalUserData.GetInstance ().GameActInstance.GetEnemyFormStatus_ByFormId (legionId);
				}
				float hpPercent = 1f;
				if ( cardStatus != null ) {
					// Dott scales HP by the stored hero_hp percent, so max 2000 at 40 gives 800;
					// with no stored status, HP stays full.
					hpPercent = cardStatus.gForm.hero_hp * 0.01f;
				}//攻城死亡的不会有信息存储
				hp *= hpPercent;
				break;
			case ELevelType.eWorldBoss:
				if ( side == EPlayerSide.ePlayerB ) {
					// The world boss starts at its current HP from the activity data, regardless
					// of maxHp.
					hp = LocalUserData.GetInstance ().GameActInstance.BossHp;
				}
				break;
			default:
				break;
			}
			return hp;
		}

		#endregion
		#region 添加能量
		private void FreshEnergy () {
			FreshLegionSkillAnger (EPlayerSide.ePlayerA);
			FreshLegionSkillAnger (EPlayerSide.ePlayerB);
			FreshMainTowerAnger ();
		}

		/// <summary>
		/// Only dott stages change anything: each non-building legion's energy is restored to its
		/// stored percent of skill_point, so 35 percent of 100 gives 35. A legion with no stored
		/// status is skipped, while a missing legion record ends the whole pass.
		/// </summary>
		private void FreshLegionSkillAnger (EPlayerSide side) {
			Dictionary<int, BattleLegionData> legionDataDic = GetLegionDataDic (side);
			foreach ( var kv in legionDataDic ) {
				if ( kv.Value == null || kv.Value.roleData == null || kv.Value.roleData.cardListData == null || kv.Value.teamType == ETeamType.eBuilding ) {
					continue;
				}
				int legionId = kv.Key;
				int cardListId = kv.Value.roleData.cardListData.id;
				float pro = 0f;

				switch ( stageType ) {
				case ELevelType.eDott:
					CardBattleStatus cState = null;
					if ( side == EPlayerSide.ePlayerA ) {
						cState = LocalUserData.GetInstance ().GameActInstance.GetCardDottStatusByCardId (cardListId);
					} else if ( side == EPlayerSide.ePlayerB ) {
						cState = LocalUserData.GetInstance ().GameActInstance.GetEnemyFormStatus_ByFormId (legionId);
					}
					if ( cState == null ) {
						continue;
					}
					pro = cState.gForm.energy * .01f;
					Dictionary<int, BattleLegionData> mLegionDataDic = GetLegionDataDic (side);
					if ( null == mLegionDataDic || 0 >= mLegionDataDic.Count || !mLegionDataDic.ContainsKey (legionId) ) {
						Logger.LogWarning (" FreshLegionSKill ");
						return;
					}
					float maxAnger = mLegionDataDic [legionId].skillData.skill_point;
					// Assigning through the indexer adds the legion to the energy table if it is
					// absent.
					EnergyDotDic [side] [legionId] = maxAnger * pro;
					break;
				default:
					break;
				}
			}
		}

		/// <summary>
		/// Builds the tower's second skill and starts a repeating one-second timer. Each tick adds
		/// growSpeed, caps the energy at 1, and, once the sum has gone past 1, casts the skill if
		/// SkillFactory allows it and resets to 0. With 0.25 per tick the energy reads 0.25, 0.5,
		/// 0.75, 1, then 1.25 is clamped and the skill is cast. Each tick also reports the value on
		/// the main legion bar.
		/// </summary>
		private void FreshMainTowerAnger () {
			if ( MainBloodSide == EPlayerSide.ePlayerCount ) {
				return;
			}
			ILegion towerLe = StageBattleFactory.GetCurStageBattle ().GetLegionById (MainBloodSide, BattleDataConst.FRIEND_TEAM_GROUP_BUILD_ID);
			RoleData towerRd = GetTowerRoleData ();
			if ( null == towerLe || null == towerLe.GetMyProperty () || null == towerRd ) {
				Logger.LogWarning (" FreshMainTowerAnger TowerRd is Null!");
				return;
			}
			float growSpeed = towerLe.GetMyProperty ().energyGrowSpeed;
			if ( growSpeed <= 0f ) {
				Logger.LogWarning ("FreshMainTowerAnger EnergyGrowSpeed is Under Zero!");
				PropertyUtil.PrintProperty (towerLe.GetMyProperty ());
				return;
			}
			int towerActiveSpellId = towerRd.roleHeroInfo.skill_id2;
			SkillCommonData towerSkillData = new SkillCommonData();
			towerSkillData.data = Formula_cs.GetActiveSkillByIDAndStar(towerActiveSpellId, 1);
			towerSkillData.heroLegion = towerLe;
			towerSkillData.side = (int)MainBloodSide;
			SkillFactory.GetInstance ().CreateHeroSkill_2_0 (towerSkillData);
			towerSkillBaseId = towerSkillData.id;
			TowerEnergy = 0f;
			TimerFactory.GetInstance ().CreateAndStart (1000, () => {
				TowerEnergy += growSpeed;
				float maxTowerEnergy = 1;
				if ( TowerEnergy > maxTowerEnergy ) {
					TowerEnergy = maxTowerEnergy;
					if ( SkillFactory.GetInstance ().EnableUse_2_0 (towerSkillData) ) {
						TowerEnergy = 0f;
						SkillFactory.GetInstance ().Start_2_0 (towerSkillBaseId);
					}
				}
				Event_BattleMainLegionInfo ebm = new Event_BattleMainLegionInfo (
					                                 null,
					                                 new Event_BattleMainLegionInfo.ChangeData (towerLe.GetMyProperty ().MaxEngage, TowerEnergy, growSpeed, false, true)
				                                 );
				IEventFactory.GetInstance ().SendEvent (ebm);
			}, out towerEnergyTimerId, true, false, true);
		}

		private void StopLegionSkill (int legionId, EPlayerSide side) {
			// The friendly building's death stops its energy timer and sends a zeroed main bar
			// update.
			if ( legionId == BattleDataConst.FRIEND_TEAM_GROUP_BUILD_ID ) {
				TimerFactory.GetInstance ().Remove (towerEnergyTimerId); //防止建筑死亡计时器仍在工作
				Event_BattleMainLegionInfo ebm = new Event_BattleMainLegionInfo (
					                                 null,
					                                 new Event_BattleMainLegionInfo.ChangeData (0, 0, 0, true, true)
				                                 );
				IEventFactory.GetInstance ().SendEvent (ebm);
			}
			Dictionary<int, int[]> skillDic = side == EPlayerSide.ePlayerA ? sideAPassiveSkill : sideBPassiveSkill;
			if ( skillDic == null || 0 >= skillDic.Count || !skillDic.ContainsKey (legionId) )
				return;
			int[] pssSkills = skillDic [legionId];
			if ( pssSkills == null || 0 >= pssSkills.Length )
				return;
			for ( int i = 0, iMax = pssSkills.Length; i < iMax; i++ ) {
				if ( pssSkills [i] == 0 ) {
					continue;
				}
				SkillFactory.GetInstance ().StopSkill_2_0 (pssSkills [i]);
			}
		}

		#endregion
		#region PvpBuffer
		/// <summary>
		/// Keys are list positions starting at 0. Keys beyond the length of a shorter later list
		/// keep their earlier values.
		/// </summary>
		public void NetPvpRoleProBuffer (List<bufInfo> info) {
			if ( pvpRoleBufInfoDic == null ) {
				pvpRoleBufInfoDic = new Dictionary<int, int[]>();
			}
			for ( int i = 0, iMax = info.Count; i < iMax; i++ ) {
				if ( pvpRoleBufInfoDic.ContainsKey (i) ) {
					pvpRoleBufInfoDic [i] = Formula_cs.GetFloatArrayByBufInfo (info [i]);
				} else {
					pvpRoleBufInfoDic.Add (i, Formula_cs.GetFloatArrayByBufInfo (info [i]));
				}
			}
		}
		#endregion
		#region   PlayerModel for Skill

		/// <summary>
		/// Manual pauses the player's team skill machine and eAuto1 resumes it, applied even when
		/// the mode does not change. Other modes only store the value. Before Play the machine is
		/// null, so only the mode is stored.
		/// </summary>
		public void SwitchPlayModel (EPlayerPlayModel model) {
			TeamSkillMachine tsm = null;
			bool isPause = false;

			switch ( model ) {
			case EPlayerPlayModel.eAuto1:
				isPause = false;
				tsm = this.GetTeamSkillMachine (EPlayerSide.ePlayerA);
				break;
			case EPlayerPlayModel.eManual:
				isPause = true;
				tsm = this.GetTeamSkillMachine (EPlayerSide.ePlayerA);
				break;
			}
			//此时生效对象是主角
			if ( tsm != null ) {
				tsm.Pause (isPause);
			}
			if ( this.mPlayModel == model ) {
				return;
			}

			this.mPlayModel = model;
		}

		public EPlayerPlayModel GetPlayModel () {
			return this.mPlayModel;
		}

		#endregion

		#region Alive
		public bool IsLegionIsAlive (int legionId) {
			// Checks only side A's died list; any id not recorded there counts as alive, including
			// ids never used.
			return !mDieLegionList [0].Contains (legionId);
		}

		/// <summary>
		/// True only for a side A legion that is live and has a living hero team in the current
		/// stage battle.
		/// </summary>
		public bool IsHeroAlive (int legionId) {
			StageBattle curBattle = StageBattleFactory.GetCurStageBattle ();
			if ( curBattle == null ) {
				return false;
			}
			Legion legion = curBattle.GetLegionById (EPlayerSide.ePlayerA, legionId);
			if ( legion == null || !legion.IsAlive () || legion.HeroTeam == null || !legion.HeroTeam.IsAlive () ) {
				return false;
			}
			return true;
		}
		#endregion

		#region 友军援助
		/// <summary>
		/// Returns true when reinforcement data is new or the card differs in number or suits, and
		/// false for the same card or invalid input. Valid data is stored in both the true and
		/// false cases.
		/// </summary>
		public bool SetReinforceData (ReinforceData data, RoleData rd) {
			if ( data == null || rd == null ) {
				reliefTroop = false;
				Logger.LogWarning ("BattleData SetReinforceData data is null || roleData is Null!");
				return false;
			}
			reliefTroop = true;
			if ( reliefTroopTeamData != null ) {
				if ( reliefTroopTeamData.cardInfoData.number != rd.cardInfoData.number || reliefTroopTeamData.cardInfoData.suits != rd.cardInfoData.suits ) {
					reliefTroopTeamData = rd;
					reliefTroopPlayerInfo = data;
					return true;
				}
			} else {
				reliefTroopTeamData = rd;
				reliefTroopPlayerInfo = data;
				return true;
			}
			reliefTroopTeamData = rd;
			reliefTroopPlayerInfo = data;
			return false;
		}

		/// <summary>
		/// Drops the reinforcement and removes the relief legion's role, its record and its stage
		/// legion.
		/// </summary>
		public void ClearReinforceData () {
			reliefTroop = false;
			reliefTroopTeamData = null;
			reliefTroopPlayerInfo = null;
			int reliefLegionId = BattleDataConst.FRIEND_TEAM_GROUP_ID;
			if ( playerRoleDic != null && playerRoleDic.ContainsKey (reliefLegionId) ) {
				playerRoleDic.Remove (reliefLegionId);
			}
			if ( mLegionDataDic != null && mLegionDataDic.ContainsKey (reliefLegionId) ) {
				mLegionDataDic.Remove (reliefLegionId);
			}
			StageBattleFactory.GetCurStageBattle ().ClearLegionById (EPlayerSide.ePlayerA, reliefLegionId);
		}

		/// <summary>
		/// Installs the stored reinforcement under FRIEND_TEAM_GROUP_ID, builds its legion record
		/// and spawns it, then clears reliefTroop. Listeners receive the relief legion id in the
		/// heroType argument.
		/// </summary>
		public void ShowReliefTroopGo (int legionId) {
			if ( reliefTroopTeamData == null || reliefTroopPlayerInfo == null ) {
				Logger.LogMsg ("BattleData.ReliefTroopGo: Reinforce info Not Found!");
				return;
			}
			int reliefLegionId = BattleDataConst.FRIEND_TEAM_GROUP_ID;
			if ( reliefTroopTeamData != null && !playerRoleDic.ContainsKey (reliefLegionId) ) {
				playerRoleDic.Add (reliefLegionId, reliefTroopTeamData);
			} else if ( playerRoleDic.ContainsKey (reliefLegionId) ) {
				playerRoleDic [reliefLegionId] = reliefTroopTeamData;
			}
			AddPlayerLegion (reliefLegionId, reliefTroopTeamData);
			AddReinForce (reliefLegionId);
			reliefTroop = false;
			if ( onReliefTroopOk != null ) {
				onReliefTroopOk (reliefTroopTeamData, reliefLegionId, null, 0);
			}
		}

		private void OnReinForceOver () {
		}

		public void AddReinForce (int btnId) {
			if ( reliefTroopTeamData != null ) {
				TeamData[] teamDatas = RoleDataToTeamDatas (reliefTroopTeamData, btnId);
				StageBattleFactory.GetCurStageBattle ().ReliefTroopGo (teamDatas);
			}
		}

		public void OnReinForce (EventDataBase data) {
		}

		/// <summary>
		/// Returns a hero TeamData (index 0) and a soldier TeamData (index 1) sharing card stats.
		/// Default slots are chosen by (legionId - 1) modulo the slot count, so with 4 slots legion
		/// 6 uses slot 1; a recorded reinforce position replaces the default unless it equals
		/// Vector3.up. The hero's active skill is always registered on side A with 0 starting
		/// energy.
		/// </summary>
		private TeamData[] RoleDataToTeamDatas (RoleData roleData, int legionId) {
			TeamData[] teamDatas = new TeamData[ 2 ];
			int posIndex = (legionId - 1) % FormationCommonDef.defaultLegion_HeroPos.Count;
			if ( roleData != null ) {
				for ( int i = 0; i < 2; i++ ) {
					TeamData td = new TeamData ();
					teamDatas [i] = td;
					td.Team_id = roleData.cardListData.id;
					td.card_id = roleData.cardListData.id;
					td.teamRoleColor = RoleUtil.GetRoleColorByInt (roleData.cardInfoData.suits);
					td.level = roleData.cardListData.level;
					td.grade = roleData.cardListData.grade;
					td.quality = roleData.cardListData.quality;
					td.mFightState = EFightState.eOffense;
					td.LegionId = legionId;
					if ( i == 0 ) {
						td.kind = (int)ETeamType.eHero;
						td.RelaInGroup = Vector3.up == GroupData.reinforceHero_nativeRecord ? FormationCommonDef.defaultLegion_HeroPos [posIndex] : GroupData.reinforceHero_nativeRecord;
						td.teamRoleColor = RoleUtil.GetRoleColorByInt (roleData.cardInfoData.suits);
						td.member_num = 1;
						td.skillOrder = -1;
						td.TeamRoleType = roleData.roleHeroInfo.id;
						td.soldierCarceer = (ESoldierCarceer)roleData.roleHeroInfo.soldiers_career;
						AddRoleSkillInfo (EPlayerSide.ePlayerA, td.skillOrder, td.LegionId, roleData.roleHeroInfo.skill_id2, td.Star, false);
					} else {
						td.kind = (int)EFlagType.eSoldier;
						td.RelaInGroup = Vector3.up == GroupData.reinforceSoldier_nativeRecord ? FormationCommonDef.defaultLegion_SoldierPos [posIndex] : GroupData.reinforceSoldier_nativeRecord;
						td.member_num = roleData.cardListData.member_num;
					}
					td.formPos = new List<MemberData> ();
					TeamData.GetMembers (td.member_num, 1, td.formPos);
				}
			}
			return teamDatas;
		}
		#endregion

		#region DropBox
		public void SetDropItem_BeforeBattle (List<itemInfo> items) {
			if ( items == null ) {
				Logger.LogMsg (" SetDropItem_BeforeBattle Drop Nothing!");
				return;
			}
			// Held by reference and consumed from the front as enemy legions die.
			dropItemInfo = items;
		}

		private void ShowDropBox (Vector3 flagPos) {
			List<itemInfo> items = GetNextDropItem (1);
			NewDropItemStart (items, flagPos);
		}

		/// <summary>
		/// Pops up to itemCount items from the front, preserving drop order; returns null when
		/// nothing is left.
		/// </summary>
		private List<itemInfo> GetNextDropItem (int itemCount) {
			if ( dropItemInfo == null || 0 >= dropItemInfo.Count || 0 >= itemCount ) {
				return null;
			}
			List<itemInfo> items = new List<itemInfo> ();
			for ( int i = 0; i < itemCount; i++ ) {
				if ( 0 >= dropItemInfo.Count ) {
					break;
				}
				items.Add (dropItemInfo [0]);
				dropItemInfo.RemoveAt (0);
			}
			return items;
		}

		private void NewDropItemStart (List<itemInfo> items, Vector3 flagPos) {
			if ( items == null ) {
				return;
			}
			GameObject boxGo = null;
			for ( int i = 0, iMax = items.Count; i < iMax; i++ ) {
				if ( items [i] == null ) {
					continue;
				}
				if ( curBoxList == null ) {
					curBoxList = new List<DropBoxInfo> ();
				}
				// Tries the object pool first and falls back to playing the effect. A spawned box
				// is registered in curBoxList and told to drop through Unity's SendMessage.
				boxGo = Nest.GetInstance ().SpawnImmediate ("Effect/DropBox_3D.prefab", true, true, true, 1) as GameObject;
				boxGo = null != boxGo ? boxGo : EffectPlayCenter.GetInstance ().PlaySceneEffectImmediately ("Effect/DropBox_3D.prefab", flagPos, 0f);
				if ( null == boxGo ) {
					Logger.LogWarning ("Load DropBox_3D failed!");
				} else {
					boxGo.transform.position = flagPos;
					boxGo.transform.rotation = Quaternion.identity;
					boxGo.name = "DropBox_3D";
					if ( null == StageBattleFactory.GetCurStageBattle ().GetMainCameraRootGo () ) {
						Logger.LogWarning ("StageBattle GetMainCameraRootGo is Null!");
					}
					curBoxList.Add (new DropBoxInfo (items [i], flagPos, boxGo));
					boxGo.SendMessage ("BoxDrop", curBoxList [curBoxList.Count - 1]);
				}
			}
		}

		/// <summary>
		/// Opens only the first box within 20 world units of the click and removes it from the
		/// list.
		/// </summary>
		private void OnOnePointClick (Vector3 worldPos) {
			if ( curBoxList == null || 0 >= curBoxList.Count ) {
				return;
			}
			DropBoxInfo openedBox = null;
			for ( int i = 0, iMax = curBoxList.Count; i < iMax; i++ ) {
				if ( curBoxList [i] == null ) {
					continue;
				}
				DropBoxInfo box = curBoxList [i];
				if ( 20f >= (box.boxWorldPos - worldPos).magnitude && null != box.boxGo ) {
					box.boxGo.SendMessage ("BoxOpen");
					openedBox = box;
					break;
				}
			}
			if ( openedBox != null ) {
				curBoxList.Remove (openedBox);
			}
		}
		#endregion

		#region TimeScale and StageInfo
		public int GetTimeScaleMaxCount () {
			return 3;
		}

		/// <summary>
		/// Scale 2 needs eFightUp1, 3 needs eFightUp2, and 4 needs eTeachMoving; the true argument
		/// lets the unlock check show its message. Any other value is never locked.
		/// </summary>
		public static bool IsLockedTimeScale (int curTimeScale) {
			if ( curTimeScale == 2 ) {
				if ( !UICommonUtil.UnlockNewFeature (EHomeFeature.eFightUp1, true) ) {
					return true;
				}
			} else if ( curTimeScale == 3 ) {
				if ( !UICommonUtil.UnlockNewFeature (EHomeFeature.eFightUp2, true) ) {
					return true;
				}
			} else if ( curTimeScale == 4 && !UICommonUtil.UnlockNewFeature (EHomeFeature.eTeachMoving, true) ) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// A weather value of NULL in any letter case means no weather, as does a missing
		/// stageData.
		/// </summary>
		public string GetBattleWeatherName () {
			return stageData == null ? string.Empty : stageData.stageInfoData.s_weather.ToUpper ().Equals ("NULL") ? string.Empty : stageData.stageInfoData.s_weather;
		}

		public bool IsSpGoalType (EGoal eType) {
			return eType == goalType;
		}

		public bool IsPveLevel () {
			return IsPveLevel (stageType);
		}

		/// <summary>
		/// ePveActivity is not counted as a PVE level here.
		/// </summary>
		private static bool IsPveLevel (ELevelType eType) {
			return eType == ELevelType.ePveLBoss || eType == ELevelType.ePveLevel || eType == ELevelType.ePveMBoss;
		}

		public bool IsPvpLevel () {
			return stageType == ELevelType.ePvpLevel || stageType == ELevelType.ePvpArena || stageType == ELevelType.eRob;
		}
		#endregion

		#region 战后结算
		/// <summary>
		/// Arena goes through the PVE calculation too; PVP level, dott and rob compare the result
		/// side with A. _starCount receives the field, which only the PVE calculation updates.
		/// </summary>
		public bool CalculateResult (ref int _starCount) {
			isVictory = false;
			switch ( stageType ) {
			case ELevelType.ePveLevel:
			case ELevelType.ePveMBoss:
			case ELevelType.ePveLBoss:
			case ELevelType.ePveActivity:
			case ELevelType.eWorldBoss:
				CalculatePveResult ();
				break;
			case ELevelType.ePvpLevel:
			case ELevelType.eDott:
			case ELevelType.eRob:
				isVictory = BattleResult.GetInstance ().side == "A";
				break;
			case ELevelType.ePvpArena:
				CalculatePveResult ();
				break;
			default:
				Logger.LogMsg ("StageType " + stageType + "  not be found !  (BattleData_CalculateResult)");
				break;
			}
			_starCount = starCount;
			return isVictory;
		}

		private void CalculatePveResult () {
			starCount = 0;
			isSurvivalOverPercent = false;
			isKillOverPercent = false;
			deadLegionUnderCount = false;
			isInSpeTime = false;
			float winAll = BattleResult.winReport [EBrainType.eMax].GetAll ();
			float loseAll = BattleResult.loseReport [EBrainType.eMax].GetAll ();
			float winDie = BattleResult.winReport [EBrainType.eMax].GetDie ();
			float loseDie = BattleResult.loseReport [EBrainType.eMax].GetDie ();
			// Truncated percentages; for example, winDie 3 of winAll 4 gives 75.
			survivalRate = (int)(winDie / winAll * 100f);
			killPercent = (int)(loseDie / loseAll * 100f);
			isVictory = false;
			switch ( goalType ) {
			case EGoal.eKillBoss:
				MissionLables = killbossMissionLables;
				isVictory = BattleResult.GetInstance ().side == "A";
				if ( !isVictory ) {
					Lose ();
					return;
				}
				// A win gives one star, fewer than two dead legions a second, and none dead a
				// third. One dead legion therefore yields two stars. A loss zeroes the rewards
				// through Lose and leaves starCount at 0.
				starCount++;
				missionResult [0] = true;
				if ( deadLegionCount < 2 ) {
					isKillOverPercent = true;
					starCount++;
					missionResult [1] = true;
				}
				if ( deadLegionCount < 1 ) {
					deadLegionUnderCount = true;
					missionResult [2] = true;
					starCount++;
				}
				break;
			case EGoal.eAttack:
				MissionLables = offenseMissionLables;
				isVictory = BattleResult.GetInstance ().side == "A";
				if ( !isVictory ) {
					Lose ();
					return;
				}
				starCount++;
				missionResult [0] = true;
				if ( deadLegionCount < 2 ) {
					isKillOverPercent = true;
					starCount++;
					missionResult [1] = true;
				}
				if ( deadLegionCount < 1 ) {
					deadLegionUnderCount = true;
					missionResult [2] = true;
					starCount++;
				}
				break;
			case EGoal.eDefense:
				MissionLables = defenseMissionLables;
				isVictory = BattleResult.GetInstance ().side == "A";
				if ( !isVictory ) {
					Lose ();
					return;
				}
				starCount++;
				missionResult [0] = true;
				if ( deadLegionCount < 2 ) {
					isInSpeTime = true;
					starCount++;
					missionResult [1] = true;
				}
				if ( deadLegionCount < 1 ) {
					deadLegionUnderCount = true;
					missionResult [2] = true;
					starCount++;
				}
				break;
			default:
				Logger.Assert (false, "CalCulatePveResult>>> No case For goalType >> " + goalType.ToString ());
				break;
			}
			if ( starCount > 3 ) {
				starCount = 3;
			}
		}

		public void Lose () {
			newExp = 0;
			newGold = 0;
		}

		public void SetExpAndGold (int exp, int gold) {
			newExp = exp;
			newGold = gold;
		}

		private void OnNewPveUnlock (EventDataBase eData) {
			Logger.LogMsg (" NewPveUnlock On Battle End! ");
			Event_NewPveStageUnlock unlockData = (Event_NewPveStageUnlock)eData;
			CurStageMapID = unlockData.mapId;
		}

		/// <summary>
		/// Sums the combat power of every living legion the skill-target query returns for that
		/// side, truncated to int.
		/// </summary>
		private int GetRealForce (EPlayerSide side) {
			List<ILegion> legions = new List<ILegion> ();
			IBattleTeamFactory.GetInstance ().RequireSkillTargetLegions (side, ref legions);
			float totalForce = 0f;
			for ( int i = 0, iMax = legions.Count; i < iMax; i++ ) {
				if ( legions [i] == null || !legions [i].IsAlive () ) {
					continue;
				}
				float legionForce = Formula_cs.GetCombatPower (legions [i].GetMyProperty (), true);
				totalForce += legionForce;
			}
			return (int)totalForce;
		}

		public void NotificationServer (bool isVictory, int starCount, bool isCancel = false) {
			Logger.LogWarning ("LevelType:" + stageType.ToString () + "  isV:" + isVictory.ToString ());
			// Validation is the player's show force, and curLevel holds the level before rewards
			// apply.
			int validation = LocalUserData.GetInstance ().GetPlayerShowForce (FormationType.eMax);
			// the player's level before the reply, for the result frames' level-up
			curLevel = LocalUserData.GetInstance ().userListData.level;
			if ( this.IsPveLevel () ) {
				// Hero exp and level are cached before the reply changes them.
				hero_cache_data.Clear ();
				List<RoleData> battleTeam = Formula_cs.GetBattleTeamByStageId (StageID);
				foreach ( RoleData rd in battleTeam ) {
					if ( rd == null ) {
						continue;
					}
					HeroCacheData cache = new HeroCacheData ();
					cache.exp = rd.cardListData.hero_exp;
					cache.level = rd.cardListData.level;
					cache.rd = rd;
					hero_cache_data.Add (cache);
				}
				CTSpveEnd cts = new CTSpveEnd ();
				cts.MapID = CurStageMapID;
				cts.StageID = StageID;
				cts.Stars = starCount;
				cts.Validation = validation;
				UIUtil.BlockScreenForWaiting (true, EEvent_WaitingBlockState.eDelayCard);
				SocketClient.ShareInstance ().SendMsg (cts, (jd) => {
					STCpveEnd stc = new STCpveEnd ();
					stc.Parse (jd);
					UIUtil.BlockScreenForWaiting (false, EEvent_WaitingBlockState.eDelayCard);
					if ( stc.code != ErrorCode.OK ) {
						EventSystem.Instance ().DispatchEvent ("nethint", stc.code);
						return;
					}
					// A cancelled send still unblocks the screen and reports errors, but skips
					// every local update.
					if ( isCancel ) {
						return;
					}
					if ( stc.code == ErrorCode.OK ) {
						// The unlock listener is attached only while stage data updates, so an
						// unlock raised synchronously during them moves CurStageMapID.
						IEventFactory.GetInstance ().RegisterEvent (EventID.EID_NewPveStageUnlock, OnNewPveUnlock);
						LocalUserData.GetInstance ().NetUpdata_PveStage (stc.PveStage);
						LocalUserData.GetInstance ().NetPvpstage (stc.PvpStage);
						Logger.LogMsg ("stc.Items Count : " + stc.Items.Count);
						LocalUserData.GetInstance ().AddItems (stc.Items);
						pve_end_gold = stc.GotGold;
						pve_end_exp = stc.GotExp;
						pve_end_card_exp = stc.GotCardExp;
						SetExpAndGold (pve_end_exp, pve_end_gold);
						OnServerEndCbOk (false);
						IEventFactory.GetInstance ().UnregisterEvent (EventID.EID_NewPveStageUnlock, OnNewPveUnlock);
					}
				});
			} else if ( stageType == ELevelType.ePvpLevel ) {
				NetWork.MapHandler.PvpEnd (StageID, CurStageMapID, isVictory, validation, isCancel, () => {
					OnServerEndCbOk (false);
				});
			} else if ( stageType == ELevelType.ePvpArena ) {
				CTSarenaEnd cts = new CTSarenaEnd ();
				cts.TargetID = PvpPlayerID;
				cts.Result = isVictory ? 1 : 0;
				cts.Validation = validation;
				UIUtil.BlockScreenForWaiting (true, EEvent_WaitingBlockState.eDelayCard);
				SocketClient.ShareInstance ().SendMsg (cts, (jd) => {
					UIUtil.BlockScreenForWaiting (false, EEvent_WaitingBlockState.eDelayCard);
					STCarenaEnd stc = new STCarenaEnd ();
					stc.Parse (jd);
					if ( stc.code == ErrorCode.OK ) {
						LocalUserData.GetInstance ().RefreshHistory (stc.NewRank, stc.NewMr, stc.AwardNum, stc.Mrc);
						OnServerEndCbOk (false);
					} else {
						EventSystem.Instance ().DispatchEvent ("nethint", stc.code);
						Logger.LogMsg ("pvp end bug  " + stc.code);
					}
				});
			} else if ( stageType == ELevelType.ePveActivity ) {
				CTSactivityStageEnd cts = new CTSactivityStageEnd ();
				cts.StageID = StageID;
				cts.Stars = starCount;
				cts.Validation = validation;
				UIUtil.BlockScreenForWaiting (true, EEvent_WaitingBlockState.eDelayCard);
				SocketClient.ShareInstance ().SendMsg (cts, (jd) => {
					UIUtil.BlockScreenForWaiting (false, EEvent_WaitingBlockState.eDelayCard);
					STCactivityStageEnd stc = new STCactivityStageEnd ();
					stc.Parse (jd);
					if ( stc.code != ErrorCode.OK ) {
						EventSystem.Instance ().DispatchEvent ("nethint", stc.code);
						return;
					}
					LocalUserData.GetInstance ().GameActInstance.NetUpdata_ActStageTimes (StageID, stc.Times);
					Logger.LogMsg ("stc.Items Count : " + stc.Items.Count);
					SetExpAndGold (stc.RewardExp, stc.RewardGold);
					LocalUserData.GetInstance ().AddItems (stc.Items);
					OnServerEndCbOk (false);
				});
			} else if ( stageType == ELevelType.eDott ) {
				SendGloryEnd ();
			} else if ( stageType == ELevelType.eRob ) {
				IEventFactory.GetInstance ().SendEvent (new Event_SkipBattle_Rob ());
			} else if ( stageType == ELevelType.eWorldBoss ) {
				SendWorldBossFightEnd ();
			}
		}

		/// <summary>
		/// Reports the damage total that OnNormalAttacked stored and, on success, copies the boss
		/// state and rewards into the activity data.
		/// </summary>
		private void SendWorldBossFightEnd () {
			CTSbossFightEnd cts = new CTSbossFightEnd ();
			cts.Stage_id = ActivityID;
			cts.Damage = LocalUserData.GetInstance ().GameActInstance.OnceAttackDamage;
			cts.Validation = LocalUserData.GetInstance ().GetPlayerShowForce (FormationType.eMax);
			SocketClientFactory.GetInstance ().SendMsg (cts, (jo) => {
				STCbossFightEnd stc = new STCbossFightEnd ();
				stc.Parse (jo);
				if ( stc.code != ErrorCode.OK ) {
					EventSystem.Instance ().DispatchEvent ("nethint", stc.code);
					return;
				}
				LocalUserData.GetInstance ().GameActInstance.ReliveTime = stc.ReliveTime;
				LocalUserData.GetInstance ().GameActInstance.BossHp = stc.Boss_hp;
				LocalUserData.GetInstance ().GameActInstance.DamageRank = stc.DamageRank;
				LocalUserData.GetInstance ().GameActInstance.RewardItems = stc.RewardItems;
				OnServerEndCbOk (false);
			});
		}

		private void SendRobEnd (int playerForce = 0, int enemyForce = 0) {
		}

		private void OnServerEndCbOk (bool isCancel = false) {
			EventSystem.Instance ().DispatchEvent ("updataAfterBattle", null);
		}

		private void SendGloryEnd () {
			CTSgloryEnd cts = new CTSgloryEnd ();
			GetGloryEndInfo (ref cts);
			SocketClientFactory.GetInstance ().SendMsg (cts, (jo) => {
				STCgloryEnd stc = new STCgloryEnd ();
				stc.Parse (jo);
				if ( stc.code != ErrorCode.OK ) {
					EventSystem.Instance ().DispatchEvent ("nethint", stc.code);
					return;
				}
				LocalUserData.GetInstance ().GameActInstance.UpdateDottBattleEnd (stc);
				newGold = stc.RewardGold;
				newGloryGold = stc.RewardGlory;
				newExp = stc.RewardExp;
				OnServerEndCbOk (false);
			});
		}

		/// <summary>
		/// In dott stages each new wave also advances StageID by one. The wave message is shown,
		/// and the main health bar legion is chosen again.
		/// </summary>
		private void OnDottLoadNextWave () {
			if ( stageType == ELevelType.eDott ) {
				StageID++;
				MessageBox.Show (MLangMgr.Inst ().GetTextById (70240, new string[] { curEnemyWave.ToString () }), EMsgBoxType.eFlashTips, null, null, string.Empty, string.Empty, false);
			} else {
				MessageBox.Show (MLangMgr.Inst ().GetTextById (70303, new string[] { curEnemyWave.ToString () }), EMsgBoxType.eFlashTips, null, null, string.Empty, string.Empty, false);
			}
			OnLoadActorEnd ();
		}

		private void OnDottPlay () {
			MessageBox.Show (MLangMgr.Inst ().GetTextById (70240, new string[] { curEnemyWave.ToString () }), EMsgBoxType.eFlashTips, null, null, string.Empty, string.Empty, false);
		}

		/// <summary>
		/// Side A status is always saved. A win clears enemy info and sends the player forms; a
		/// loss saves and sends the enemy forms. The tower percent is updated before it is read.
		/// </summary>
		private void GetGloryEndInfo (ref CTSgloryEnd cts) {
			cts.Result = isVictory ? 1 : 0;
			cts.GloryStageID = StageID;
			cts.Validation = LocalUserData.GetInstance ().GetPlayerShowForce (FormationType.eMax);
			UpdatePlayerBattleStatus (EPlayerSide.ePlayerA);
			if ( isVictory ) {
				LocalUserData.GetInstance ().GameActInstance.ClearEnemyBattleInfo ();
				cts.Cards = GetPlayerGloryForm ();
			} else {
				UpdatePlayerBattleStatus (EPlayerSide.ePlayerB);
				cts.Npcs = GetEnemyGlroyForm ();
			}
			UpdateGloryPlayerTowerInfo ();
			cts.TowerInfo = GetGloryTower ();
		}

		private List<gloryFormUpdate> GetPlayerGloryForm () {
			List<gloryFormUpdate> forms = new List<gloryFormUpdate> ();
			SortedList dottForms = LocalUserData.GetInstance ().GameActInstance.GetDottForms ();
			if ( dottForms == null ) {
				Logger.LogWarning (" GetPlayerGloryForm cState is Null! ");
				return forms;
			}
			FormListData formData = null;
			CardBattleStatus cState = null;
			for ( int i = 0, iMax = dottForms.Count; i < iMax; i++ ) {
				if ( dottForms.GetByIndex (i) == null ) {
					continue;
				}
				formData = dottForms.GetByIndex (i) as FormListData;
				if ( formData == null || formData.cardListData == null ) {
					Logger.LogWarning (" GetPlayerGloryForm  GetDottForms is Null! ");
					continue;
				}
				cState = LocalUserData.GetInstance ().GameActInstance.GetCardDottStatusByCardId (formData.cardListData.id);
				if ( cState == null ) {
					continue;
				}
				// A repeated form is removed and added again, moving it to the end.
				if ( forms.Contains (cState.gForm) ) {
					Logger.LogWarning ("Duplicate gloryFormUpdate!");
					forms.Remove (cState.gForm);
				}
				forms.Add (cState.gForm);
			}
			return forms;
		}

		private List<gloryFormUpdate> GetEnemyGlroyForm () {
			// Returns null when there is no enemy status dictionary, whereas GetPlayerGloryForm
			// returns an empty list.
			List<gloryFormUpdate> forms = null;
			Dictionary<int, CardBattleStatus> enemyStatus = LocalUserData.GetInstance ().GameActInstance.GetEnemyFormStatus ();
			if ( enemyStatus == null ) {
				Logger.LogWarning (" GetPlayerGloryForm cState is Null! ");
				return forms;
			}
			forms = new List<gloryFormUpdate> ();
			foreach ( KeyValuePair<int, CardBattleStatus> kv in enemyStatus ) {
				if ( kv.Value == null || kv.Value.gForm == null ) {
					Logger.LogWarning ("GetEnmeyGloryForm data.Value || data.Value.gForm is Null!!");
					continue;
				}
				if ( forms.Contains (kv.Value.gForm) ) {
					Logger.LogWarning ("Duplicate gloryFormUpdate!");
					forms.Remove (kv.Value.gForm);
				}
				forms.Add (kv.Value.gForm);
			}
			return forms;
		}

		private gloryTower GetGloryTower () {
			TowerBattleStatus towerStatus = LocalUserData.GetInstance ().GameActInstance.GetCurTowerInfo ();
			return towerStatus == null ? null : towerStatus.gTower;
		}

		public void SetUserGoldAndExp () {
			LocalUserData.GetInstance ().userListData.exp += newExp;
			LocalUserData.GetInstance ().userListData.gold += newGold;
		}

		/// <summary>
		/// selectIndex starts at 1 and counts only non-null cards, because null entries are not
		/// added; an index of 2 stores the second kept card.
		/// </summary>
		public List<RoleData> ReceiveGachaCard (List<cardInfo> data, int selectIndex) {
			List<RoleData> rdList = new List<RoleData> ();
			RoleData rd = null;
			cardInfo info = null;
			for ( int iMax = data.Count, i = 0; i < iMax; i++ ) {
				info = data [i];
				if ( info != null ) {
					rd = Formula_cs.GetRoleDataByCardInfo (info.card_id, info.hero_id, info.army_id, info.quality, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0);
					rdList.Add (rd);
				}
			}
			LocalUserData.GetInstance ().AddRoleData (rdList [selectIndex - 1]);
			return rdList;
		}

		public void UpdatePlayerBattleStatus (EPlayerSide side) {
			Dictionary<int, BattleLegionData> legionDataDic = GetLegionDataDic (side);
			if ( legionDataDic == null || 0 >= legionDataDic.Count ) {
				Logger.LogWarning (" UdpatePlayerBattleStatus: GetLegionDataDid for Side:" + side.ToString () + " is Null! ");
				return;
			}
			int cardListId = -1;
			CardBattleStatus cState = null;
			gloryFormUpdate gForm = null;
			List<CardBattleStatus> enemyStates = new List<CardBattleStatus> ();
			foreach ( KeyValuePair<int, BattleLegionData> kv in legionDataDic ) {
				if ( kv.Value == null || kv.Value.roleData == null || kv.Value.roleData.cardListData == null ) {
					continue;
				}
				int heroRoleType = kv.Value.roleData.roleHeroInfo.id;
				if ( !kv.Value.mTeamsDic.ContainsKey (heroRoleType) ) {
					continue;
				}
				cardListId = kv.Value.roleData.cardListData.id;
				gForm = new gloryFormUpdate ();
				cState = new CardBattleStatus (gForm);
				gForm.form_id = kv.Key;
				// Truncated percent, so 450 of 600 gives 75. A dead legion reads 0, and values
				// above 100 are capped.
				gForm.hero_hp = (int)(kv.Value.mTeamsDic [heroRoleType].CurHp / kv.Value.mTeamsDic [heroRoleType].TotalHp * 100f);
				if ( !kv.Value.IsAlive ) {
					gForm.hero_hp = 0;
				}
				if ( gForm.hero_hp > 100 ) {
					gForm.hero_hp = 100;
				}
				if ( EnergyDotDic != null && EnergyDotDic.ContainsKey (side) && EnergyDotDic [side].ContainsKey (kv.Key) ) {
					gForm.energy = (int)(EnergyDotDic [side] [kv.Key] / kv.Value.skillData.skill_point * 100f);
				}
				cState.gForm = gForm;
				if ( side == EPlayerSide.ePlayerA ) {
					LocalUserData.GetInstance ().GameActInstance.UpdatePlayerBattleInfo_ByCardState (cardListId, cState);
				} else {
					enemyStates.Add (cState);
				}
			}
			// Enemy states are sorted by descending form id with empty ones last, trimmed to the
			// wave's form count, then given form ids counting down. Three kept states become 3, 2,
			// 1.
			if ( side == EPlayerSide.ePlayerB && enemyStates != null && 0 < enemyStates.Count ) {
				enemyStates.Sort (SortEnemyState);
				// The dott stage of the current wave is the current dott stage id plus the wave
				// number minus 1.
				int dottStageId = LocalUserData.GetInstance ().GameActInstance.GetCurDottStageId () + GetBattleEnmeyCurWave () - 1;
				List<pve_form_info_data> pveList = Formula_cs.GetPveListByTveFormId (((tve_stage_info_data)LocalUserData.GetInstance ().GameActInstance.GetDottEnemy (dottStageId).GetData ()).form_id);
				enemyStates = enemyStates.GetRange (0, pveList.Count);
				for ( int i = 0, iMax = enemyStates.Count; i < iMax; i++ ) {
					cState = enemyStates [i];
					if ( cState == null || cState.gForm == null ) {
						continue;
					}
					cState.gForm.form_id = iMax - i;
					LocalUserData.GetInstance ().GameActInstance.UpdateEnemyBattleInfo (cState);
				}
			}
		}

		/// <summary>
		/// Orders by descending form_id with empty entries last; equal ids return 1.
		/// </summary>
		private int SortEnemyState (CardBattleStatus c1, CardBattleStatus c2) {
			bool isEmpty1 = c1 == null || null == c1.gForm;
			bool isEmpty2 = c2 == null || null == c2.gForm;
			if ( isEmpty1 && isEmpty2 ) {
				return 0;
			}
			if ( isEmpty1 ) {
				return 1;
			}
			if ( isEmpty2 ) {
				return -1;
			}
			if ( c1.gForm.form_id > c2.gForm.form_id ) {
				return -1;
			}
			return 1;
		}

		public void UpdateGloryPlayerTowerInfo () {
			Dictionary<int, BattleLegionData> legionDataDic = GetLegionDataDic (EPlayerSide.ePlayerA);
			if ( legionDataDic == null || 0 >= legionDataDic.Count ) {
				Logger.LogWarning (" UdpatePlayerBattleStatus: GetLegionDataDid for Side:" + EPlayerSide.ePlayerA.ToString () + " is Null! ");
				return;
			}
			int buildingLegionId = BattleDataConst.FRIEND_TEAM_GROUP_BUILD_ID;
			if ( !legionDataDic.ContainsKey (buildingLegionId) ) {
				Logger.LogWarning ("Not found BattleLegionData for buildingLegionId:" + buildingLegionId.ToString ());
				return;
			}
			TowerBattleStatus towerStatus = LocalUserData.GetInstance ().GameActInstance.GetCurTowerInfo ();
			if ( towerStatus == null || towerStatus.gTower == null ) {
				Logger.LogWarning ("TowerBattleStatus is Null!");
				return;
			}
			int buildingRoleType = 1100;
			if ( !legionDataDic [buildingLegionId].mTeamsDic.ContainsKey (buildingRoleType) ) {
				Logger.LogWarning ("not found teamsDic for building!  roleType:" + buildingRoleType);
				return;
			}
			float totalHp = legionDataDic [buildingLegionId].mTeamsDic [buildingRoleType].TotalHp;
			float curHp = legionDataDic [buildingLegionId].mTeamsDic [buildingRoleType].CurHp;
			// Rounds to the nearest percent: 333 of 1000 gives 33, and 335 of 1000 gives 34.
			towerStatus.gTower.hp = (int)(curHp / totalHp * 100f + 0.5f);
			LocalUserData.GetInstance ().GameActInstance.UpdateTowerInfo (towerStatus.gTower, true);
		}

		~BattleData () {
		}
		#endregion

		#region Neutral

		public void ChangeNeutralSide (EPlayerSide side, int legionId) {
			// Only sent while the stage battle is in its battle state.
			if ( StageBattleFactory.GetCurStageBattle ().GetCurState () == StageBattleState.eStateBattle ) {
				IEventFactory.GetInstance ().SendEvent (new Event_ChangeNeutralSide(side, legionId));
			}
		}

		public bool HasNeutralLegion () {
			if ( null == neutralLegionIds || 0 >= neutralLegionIds.Count ) {
				return false;
			}
			return true;
		}

		public void GetCurNeutralSide (int legionId) {

		}

		public bool IsNeutralLegion (int legionId) {
			return neutralLegionIds.Contains (legionId);
		}

		public void SetNeutralData (ELevelType levelType) {
			switch ( levelType ) {
			case ELevelType.ePveLevel:
			case ELevelType.ePveMBoss:
			case ELevelType.ePveLBoss:
				InitPveNeutralData ();
				break;
			default:
				break;
			}
		}

		public EPlayerSide GetNeutralDefaultCenterSide () {
			return stageType != ELevelType.eDott ? EPlayerSide.ePlayerB : EPlayerSide.ePlayerA;
		}

		public EPlayerSide GetNeutralDefaultSide () {
			return GetInstance ().goalType == EGoal.eAttack ? EPlayerSide.ePlayerB : EPlayerSide.ePlayerA;
		}

		/// <summary>
		/// Reads form list key 0 and gives each building entry a consecutive id starting at
		/// BUILD_TEAMGROUP_ID + 101. The list is not cleared first, so repeated calls append.
		/// </summary>
		private bool InitPveNeutralData () {
			if ( null == LocalUserData.GetInstance ().pveFormDatasDic || 0 >= LocalUserData.GetInstance ().pveFormDatasDic.Count ) {
				Logger.LogWarning ("Pve Data is Wrong!");
				return false;
			}
			List<PveFormInfoData> pveListData = LocalUserData.GetInstance ().pveFormDatasDic [0];
			if ( null == pveListData ||  0 >= pveListData.Count ) {
				Logger.LogWarning (" Pve Form Data [0] is Null! ");
				return false;
			}
			legionId = BattleDataConst.BUILD_TEAMGROUP_ID + 101;
			for ( int i = 0, iMax = pveListData.Count; i < iMax; i++ ) {
				if ( pveListData [i].pveFormInfoData.team_type == (int)ETeamType.eBuilding ) {
					neutralLegionIds.Add (legionId);
					legionId++;
				}
			}
			return 0 < neutralLegionIds.Count;
		}

		#endregion

		#region record

		public BattleRecordNode ReadRecord (ERecordType rType) {
			if ( null == reDic || 0 >= reDic.Count || !reDic.ContainsKey (rType) ) {
				Logger.LogWarning ("Not found record for type:" + rType.ToString());
				return null;
			}
			return reDic [rType];
		}

		/// <summary>
		/// Adds a second subscriber to EID_OnActorAttack alongside OnActorAttack; StopRecord
		/// removes it and clears the records.
		/// </summary>
		private void StartRecord () {
			IEventFactory.GetInstance ().RegisterEvent (EventID.EID_OnActorAttack, Record);
		}

		private void StopRecord () {
			IEventFactory.GetInstance ().UnregisterEvent (EventID.EID_OnActorAttack, Record);
			ClearRecord ();
		}

		/// <summary>
		/// 注：玩家的队伍状态应该是友方。所有这里针对玩家作出判断。
		/// </summary>
		/// <param name="data">Data.</param>
		private void Record (EventDataBase data) {
			if ( null == data )
				return;
			if ( data.Id == EventID.EID_OnActorAttack ) {
				Event_ActorAttack ea = data as Event_ActorAttack;
				if ( null == ea ) {
					return;
				}
				// Only positive legion ids are recorded, and each attack overwrites the previous
				// one for that side.
				if ( ea.legionId > 0 ) {
					WriteRecord (ea.playerSide == EPlayerSide.ePlayerA ? ERecordType.eLastAtk_PlayerA : ERecordType.eLastAtk_PlayerB, new BattleRecordNode (ea.playerSide, ea.legionId));
				}
			}
		}

		private void WriteRecord (ERecordType rType, BattleRecordNode data) {
			if ( data == null ) {
				return;
			}
			if ( !reDic.ContainsKey (rType) ) {
				reDic.Add (rType, data);
			} else {
				reDic [rType] = data;
			}
		}

		private void ClearRecord () {
			if ( null == reDic || 0 >= reDic.Count )
				return;
			reDic.Clear ();
		}

		#endregion

		#region  control energy

		public Dictionary<EPlayerSide, Dictionary<int, float>> EnergyDotDic {
			get {
				return this.energyDotDic;
			}
			set {
				this.energyDotDic = value;
			}
		}

		/// <summary>
		/// Sums the hero real properties of every legion except buildings and the relief legion,
		/// optionally only living ones, and counts them in leCount. Returns null when the side has
		/// no records.
		/// </summary>
		public Property GetAllLegionRealPro (EPlayerSide side, out int leCount, bool alive = false) {
			Dictionary<int, BattleLegionData> legionDataDic = GetLegionDataDic (side);
			leCount = 0;
			if ( null == legionDataDic || 0 >= legionDataDic.Count ) {
				Logger.LogWarning ("GetAllLegionPro side:" + side.ToString());
				return null;
			}
			Property totalPro = new Property();
			Property heroPro = null;
			foreach ( var kv in legionDataDic ) {
				if ( kv.Value == null || kv.Value.teamType == ETeamType.eBuilding || kv.Key == BattleDataConst.FRIEND_TEAM_GROUP_ID ) {
					continue;
				}
				if ( alive && !kv.Value.IsAlive ) {
					continue;
				}
				heroPro = GetLegionHeroRealProperty (side, kv.Key);
				if ( null == heroPro ) {
					continue;
				}
				totalPro.AddPro (heroPro);
				leCount ++;
			}
			return totalPro;
		}

		private Property GetLegionHeroRealProperty (EPlayerSide side, int legionId) {
			Dictionary<int, BattleLegionData> legionDataDic = GetLegionDataDic (side);
			if ( legionDataDic == null || !legionDataDic.ContainsKey (legionId) ) {
				Logger.LogWarning ("GetLegionHeroRealProperty null!");
				return null;
			}
			Legion legion = StageBattleFactory.GetCurStageBattle ().GetLegionById (side, legionId);
			if ( null == legion ) {
				return null;
			}
			return legion.GetHeroRealProperty ();
		}

		/// <summary>
		/// Installs the initial energy dictionaries filled by AddRoleSkillInfo, or null for a side
		/// with none.
		/// </summary>
		private void InitEnergyDotDic () {
			EnergyDotDic.Clear ();
			EnergyDotDic.Add (EPlayerSide.ePlayerA, GetInstance ().PlayerAInitEnergy);
			EnergyDotDic.Add (EPlayerSide.ePlayerB, GetInstance ().PlayerBInitEnergy);
		}

		public bool EnergyDotEnough (EPlayerSide side, int legionId, float energy) {
			if ( null == EnergyDotDic [side] || !EnergyDotDic [side].ContainsKey (legionId) ) {
				Logger.LogWarning (" EnergyDotEnergy legionId:" + legionId + " not found! ");
				return false;
			}
			return EnergyDotDic [side] [legionId] >= energy;
		}

		/// <summary>
		/// Spends the full skill_point at once and refuses when the battle has ended or the stored
		/// energy is lower; for example, 80 stored against a cost of 100 returns false.
		/// </summary>
		public bool UseEnergy (EPlayerSide side, int legionId) {
			if ( StageBattleFactory.GetCurStageBattle ().GetCurState () == StageBattleState.eStateEnd )
				return false;
			Dictionary<int, BattleLegionData> legionDataDic = GetLegionDataDic (side);
			if ( null == legionDataDic || !legionDataDic.ContainsKey (legionId) || legionDataDic [legionId].skillData == null ) {
				Logger.LogWarning (" LegionDataDic not found! ");
				return false;
			}
			float value = legionDataDic [legionId].skillData.skill_point;
			if ( !EnergyDotEnough (side, legionId, value) ) {
				return false;
			}
			ChangeEnergy (side, legionId, 0f, value * -1);
			return true;
		}


		public void EnalbeUpdateEnergy (EPlayerSide side, bool enable) {
			switch ( side ) {
			case EPlayerSide.ePlayerA:
				playerAEnableUpdateEnergy = enable;
				break;
			case EPlayerSide.ePlayerB:
				playerBEnableUpdateEnergy = enable;
				break;
			}
		}

		/// <summary>
		/// Both the side's flag and the legion's presence in the energy table are required.
		/// </summary>
		public bool IsEnalbeUpdateEnergy (EPlayerSide side, int legionId) {
			bool canUpdate = false;
			switch ( side ) {
			case EPlayerSide.ePlayerA:
				canUpdate = playerAEnableUpdateEnergy;
				break;
			case EPlayerSide.ePlayerB:
				canUpdate = playerBEnableUpdateEnergy;
				break;
			}
			canUpdate = canUpdate && (null != EnergyDotDic [side]) && (EnergyDotDic [side].ContainsKey (legionId));
			return canUpdate;
		}

		private void NeedToAddEnergy (Event_ActorAttack data) {
			EPlayerSide side = data.playerSide;
			int legionId = data.legionId;
			Dictionary<int, BattleLegionData> legionDataDic = GetLegionDataDic (side);
			if ( null == legionDataDic ) {
				Logger.LogWarning (" Get LegionDataDic is Null! ");
				return;
			}
			if (! legionDataDic.ContainsKey (legionId))
				return;
			if ( legionDataDic [legionId] == null || legionDataDic [legionId].roleData == null )
				return;
			skill_active_info_data_Extend skillData = legionDataDic [legionId].skillData;
			role_info_data roleData = legionDataDic [legionId].roleData.roleHeroInfo;
			if ( skillData == null || null == roleData ) {
				return;
			}
			float v = 0;
			float max = skillData.skill_point;
			// A kill adds kill_anger and is checked first. A hit taken adds max times the smaller
			// of 0.25 and damage/maxHp times hit_anger/1000; max 100, 200 of 1000 damage and
			// hit_anger 500 give 10. Any other attack adds atk_anger.
			if ( data.isKiller ) {
				v += roleData.kill_anger;
			} else if ( data.GetType ().Equals (typeof(Event_ActorBeAttacked)) ) {
				Event_ActorBeAttacked bdata = (Event_ActorBeAttacked)data;
				v += max * Mathf.Min (0.25f, bdata.damage / bdata.maxHp * roleData.hit_anger / 1000f);
			} else {
				v += roleData.atk_anger;
			}
			ChangeEnergy (side, legionId, 0, v);
		}

		public Dictionary<int, BattleLegionData> GetLegionDataDic (EPlayerSide side) {
			Dictionary<int, BattleLegionData> enitysDic = null;
			switch ( side ) {
			case EPlayerSide.ePlayerA:
				enitysDic = mLegionDataDic;
				break;
			case EPlayerSide.ePlayerB:
				enitysDic = mEnemyLegionDataDic;
				break;
			default:
				break;
			}
			return enitysDic;
		}

		/// <summary>
		/// Clamps the new value to the range from 0 to the legion's skill_point; for example, 90
		/// plus 25 with max 100 stores 100. Reaching max sends EID energy update each time, even
		/// when already full. Every change notifies onFreshEnergy, and the main legion bar receives
		/// normalised values.
		/// </summary>
		public void ChangeEnergy (EPlayerSide side, int legionId, float v_ratio, float value) {
			if (! IsEnalbeUpdateEnergy(side, legionId))
				return;
			float max = side == EPlayerSide.ePlayerA ? mLegionDataDic[legionId].skillData.skill_point : mEnemyLegionDataDic[legionId].skillData.skill_point;
			float oldV = EnergyDotDic [side] [legionId];
			float newV = oldV + value;
			newV = Mathf.Max (0, newV);
			if ( newV >= max ) {
				newV = max;
				Event_EnergyUpdate eu = new Event_EnergyUpdate ();
				eu.energy_value = newV;
				eu.playerSide = side;
				eu.legionId = legionId;
				IEventFactory.GetInstance ().SendEvent (eu);
			}
			EnergyDotDic [side] [legionId] = newV;
			if ( onFreshEnergy != null ) {
				onFreshEnergy (side, legionId, newV, max);
			}
			if ( MainBloodSide == side && MainBloodLegionId == legionId ) {
				Event_BattleMainLegionInfo ebm = new Event_BattleMainLegionInfo (
					                                 null,
					                                 new Event_BattleMainLegionInfo.ChangeData (max / max, newV / max, value / max, false, false)
				                                 );
				IEventFactory.GetInstance ().SendEvent (ebm);
			}
			// A full enemy legion always queues an automatic skill, delayed by one second while
			// the battle-show guide is active.
			if ( side == EPlayerSide.ePlayerB && newV == max ) {
				IEventFactory.GetInstance ().SendEvent (new Event_PrepareAutoUseSkill ((int)side, legionId));
				if ( LocalUserData.GetInstance ().userListData.guide_id == Welvavex.Logic.NewbieGuide.Guide_BattleShow.GUIDE_ID ) {
					int callTimer = 0;
					TimerFactory.GetInstance ().CreateAndStart (1000, () => {
						AutoUseSkill (EPlayerSide.ePlayerB);
					}, out callTimer, false, true, true);
				} else {
					AutoUseSkill (EPlayerSide.ePlayerB);
				}
			}
			// A full side A legion auto-casts only in arena, rob or eAuto1 mode.
			if ( EnablePlayerAutoUseSkill () && side == EPlayerSide.ePlayerA && newV == max ) {
				IEventFactory.GetInstance ().SendEvent (new Event_PrepareAutoUseSkill ((int)side, legionId));
				AutoUseSkill (EPlayerSide.ePlayerA);
			}
		}

		private void ClearEnergy () {
			EnergyDotDic.Clear ();
		}

		/// <summary>
		/// Disables both sides and removes the tower timer; the single-side overload leaves the
		/// tower timer running.
		/// </summary>
		private void StopEnergy () {
			EnalbeUpdateEnergy (EPlayerSide.ePlayerA, false);
			EnalbeUpdateEnergy (EPlayerSide.ePlayerB, false);
			if ( onStopEnergy != null ) {
				onStopEnergy ();
			}
			TimerFactory.GetInstance ().Remove (towerEnergyTimerId);
		}

		private void StopEnergy (EPlayerSide eSide) {
			EnalbeUpdateEnergy (eSide, false);
			if ( onStopEnergy != null ) {
				onStopEnergy ();
			}
		}
		#endregion

		#region SkillMachine
		/// <summary>
		/// With isHeroId the id is a role id whose second skill is used. The legion's starting
		/// energy is reset to 0, and its cost and priority are registered on that side's skill
		/// machine. These calls must come before InitData.
		/// </summary>
		public void AddRoleSkillInfo (EPlayerSide side, int aSkill_order, int aLegionId, int aSkillId, int star, bool isHeroId = false) {
			skill_active_info_data_Extend skillEx = null;
			if ( isHeroId ) {
				skillEx = Formula_cs.GetActiveSkillByIDAndStar (Formula_cs.GetRoleInfo (aSkillId).skill_id2, star);
			} else {
				skillEx = Formula_cs.GetActiveSkillByIDAndStar (aSkillId, star);
			}
			float energyAdd = 0;
			if ( side == EPlayerSide.ePlayerA ) {
				if ( null == PlayerAInitEnergy ) {
					PlayerAInitEnergy = new Dictionary<int, float>();
				}
				if ( PlayerAInitEnergy.ContainsKey (aLegionId) ) {
					PlayerAInitEnergy [aLegionId] = energyAdd;
				} else {
					PlayerAInitEnergy.Add (aLegionId, energyAdd);
				}
			} else {
				if ( null == PlayerBInitEnergy ) {
					PlayerBInitEnergy = new Dictionary<int, float>();
				}
				if ( PlayerBInitEnergy.ContainsKey (aLegionId) ) {
					PlayerBInitEnergy [aLegionId] = energyAdd;
				} else {
					PlayerBInitEnergy.Add (aLegionId, energyAdd);
				}
			}
			GetSkillMachine (side).AddSkillInfo (SkillInfoFactory.CreateSkillInfo(aSkill_order, skillEx.skill_priority,
					skillEx.skill_point, aLegionId, side));
		}

		public SkillMachine GetSkillMachine (EPlayerSide side) {
			if ( side == EPlayerSide.ePlayerA ) {
				if ( null == playerASkillMachine ) {
					playerASkillMachine = SkillMachineFactory.CreateNewSKillMachine (side);
				}
				return playerASkillMachine;
			} else {
				if ( null == playerBSkillMachine ) {
					playerBSkillMachine = SkillMachineFactory.CreateNewSKillMachine (side);
				}
				return playerBSkillMachine;
			}
		}

		public TeamSkillMachine GetTeamSkillMachine (EPlayerSide side) {
			if ( side == EPlayerSide.ePlayerA ) {
				return this.playerTSkill;
			} else if ( side == EPlayerSide.ePlayerB ) {
				return this.enemyTSkill;
			}
			return null;
		}

		/// <summary>
		/// Built once with the team skill id current at that time; later id changes and DestroyData
		/// do not rebuild it.
		/// </summary>
		public SkillCommonData GetTeamSkillCommonData (EPlayerSide side) {
			if ( side == EPlayerSide.ePlayerA ) {
				if ( playerTSkillCommonData == null ) {
					playerTSkillCommonData = CreateTeamSkillCommonData (side, PlayerTeamSkillID);
				}
				return playerTSkillCommonData;
			}
			if ( enemyTSkillCommonData == null ) {
				enemyTSkillCommonData = CreateTeamSkillCommonData (side, EnemyTeamSkillID);
			}
			return enemyTSkillCommonData;
		}

		public void InitNewBeiGuideSkillMachine () {
			GetSkillMachine (EPlayerSide.ePlayerB).InitNewBeiGuide ();
		}

		/// <summary>
		/// Side B always queues; side A queues only when auto use is enabled.
		/// </summary>
		public void FreshAutoUseSkill () {
			if ( EnablePlayerAutoUseSkill () ) {
				AutoUseSkill (EPlayerSide.ePlayerA, false);
			}
			AutoUseSkill (EPlayerSide.ePlayerB, false);
		}

		public bool EnablePlayerAutoUseSkill () {
			return stageType == ELevelType.ePvpArena || mPlayModel == EPlayerPlayModel.eAuto1 || ELevelType.eRob == stageType;
		}
		#endregion

		#region 战斗事件流程控制

		private void OnEvent_HeroSkill (EventDataBase data) {
		}

		private void OnEvent_JudgeHeroSkillEnable (EventDataBase data) {
		}

		private void OnSkillStataChangeCb (SkillBase skill, ESkillState skillState) {
		}


		/// <summary>
		/// Stores the wave and queues every other flow event. If no further wave loads, the queue
		/// is released and replayed at once; otherwise it stays reserved until OnNewEnemyAppearEnd
		/// runs.
		/// </summary>
		private void LoadNextWaveEnemy (EventDataBase data) {
			Event_LoadNextWaveEnemy em = (Event_LoadNextWaveEnemy)data;
			curEnemyWave = em.curWave;
			ReserveAllEventHandle (EventID.EID_LoadNextWaveEnemy);
			if ( !CurRoleAllDead (EPlayerSide.ePlayerB) ) {
				OnNewEnemyAppearEnd ();
			}
		}

		/// <summary>
		/// For side B, asks the stage battle to load the next wave. On success it announces the
		/// wave, queues an automatic skill, and after 100 ms restarts enemy passives plus side A
		/// passives aimed at enemies, for living legions only. Side A always returns false.
		/// </summary>
		public bool CurRoleAllDead (EPlayerSide side) {
			if ( side == EPlayerSide.ePlayerB ) {
				bool result = StageBattleFactory.GetCurStageBattle ().LoadNextWave (side);
				if ( result ) {
					OnDottLoadNextWave ();
					
					AutoUseSkill (side);
					int timerId = -1;
					TimerFactory.GetInstance ().CreateAndStart (100, () => {
						StartPassiveSkill (this.enemyLegionDataDic, EPlayerSide.ePlayerB);
						if ( BattleData.GetInstance ().sideAPsvSkillForBList != null ) {
							foreach ( var skillCD in BattleData.GetInstance().sideAPsvSkillForBList ) {
								if ( (skillCD.heroLegion as ILegion).IsAlive () ) {
									SkillFactory.GetInstance ().Start_2_0 (skillCD.id);
								}
							}
						}
					}, out timerId, false, true, true);
				}
				return result;
			}
			return false;
		}

		public int GetBattleEnemyTotalWave () {
			return FormationMgr.GetInstance ().GetTotalWave (EPlayerSide.ePlayerB);
		}

		public int GetBattleEnmeyCurWave () {
			return curEnemyWave;
		}

		/// <summary>
		/// Plays appear effects. Without a boss flag the sequence ends at once. Otherwise skill
		/// time is frozen and the camera animates to the boss, and the chain continues through
		/// StartAppearEffectEndTimer, ShowAppearEffectEnd_Camera and ShowAppearEffectEnd, all
		/// sharing eventN.
		/// </summary>
		private void OnNewEnemyAppear (EventDataBase data) {
			this.eventN = (Event_NewEnemyAppear)data;
			EnemyAppearParam p;
			ITargetFlag flag = null;
			Vector3 flagPos = Vector3.zero;
			GameObject bossGo = null;
			bool showCenter = true;
			for ( int i = 0, iMax = eventN.showTypeList.Count; i < iMax; i++ ) {
				p = eventN.showTypeList [i];
				flag = p.flag;
				if ( p.showType == (int)EShowType.eShowAndBoss ) {
					bossGo = flag.GetGameObject ();
				}
				ShowAppearEffect (p.side, flag);
			}
			if ( !showCenter || null == bossGo ) {
				OnNewEnemyAppearEnd ();
				return;
			}
			flagPos = bossGo.transform.position;
			TimeClock.GameClock.GetInstance ().SetCSharpTimeScale (TimeClock.EScaleTimeType.eSkill, 0);
			int temTimer = -1;
			StageBattleFactory.GetCurStageBattle ().OnUseMainCamera_Begin ();

			FollowTargetCamera ftc = GetStageBattleMainCamera_FollowTargetCamera ();
			if ( null != ftc ) {
				ftc.RecordTempCameraGo ();
				int delayTime = CameraAnimMgr.GetInstance ().Play (CameraAnimType.eSkill, "SkillAttack", "SkillAttack1", flagPos);
				TimerFactory.GetInstance ().CreateAndStart (delayTime, StartAppearEffectEndTimer, out temTimer, false, true, true);
			} else {
				Logger.LogWarning (" FollowTargetCamera is null!! direct end!");
				ShowAppearEffectEnd ();
			}
		}

		/// <summary>
		/// Replays the appear effects and shows the boss splash for the last boss entry, then
		/// returns the camera after one second.
		/// </summary>
		public void StartAppearEffectEndTimer () {
			if ( null == eventN ) {
				Logger.Assert (false, " EnemyAppear EffectPlayCenter Event is Null!! ");
				ShowAppearEffectEnd ();
				return;
			}
			EnemyAppearParam p;
			EShowType lastShowType = EShowType.eHide;
			int lastShowRoleId = 0;
			ITargetFlag flag = null;
			for ( int i = 0, iMax = eventN.showTypeList.Count; i < iMax; i++ ) {
				p = eventN.showTypeList [i];
				flag = p.flag;
				if ( flag == null ) {
					continue;
				}
				ShowAppearEffect (p.side, flag);
				if ( p.showType == (int)EShowType.eShowAndBoss ) {
					lastShowType = EShowType.eShowAndBoss;
					lastShowRoleId = p.roleId;
				}
			}
			if ( lastShowType == EShowType.eShowAndBoss ) {
				role_info_data roleData = Formula_cs.GetRoleInfo (lastShowRoleId);
				Logger.LogWarning (" warning !! boss !! ");
				if ( roleData != null ) {
					EffectPlayCenter.GetInstance ().ShowSplash ("UI/Effect/splash_enemyBoss.prefab", roleData, null);
				}
			}

			int tempTimer = -1;
			TimerFactory.GetInstance ().CreateAndStart (1000, ShowAppearEffectEnd_Camera, out tempTimer, false, true, true);
		}

		public FollowTargetCamera GetStageBattleMainCamera_FollowTargetCamera () {
			if ( null != StageBattleFactory.GetCurStageBattle ().GetMainCameraRootGo () ) {
				return StageBattleFactory.GetCurStageBattle().GetMainCameraRootGo().GetComponent (typeof(FollowTargetCamera)) as FollowTargetCamera;
			}
			return null;
		}

		public void ShowAppearEffect (EPlayerSide side, ITargetFlag flag) {
			if ( null == flag ) {
				return;
			}
			GameObject gameObj = flag.GetFlyNumLoc ();
			if ( null == flag || null == gameObj ) {
				return;
			}
			string ourUrl = "Effect/Text_Our_Debuff_yuanjun.prefab";
			string enemyUrl = "Effect/Text_enemy_Debuff_yuanjun.prefab";
			string url = side == EPlayerSide.ePlayerA ? ourUrl : enemyUrl;
			EffectPlayCenter.GetInstance ().PlaySceneEffect (url, gameObj.transform.position, 0f, null);
		}

		public void ShowAppearEffectEnd_Camera () {
			FollowTargetCamera camera = GetStageBattleMainCamera_FollowTargetCamera ();
			if ( null != camera ) {
				camera.CloseUpBack (.5f, ShowAppearEffectEnd, string.Empty, true);
			} else {
				ShowAppearEffectEnd ();
			}
		}



		/// <summary>
		/// Reactivates the flags' objects, restores skill time and the main camera, then finishes
		/// the sequence.
		/// </summary>
		public void ShowAppearEffectEnd (string key = "") {
			if ( null == eventN ) {
				Logger.Assert (false, " ShowApperaEffectEnd eventData is Null!");
				return;
			}
			EnemyAppearParam p;
			GameObject go;
			for ( int i = 0, iMax = eventN.showTypeList.Count; i < iMax; i++ ) {
				p = eventN.showTypeList [i];
				if ( p.flag == null ) {
					continue;
				}
				go = p.flag.GetGameObject ();
				if ( null == go ) {
					continue;
				}
				go.SetActive (true);
			}
			TimeClock.GameClock.GetInstance ().ReSetCSharpTimeScale (EScaleTimeType.eSkill);
			StageBattleFactory.GetCurStageBattle ().OnUseMainCamera_End ();
			StageBattleFactory.GetCurStageBattle ().ActiveCurBattleFrame ();
			OnNewEnemyAppearEnd ();
		}

		/// <summary>
		/// Handlers are restored before EndCb and the replay, so the queued events reach their real
		/// handlers.
		/// </summary>
		private void OnNewEnemyAppearEnd () {
			ReleaseAllEventHandle ();
			if ( null != eventN && null != eventN.EndCb ) {
				eventN.EndCb (eventN.dataHolder);
			}
			eventN = null;
			ExecutePendingEvent ();
		}

		#endregion

		#region TeamSkill

		/// <summary>
		/// With fewer enemy roles than the eCount5 value, the enemy has no team skill (-1).
		/// Otherwise the hand from up to five roles selects a passive entry, whose active skill id
		/// is used.
		/// </summary>
		public void UpdateEnemySkill () {
			Dictionary<int, RoleData> teamLists = new Dictionary<int, RoleData>();
			List<int> surIds = new List<int>();
			teamLists.Clear ();
			teamLists = GetRoleDataList (EPlayerSide.ePlayerB, 5);
			if ( teamLists != null ) {
				if ( (int)CountToId.eCount5 > teamLists.Count ) {
					EnemyTeamSkillID = -1;
				} else {
					UtilForFrame.AddCards (teamLists);
					EShowHand showHand = Formula_cs.CalculateShowHand (teamLists, surIds);
					int skillId = Formula_cs.GetPassiveSkillByID ((int)showHand).skill_active_id;
					EnemyTeamSkillID = skillId;
				}
			}
		}

		/// <summary>
		/// Keys the player's battle team from 1 in list order before evaluating the hand.
		/// </summary>
		public void UpdateTemSkill () {
			List<RoleData> rdList = Formula_cs.GetBattleTeam ();
			Dictionary<int, RoleData> rdDic = new Dictionary<int, RoleData>();
			for ( int i = 1, iMax = rdList.Count; i <= iMax; i++ ) {
				rdDic.Add (i, rdList [i - 1]);
			}
			UtilForFrame.AddCards (rdDic);
			PlayerTeamSkillID = Formula_cs.GetPassiveSkillByID ((int)Formula_cs.CalculateShowHand (rdDic, null)).skill_active_id;
		}

		public void UseTeamSKill (EPlayerSide side) {
			if ( side == EPlayerSide.ePlayerA ) {
				IsTeamSkillDone = true;
			} else if ( side == EPlayerSide.ePlayerB ) {
				IsEnemyTeamSkillDone = true;
			}
		}

		public int GetTeamSkillId (EPlayerSide side) {
			if ( side == EPlayerSide.ePlayerA ) {
				return BattleData.GetInstance ().PlayerTeamSkillID;
			} else if ( side == EPlayerSide.ePlayerB ) {
				return BattleData.GetInstance ().EnemyTeamSkillID;
			}
			return -1;
		}

		public bool EnableUseTeamSkill (EPlayerSide side) {
			if ( side == EPlayerSide.ePlayerA ) {
				return !IsTeamSkillDone;
			} else if ( side == EPlayerSide.ePlayerB ) {
				return !IsEnemyTeamSkillDone;
			}
			return false;
		}

		#endregion

		#region WorldBoss

		/// <summary>
		/// The first killing blow unregisters this one-shot listener and kills every living side B
		/// legion.
		/// </summary>
		public void OnWorldBossPlay () {
			IEventFactory.GetInstance ().RegisterEvent (EventID.EID_LegionKillerAttack, WorldBossBeKilled);
		}

		private void WorldBossBeKilled (EventDataBase eData) {
			IEventFactory.GetInstance ().UnregisterEvent (EventID.EID_LegionKillerAttack, WorldBossBeKilled);

			StageBattleFactory.GetCurStageBattle ().KillAllAlive (EPlayerSide.ePlayerB, false);
		}

		#endregion
	}
}
