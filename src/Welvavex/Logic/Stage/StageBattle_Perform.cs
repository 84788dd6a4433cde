/*
 * Runs a scripted demonstration battle on top of StageBattle, with a fixed player formation (form
 * 2) against a fixed enemy formation (form 1). Preloading loads the scene, the pre-battle story
 * and the role assets, and copies both formations into LocalUserData. Start subscribes the
 * scripted handlers, and Destroy unsubscribes them and hands StageBattleFactory back to the
 * regular battle stage. Control then runs from OnPreCreateEnd through eStatePrepare and
 * PreparePlay into eStateBattle, where Play forces fixed skill points and energy. Timers,
 * storyboards and events stage the enemy and ally entrances, and the guide-end event moves the
 * game to the home stage.
 */
using System;
using System.Collections.Generic;
using static ZensaRix.Db.ini_form_info;
using ZensaRix.Event;
using ZensaRix.Res;
using ZensaRix.Time;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.GameLib;
using Welvavex.GameLib.General.GoPool;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Formation.Mgr;
using Welvavex.Logic.Role;
using Welvavex.Logic.Skill;
using Welvavex.Logic.Story;
using Welvavex.Logic.UData;
using UnityEngine;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Logic.Util;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.Stage
{
	public class StageBattle_Perform: StageBattle
	{

		#region global
		/// <summary>
		/// Created lazily by GetInstace with stage id 5; only this class can assign it, and
		/// Shutdown leaves it in place.
		/// </summary>
		private static StageBattle_Perform instance;
		/// <summary>
		/// Form id for side A, used by SetPlayerRole, LoadPerformPveFromInfo and LoadPlayerInfo.
		/// </summary>
		public const int performPlayer = 2;
		/// <summary>
		/// Form id for side B; LoadPlayerInfo uses it for any side other than ePlayerA.
		/// </summary>
		public const int performEnemy = 1;

		private StageBattle_Perform(int id)
			:
			base(id)
		{
			// OnStoryEndBefoBtl plays this track at volume 0.6.
			main_bgm = "bgm_battle";
		}

		#endregion global

		#region life

		/// <summary>
		/// Lazy creation with no locking; the first caller creates the stage with id 5.
		/// </summary>
		public static StageBattle_Perform GetInstace()
		{
			if (instance == null)
				instance = new StageBattle_Perform(5);
			return instance;
		}

		public override void Shutdown()
		{
			base.Shutdown();
		}

		#endregion life

		#region interface

		public override void OnPreload()
		{
			GoPoolFactory.CreatePoolMgr();
			LoadMgrFact.Inst().AddRes(ELoaderType.eLoadSceneWithBundle, "Battle_Scene_500", null);

			StoryMgrFact.Inst().PreloadRes(EStoryChanceID.eBefoBtlAnim);
			// Must run before InitRole, because SetPlayerRole reads
			// pveFormDatasDic[performPlayer], which this fills when not in single mode.
			LoadPerformPveFromInfo();
			RoleUtil.PreLoadRole_Perform();
		}

		override public bool IsNeedShowLoadUI()
		{
			return true;
		}


		public override void Start(StageParam param)
		{
			// Built up front so CreatePlayerName can look the frame up and forward it later;
			// Destroy removes it.
			GUIFrameMgrFactory.GetInstance().BuildFrame<CreatePlayerFrame>((int)GUIFrameID.eCreatePlayerFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
			IEventFactory.GetInstance().RegisterEvent((int)EEventID.Perform_NewEntryGame, new Void_EventDataBase(OnNewEntryGame));
			IEventFactory.GetInstance().RegisterEvent((int)EEventID.StageBattlePerformEnd, new Void_EventDataBase(StageBattlePerformEnd));
			IEventFactory.GetInstance().RegisterEvent((int)EEventID.AppearanceEnemy, new Void_EventDataBase(AppearanceEnemy));
			IEventFactory.GetInstance().RegisterEvent((int)EEventID.AppearenceFriends, new Void_EventDataBase(AppearenceFriends));
			IEventFactory.GetInstance().RegisterEvent((int)EEventID.TeamSkillEndCB, new Void_EventDataBase(OnTeamSkillEndCB));
			IEventFactory.GetInstance().RegisterEvent((int)EEventID.GuideEnd, new Void_EventDataBase(OnGuideEnd));
			// The handlers are subscribed before base.Start, so events raised during the base
			// start reach them.
			base.Start(param);
		}

		public override void Destroy(Void_Void finCB)
		{
			IEventFactory.GetInstance().UnregisterEvent((int)EEventID.StageBattlePerformEnd, new Void_EventDataBase(StageBattlePerformEnd));
			IEventFactory.GetInstance().UnregisterEvent((int)EEventID.AppearanceEnemy, new Void_EventDataBase(AppearanceEnemy));
			IEventFactory.GetInstance().UnregisterEvent((int)EEventID.AppearenceFriends, new Void_EventDataBase(AppearenceFriends));
			// Points the shared current-battle reference at the regular eStageBattle stage, so
			// callers of StageBattleFactory.GetCurStageBattle stop getting this stage.
			StageBattleFactory.SetStageBattle((StageBattle)StageMgr.Inst().GetStage(EStageType.eStageBattle));
			GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCreatePlayerFrame);
			IEventFactory.GetInstance().UnregisterEvent((int)EEventID.Perform_NewEntryGame, new Void_EventDataBase(OnNewEntryGame));
			IEventFactory.GetInstance().UnregisterEvent((int)EEventID.TeamSkillEndCB, new Void_EventDataBase(OnTeamSkillEndCB));
			IEventFactory.GetInstance().UnregisterEvent((int)EEventID.GuideEnd, new Void_EventDataBase(OnGuideEnd));
			base.Destroy(finCB);
		}

		/// <summary>
		/// When the team skill ends, side B's teams are stopped first, and a 7000 ms timer then
		/// runs TimeCb to kill whatever on side B is still alive.
		/// </summary>
		void OnTeamSkillEndCB(EventDataBase data)
		{
			IBattleTeamFactory.GetInstance().StopAll(EPlayerSide.ePlayerB);
			int timerId = 0;
			TimerFactory.GetInstance().CreateAndStart(7000, TimeCb, out timerId);
		}

		void TimeCb()
		{
			KillAllAlive(EPlayerSide.ePlayerB, false);
		}

		protected override void OnStoryEndBefoBtl()
		{
			int timerId = -1;
			// Base pre-battle handling is delayed by 1000 ms, but the battle music starts at once.
			TimerFactory.GetInstance().CreateAndStart(1000, base.OnStoryEndBefoBtl, out timerId);
			Welvavex.Logic.Audio.Mgr.AudioMgr.GetInstance().Play(main_bgm, 0.6f);
		}

		protected override void ChangeState(StageBattleState aState)
		{

			// State is stored before the switch, so ePreStory stays recorded while the opening
			// animation plays.
			state = aState;
			Logger.LogMsg("ChangeState" + aState.ToString());
			switch (state)
			{
				// The opening story is played first, and its finish callback hands ePreStory on
				// to base.ChangeState.
				case StageBattleState.ePreStory:
					{
						//开场后才显示选人界面
						OnFirstStory();
						break;
					}
				default:
					base.ChangeState(aState);
					break;
			}
		}

		private void OnFirstStory()
		{
			// The UI mask event is sent before the opening animation starts.
			IEventFactory.GetInstance().SendEvent(new EventDataBase((int)EEventID.OnUIMask));
			StoryMgrFact.Inst().PlayAnim(EStoryChanceID.eFirstEntryAnim, OnFirstStoryFinCB);
		}

		void OnFirstStoryFinCB()
		{
			// Passes ePreStory to the base pre-story handling.
			base.ChangeState(StageBattleState.ePreStory);
		}

		/// <summary>
		/// Runs once: it shows the name entry frame and then removes its own subscription.
		/// </summary>
		private void StageBattlePerformEnd(EventDataBase data)
		{
			CreatePlayerName();
			ZensaRix.Event.IEventFactory.GetInstance().UnregisterEvent((int)EEventID.StageBattlePerformEnd, new Void_EventDataBase(StageBattlePerformEnd));
		}

		public override void EnablePanCamera(bool enable)
		{
			// The argument is overwritten, so the base always receives false and panning can't be
			// turned on in this stage.
			enable = false;
			base.EnablePanCamera(enable);
		}

		public override void EnableDragTeam(bool flag)
		{
			// Same pattern: team dragging stays disabled whatever the caller passes.
			flag = false;
			base.EnableDragTeam(flag);
		}

		public override void ChangeCameraControl(bool flag)
		{
			// Camera control is likewise forced off.
			flag = false;
			base.ChangeCameraControl(flag);
		}


		void CreatePlayerName()
		{
			// UI input is re-enabled so the player can type a name, and isUpdateName is cleared
			// before the frame is forwarded.
			GUIFrameMgrFactory.GetInstance().EnableUIInput(true, EUIRootType.eUIRoot);
			//编辑名称界面
			CreatePlayerFrame create_player_ui = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCreatePlayerFrame) as CreatePlayerFrame;
			if (create_player_ui != null)
			{
				create_player_ui.isUpdateName = false;
			}

			GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eCreatePlayerFrame, true, null);


		}

		/// <summary>
		/// Freezes time and shows storyboard session 991 on a transparent frame; its onEvent is
		/// ResetTime, which lets time run again, and the handler then unsubscribes itself so it
		/// fires only once.
		/// </summary>
		private void AppearanceEnemy(EventDataBase data)
		{
			Step_PauseTime t = new Step_PauseTime();
			t.timePauseOrRun = true;
			t.Enter();

			Step_ShowStoryboard step = new Step_ShowStoryboard();
			step.frameTransparent = true;
			step.sessionId = 991;
			step.onEvent = ResetTime;
			step.Enter();

			ZensaRix.Event.IEventFactory.GetInstance().UnregisterEvent((int)EEventID.AppearanceEnemy, new Void_EventDataBase(AppearanceEnemy));
		}

		/// <summary>
		/// Same as AppearanceEnemy with session 992, but no onEvent is set, so this method doesn't
		/// resume time itself.
		/// </summary>
		private void AppearenceFriends(EventDataBase data)
		{
			Step_PauseTime t = new Step_PauseTime();
			t.timePauseOrRun = true;
			t.Enter();

			Step_ShowStoryboard step = new Step_ShowStoryboard();
			step.frameTransparent = true;
			step.sessionId = 992;
			step.Enter();

			ZensaRix.Event.IEventFactory.GetInstance().UnregisterEvent((int)EEventID.AppearenceFriends, new Void_EventDataBase(AppearenceFriends));
		}

		/// <summary>
		/// not work
		/// </summary>
		void OnAppearenceFriends()
		{
		}

		void ResetTime()
		{
			// Setting false is the counterpart of the true used to pause in the appearance
			// handlers.
			Step_PauseTime t = new Step_PauseTime();
			t.timePauseOrRun = false;
			t.Enter();
		}

		void OnNewEntryGame(EventDataBase data)
		{
			// Passes step 2 to HomeHandler.GuideEnd.
			HomeHandler.GuideEnd(2);
		}

		public void BattleScene()
		{
			ShowBattleScene();
		}

		//===========================主流程==================================

		/// <summary>
		/// 1. Init Data And Create Scene ;
		/// </summary>
		public override void OnPreCreateEnd()
		{
			// Data and camera setup come first; the relief-troop callback is hooked before the
			// state moves to eStatePrepare.
			Logger.LogWarning(" OnPreCreateEnd ");
			InitData();
			SetCameraInfo();
			EnableCameraControl(false);
			EnablePanCamera(false);
			BattleData.GetInstance().CloseSkillBtnEffect = false;
			//里格援兵成功时的回调
			BattleData.GetInstance().onReliefTroopOk += OnReliefTroopOk;
			ChangeCurCamera(true);

			ChangeState(StageBattleState.eStatePrepare);
		}

		
		protected override void OnStatePrepare()
		{
			EventSystem.Instance().RegistEventListener("updataAfterBattle", OnUpdAftBtl);
			SkillFactory.GetInstance().Init();
			IUIWeatherFactory.getInstance().LoadWeather(BattleData.GetInstance().GetBattleWeatherName());
			// Network reminders are switched to lazy-silent mode for the scripted battle.
			IGameNetFactory.GetInstance().ChangeRemindMode(ENetRemindMode.eLazySilence);
			BattleData.GetInstance().ResumeTime();
			// Called directly here, so preparation flows straight into PreparePlay.
			PreparePlay();
		}

		/// <summary>
		/// 2. Init Role;
		/// </summary>
		protected override void InitRole()
		{
			// Caches the team manager, then builds the player side before the enemy side;
			// PveLevelID is fixed to 1. The guide skill machine is set up after roles are loaded,
			// and OnBattleEndCb is attached last.
			battleTeam = IBattleTeamFactory.GetInstance();
			SetPlayerRole(BattleData.GetInstance().PlayerState);
			BattleData.GetInstance().PveLevelID = 1;//是第几关
			SetEnemyRole();
			LoadRole();
			BattleData.GetInstance().InitNewBeiGuideSkillMachine();
			battleTeam.AttachOnBattleEndCb(OnBattleEndCb);
		}

		/// <summary>
		/// 3. For use Team Skill
		/// </summary>
		protected override bool EnableUseHeroSkill(int btnId)
		{
			// The button id must be a legion id that SetPlayerRole put into playerRoleDic, that
			// is, 1 upward.
			return BattleData.GetInstance().playerRoleDic.ContainsKey(btnId) && GetEnableUseSkill();
		}

		//------------------------------构造数据--------------------------
		public override void SetPlayerRole(EGroupState aGroupState)
		{
			// Clears playerRoleDic and gives each formation entry whose team_type isn't 3 the next
			// legion id. Example: entries with team types 1, 3, 2 become legions 1 and 2, because
			// the type-3 entry doesn't use up an id.
			OffenseOrDefense(aGroupState);
			List<PveFormInfoData> pveFormDatas = LocalUserData.GetInstance().pveFormDatasDic[performPlayer];//获取格式化的数据
			Dictionary<int, RoleData> roleDic = BattleData.GetInstance().playerRoleDic;//清空原有的数据
			roleDic.Clear();
			int legionId = 1;
			foreach (PveFormInfoData iter in pveFormDatas)
			{
				if (!roleDic.ContainsKey(legionId))
				{
					// The RoleData is built before the team_type test, so type-3 entries also get
					// one, which is then dropped.
					RoleData roleData = Formula_cs.GetRoleDataByPveFormList(iter.pveFormInfoData, false);
					if (iter.pveFormInfoData.team_type != 3)
					{
						roleDic.Add(legionId, roleData);
						BattleData.GetInstance().AddPlayerLegion(legionId, roleData);
						legionId++;
					}
					else
					{
					}
				}
			}
		}

		public void LoadPerformPveFromInfo()
		{
			List<ZensaRix.Db.ini_form_info.ini_form_info_data> playerMemData = Formula_cs.GetIniFormInfo(performPlayer);
			List<ZensaRix.Db.ini_form_info.ini_form_info_data> perEnemyData = Formula_cs.GetIniFormInfo(performEnemy);
			// If either formation list is null or empty, it asserts and returns before the
			// BattleData stage fields are set.
			if (playerMemData == null || 0 >= playerMemData.Count || perEnemyData == null || 0 >= perEnemyData.Count)
			{
				Logger.Assert(false, "perform Info is Null!!");
				return;
			}

			// Formation entries are copied into LocalUserData only outside single mode; the stage
			// fields below are set in both modes.
			if (!SysUtil.isSingle)
			{
				foreach (ZensaRix.Db.ini_form_info.ini_form_info_data data in playerMemData)
				{
					LocalUserData.GetInstance().AddPveFormData_IniForm(data);
				}

				foreach (ZensaRix.Db.ini_form_info.ini_form_info_data data in perEnemyData)
				{
					LocalUserData.GetInstance().AddPveFormData_IniForm(data);
				}
			}
			BattleData.GetInstance().StageID = 1;
			BattleData.GetInstance().stageType = ELevelType.ePveLevel;
			BattleData.GetInstance().goalType = EGoal.eAttack;
		}

		//-------------------------------构造模型---------------------------------
		protected override void LoadRole(EGroupState ourState, EGroupState enemyState, Vector3 ourPos, Vector3 enemyPos)
		{
			// Positions and fight states for both sides are set before any form info is loaded.
			battleTeam.SetPlayerPos(EPlayerSide.ePlayerA, ourPos);
			battleTeam.SetPlayerPos(EPlayerSide.ePlayerB, enemyPos);
			battleTeam.SetPlayerFightState(EPlayerSide.ePlayerA, ourState);
			battleTeam.SetPlayerFightState(EPlayerSide.ePlayerB, enemyState);
			LoadPlayerInfo(EPlayerSide.ePlayerA);
			LoadPlayerInfo(EPlayerSide.ePlayerB);
		}

		private void LoadPlayerInfo(EPlayerSide side)
		{
			if (battleTeam == null)
			{
				battleTeam = IBattleTeamFactory.GetInstance();
			}

			int pveFormId = 0;
			if (side == EPlayerSide.ePlayerA)
			{
				pveFormId = performPlayer;
			}
			else
			{
				pveFormId = performEnemy;
			}

			// Loads the pve form chosen above: side A gets 2 and side B gets 1.
			battleTeam.LoadFormInfo(EFormInfoType.ePveForm, side, pveFormId, ELevelType.ePveLevel);
		}

		//-------------------------------出牌---------------------------------

		public override void PreparePlay()
		{
			// The callback given to ForwardFrame is what moves the stage into eStateBattle.
			GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eStageBattleFrame, true, () =>
			{
				ChangeState(StageBattleState.eStateBattle);
			});
			SetOperableClampOffsetType(EClampOffsetType.eNone);
			DestroySelectedEffect();
			EndPrepareSoldier();

			Event_BattleStart battleStartEvent = new Event_BattleStart();
			battleStartEvent.cameraRoot = mainCamera.transform.parent.gameObject;
			Legion legion = null;
			// Finds the first side-A legion among ids 1 to 5. If there is none, the intro camera
			// event is skipped, and the end handler runs directly before the form is saved.
			for (int i = 1; i <= 5; i++)
			{
				legion = GetLegionById(EPlayerSide.ePlayerA, i);
				if (legion != null)
				{
					break;
				}
			}
			if (legion == null)
			{
				OnBattleStartEventEnd();
				SaveCurForm(EPlayerSide.ePlayerA, true);
				return;
			}
			// Relies on the legion id matching a key that SetPlayerRole added to playerRoleDic.
			battleStartEvent.legionRoleData = BattleData.GetInstance().playerRoleDic[legion.LegionId];
			// The intro event targets the first member of that legion's hero team, and
			// OnBattleStartEventEnd runs as its back-to-normal callback.
			battleStartEvent.targetLegionGo = legion.HeroTeam.GetMemberList()[0].GetGameObject();
			battleStartEvent.onBacktToNormalEndCb = OnBattleStartEventEnd;
			IEventFactory.GetInstance().SendEvent(battleStartEvent);
		}

		protected override void Play()
		{
			base.Play();
			// These fixed values overwrite what base.Play set. They need entries for player
			// legions 1 to 5 and enemy legion 3.
			BattleData.GetInstance().mLegionDataDic[1].skillData.skill_point = 1800;
			BattleData.GetInstance().mLegionDataDic[2].skillData.skill_point = 3600;
			BattleData.GetInstance().mLegionDataDic[3].skillData.skill_point = 1800;
			BattleData.GetInstance().mLegionDataDic[4].skillData.skill_point = 3600;
			BattleData.GetInstance().mLegionDataDic[5].skillData.skill_point = 3600;
			BattleData.GetInstance().EnergyDotDic[EPlayerSide.ePlayerA][1] = 1400;
			BattleData.GetInstance().EnergyDotDic[EPlayerSide.ePlayerA][3] = 466;
			// Anger gain from hits and kills is zeroed for legion 1, and hit anger for legion 3.
			BattleData.GetInstance().mLegionDataDic[1].roleData.roleHeroInfo.hit_anger = 0;
			BattleData.GetInstance().mLegionDataDic[1].roleData.roleHeroInfo.kill_anger = 0;
			BattleData.GetInstance().mLegionDataDic[3].roleData.roleHeroInfo.hit_anger = 0;
			BattleData.GetInstance().mEnemyLegionDataDic[3].skillData.skill_point = 2000;
			BattleData.GetInstance().EnergyDotDic[EPlayerSide.ePlayerB][3] = 1400;

			List<int> table = new List<int>();
			Dictionary<int, RoleData> roleDic = new Dictionary<int, RoleData>();
			roleDic.Clear();
			// The fresh dictionary is replaced by side A's role data (argument -1), and cards are
			// added for it before the hand is calculated against an empty table.
			roleDic = BattleData.GetInstance().GetRoleDataList(EPlayerSide.ePlayerA, -1);
			UtilForFrame.AddCards(roleDic);
			EShowHand eShowHandResult = Formula_cs.CalculateShowHand(roleDic, table);
			// The player team skill is fixed to id 200101.
			int teamSkillId = 200101;
			BattleData.GetInstance().PlayerTeamSkillID = teamSkillId;
			Logger.LogWarning(" Perform Play! ");
			EnablePanCamera(false);
			EnableCameraControl(false);
			//if the 2d cam is used
			if (null != mainCamRootGo)
			{
				Transform cam2D = mainCamRootGo.transform.FindChild("Cam2D");
				if (null != cam2D)
				{
					cam2D.gameObject.SetActive(true);
				}
			}
			// A subscription is added each time Play runs; OnAutoUseSkillOk removes it.
			IEventFactory.GetInstance().RegisterEvent((int)EEventID.AutoUseSkillOk, OnAutoUseSkillOk);
		}

		/// <summary>
		/// Ignores every message except an auto skill from enemy legion 3 on side B. That one ends
		/// the subscription and sends UseHeroSkillOver to release the card progress bar.
		/// </summary>
		void OnAutoUseSkillOk(EventDataBase eData)
		{
			Event_PrepareAutoUseSkill autoMsg = eData as Event_PrepareAutoUseSkill;
			if (autoMsg == null)
			{
				return;
			}

			if (autoMsg.playerSide == (int)EPlayerSide.ePlayerB && autoMsg.legionId == 3)
			{
				IEventFactory.GetInstance().UnregisterEvent((int)EEventID.AutoUseSkillOk, OnAutoUseSkillOk);
				IEventFactory.GetInstance().SendEvent(new EventDataBase((int)EEventID.UseHeroSkillOver));//使用成功  放开卡牌进度条
			}
		}

		protected override void OnExcPlayerPressCb(bool aPressed)
		{
		}


		public override void UseHeroSkill(string msg, GameObject btnGo, Vector3 btnPos, bool force = false)
		{
			base.UseHeroSkill(msg, btnGo, btnPos, force);
		}

		public override void UseTeamSkill(EPlayerSide side)
		{
			base.UseTeamSkill(side);
			// Only a side-A team skill wipes out side B; a side-B team skill just does the base
			// work.
			if (side == EPlayerSide.ePlayerA)
			{
				battleTeam.KillAll(EPlayerSide.ePlayerB);
			}
		}

		/// <summary>
		/// The arguments are ignored. A 2000 ms timer is created unstarted and then started, and it
		/// announces the ally entrance through AppearanceFriend.
		/// </summary>
		void OnReliefTroopOk(RoleData td, int heroType, GameObject dieLegionUI, int dieLegionId)
		{
			int timerId = 0;
			TimerFactory.GetInstance().Create(2000, AppearanceFriend, out timerId, false, false);
			TimerFactory.GetInstance().Start(timerId);
			Logger.LogWarning("------------------ StageBattle_Perform_ reinforceOk! ");
		}

		void AppearanceFriend()
		{
			Event_AppearanceFriend t = new Event_AppearanceFriend();
			IEventFactory.GetInstance().SendEvent(t);
		}

		public override bool LoadNextWave(EPlayerSide side)
		{
			// The base result is discarded: after the base call the enemy entrance is announced,
			// and the method always returns false.
			base.LoadNextWave(side);
			Event_AppearanceEnemy t = new Event_AppearanceEnemy();
			IEventFactory.GetInstance().SendEvent(t);
			return false;
		}

		private void OnGuideEnd(EventDataBase data)
		{
			StepTwo2Home();
		}

		/// <summary>
		/// Stops battle sound effects and destroys the team manager, fetching it first if the field
		/// is null. The field is then cleared, so a later LoadPlayerInfo fetches it again, and UI
		/// input is re-enabled before moving to the home stage.
		/// </summary>
		public void StepTwo2Home()
		{
			SoundMgr.GetInstance().StopBattleSE();
			if (battleTeam == null)
			{
				battleTeam = IBattleTeamFactory.GetInstance();
			}
			battleTeam.Destroy();
			battleTeam = null;
			GUIFrameMgrFactory.GetInstance().EnableUIInput(true, EUIRootType.eUIRoot);
			NextStage(EStageType.eStageHome);
		}

		protected override void OnBattleEndCb(EPlayerSide side)
		{
			// All colliders are opened and the battle frame is deactivated; after 2000 ms the
			// stage moves to eAftStory.
			Step_EnableColliders tool = new Step_EnableColliders() { type = (int)Welvavex.Logic.NewbieGuide.EColliderState.eAllOpen };
			tool.Enter();
			GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eStageBattleFrame, true, null);
			int timerId = -1;
			TimerFactory.GetInstance().CreateAndStart(2000, ()=>
			{
				ChangeState(StageBattleState.eAftStory);
			}, out timerId);
		}

		void PlayStory()
		{
			// Moves to eAftStory at once, without the 2000 ms delay used in OnBattleEndCb.
			ChangeState(StageBattleState.eAftStory);
		}

		protected override void ReFreshBattleFrame(bool active)
		{
			base.ReFreshBattleFrame(active);
		}

		/// <summary>
		/// These empty overrides keep the base time-over and pause handling from running in this
		/// stage.
		/// </summary>
		protected override void OnBattleTimeOver()
		{
		}

		public override void OnApplicationPause(bool aPause)
		{

		}

		#endregion interface
	}

	public class StageBattleFactory
	{
		/// <summary>
		/// The stage returned by GetCurStageBattle: whatever was last passed to SetStageBattle, and
		/// null until the first call.
		/// </summary>
		static StageBattle curInstance;

		public static void SetStageBattle(StageBattle instance)
		{
			curInstance = instance;
		}

		public static StageBattle GetCurStageBattle()
		{
			return curInstance;
		}
	}
}
