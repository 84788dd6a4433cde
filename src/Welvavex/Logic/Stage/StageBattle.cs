using System;
using UnityEngine;
using ZensaRix.Event;
using ZensaRix.Res;
using ZensaRix.Time;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Formation.Mgr;
using Welvavex.Logic.Skill;
using Welvavex.Logic.Story;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;
using Welvavex.Logic.Util;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.Stage
{
	/// <summary>
	/// 战斗舞台. Loads the battle scene of BattleData's stage and runs the battle through its
	/// states: ePreStory (the story before the battle) -> eStatePrepare (the roles are laid out)
	/// -> eStateBattle (the fight and its clock) -> eStateEnd (the result, sent to the server) ->
	/// eAftStory. The battle ends when one side's group is all dead (IBattleTeam's end callback)
	/// or when the clock runs out (the side BattleData names wins).
	/// </summary>
	public class StageBattle : NeedForRole
	{
		/// <summary>
		/// Sent as a time, wave or wave count, it hides that display (BattleData.SetTime).
		/// </summary>
		public const int HiddenTimeCode = -99;
		/// <summary>
		/// 战斗时长(秒) and the last seconds that are counted down on screen.
		/// </summary>
		public const int BattleTimeLimit = 180;
		public const int CountDownTime = 10;

		public delegate void OnChangeStateCb(StageBattleState aState);
		public delegate void OnTimeOutCb(int second);
		public event OnChangeStateCb onChangeStateCb;
		public event Void_Void onLoadNextWave;
		public event Void_Void onPlayerPress;
		public event Void_Void onPlayerPressOver;
		public event Void_Void onStopAllCb;
		public event OnTimeOutCb onTimeOut;

		protected StageBattleState state = StageBattleState.eNone;
		protected string main_bgm = "bgm_battle";
		private bool enableUseSkill = false;
		private bool cameraControlBeforeMainCamera = false;

		private static StageBattle instance = null;
		public static StageBattle GetInstance()
		{
			if (instance == null)
			{
				instance = new StageBattle(4);
				// the current stage battle, until a scripted one (StageBattle_Perform) takes its place
				StageBattleFactory.SetStageBattle(instance);
			}
			return instance;
		}

		protected StageBattle(int id) : base(id)
		{
			selfCameraName = "MainCamera_Battle";
		}

		#region life
		public override bool IsNeedShowLoadUI()
		{
			return true;
		}

		public override void OnPreload()
		{
			LoadMgrFact.Inst().AddRes(ELoaderType.eLoadSceneWithBundle, BattleData.GetInstance().mMapString, null);
			StoryMgrFact.Inst().PreloadRes(EStoryChanceID.eBefoBtlAnim);
		}

		public override void Start(StageParam param)
		{
			StageBattleFactory.SetStageBattle(this);
			state = StageBattleState.eNone;
			GameObject resGo = GameObject.Find("ResInterface");
			ResInterface resInter = null == resGo ? null : resGo.GetComponent<ResInterface>();
			sceneRoot = null == resInter ? null : resInter.GetGo("BattleRoot");
			if (null == sceneRoot)
			{
				sceneRoot = resGo;
			}
			if (null != GameObject.Find(selfCameraName))
			{
				InitCamera(sceneRoot);
			}
			GUIFrameFact.Build_BattleUI();
			base.Start(param);
			OnPreCreateEnd();
		}

		/// <summary>
		/// The same battle again on the loaded scene (a retry from the result frame).
		/// </summary>
		public void Start()
		{
			Clear();
			if (null != battleTeam)
			{
				battleTeam.DetachOnBattleEndCb(OnBattleEndCb);
				battleTeam.Destroy();
				battleTeam = null;
			}
			state = StageBattleState.eNone;
			OnPreCreateEnd();
		}

		public override void Destroy(Void_Void finCB)
		{
			UnregisterTimer();
			EventSystem.Instance().UnregistEventListener("updataAfterBattle", OnUpdAftBtl);
			if (null != battleTeam)
			{
				battleTeam.DetachOnBattleEndCb(OnBattleEndCb);
				battleTeam.Destroy();
			}
			BattleData.GetInstance().Quit();
			// the battle's legions, roles and handlers go; the stage stays for the way back
			BattleData.GetInstance().ReFresh("Next");
			state = StageBattleState.eNone;
			GUIFrameMgrFactory.GetInstance().destroyFrameFinCB = finCB;
			GUIFrameFact.Destroy_BattleUI();
			base.Destroy(null);
		}

		public override void Shutdown()
		{
			state = StageBattleState.eNone;
			enableUseSkill = false;
			base.Shutdown();
		}

		public StageBattleState GetCurState()
		{
			return state;
		}
		#endregion

		#region states
		/// <summary>
		/// 1. The scene is there: data, roles and camera, then the story before the battle.
		/// </summary>
		public virtual void OnPreCreateEnd()
		{
			InitData();
			SetCameraInfo();
			EnableCameraControl(false);
			EnablePanCamera(false);
			ChangeCurCamera(true);
			ChangeState(StageBattleState.ePreStory);
		}

		protected virtual void ChangeState(StageBattleState aState)
		{
			state = aState;
			if (null != onChangeStateCb)
			{
				onChangeStateCb(aState);
			}
			IEventFactory.GetInstance().SendEvent(new Event_StageBattleStateChange(aState));
			switch (aState)
			{
				case StageBattleState.eFirstStory:
				case StageBattleState.ePreStory:
					StoryMgrFact.Inst().PlayAnim(EStoryChanceID.eBefoBtlAnim, OnStoryEndBefoBtl);
					break;
				case StageBattleState.eStatePrepare:
					OnStatePrepare();
					break;
				case StageBattleState.eStateBattle:
					Play();
					break;
				case StageBattleState.eStateEnd:
					OnStateEnd();
					break;
				case StageBattleState.eAftStory:
					StoryMgrFact.Inst().PlayAnim(EStoryChanceID.eAftBtlAnim, OnStoryEndAftBtl);
					break;
			}
		}

		protected virtual void OnStoryEndBefoBtl()
		{
			AudioMgr.GetInstance().Play(main_bgm, 0.6f, true);
			ChangeState(StageBattleState.eStatePrepare);
		}

		/// <summary>
		/// The story after the battle has ended: the scripted first battle's end
		/// (StageBattle_Perform names the player then).
		/// </summary>
		protected virtual void OnStoryEndAftBtl()
		{
			if (this == StageBattle_Perform.GetInstace())
			{
				IEventFactory.GetInstance().SendEvent(new Event_StageBattlePerformEnd());
			}
		}

		/// <summary>
		/// 2. Prepare: the player may still move the legions; PreparePlay leads into the battle.
		/// </summary>
		protected virtual void OnStatePrepare()
		{
			EventSystem.Instance().RegistEventListener("updataAfterBattle", OnUpdAftBtl);
			SkillFactory.GetInstance().Init();
			EnableDragTeam(true);
			EnableCameraControl(true);
			BattleData.GetInstance().ResumeTime();
			PreparePlay();
		}

		public virtual void PreparePlay()
		{
			SetOperableClampOffsetType(EClampOffsetType.eNone);
			DestroySelectedEffect();
			EndPrepareSoldier();
			SaveCurForm(EPlayerSide.ePlayerA, false);
			// the helper picked before the battle comes in; the battle frame reads its legion
			if (BattleData.GetInstance().reliefTroop)
			{
				BattleData.GetInstance().ShowReliefTroopGo(BattleDataConst.FRIEND_TEAM_GROUP_ID);
			}
			ReFreshBattleFrame(true);
			OnBattleStartEventEnd();
		}

		protected virtual void OnBattleStartEventEnd()
		{
			ChangeState(StageBattleState.eStateBattle);
		}

		/// <summary>
		/// 3. The fight: both sides go, the clock runs down from BattleTimeLimit.
		/// </summary>
		protected virtual void Play()
		{
			if (null == battleTeam)
			{
				battleTeam = IBattleTeamFactory.GetInstance();
			}
			EnableDragTeam(false);
			enableUseSkill = true;
			BattleData.GetInstance().Play();
			BattleData.GetInstance().onTimerChangeCb += OnTimerChange;
			BattleData.GetInstance().SetTime(BattleTimeLimit);
			battleTeam.Fight();
		}

		/// <summary>
		/// IBattleTeam's end callback: winSide has won.
		/// </summary>
		protected virtual void OnBattleEndCb(EPlayerSide winSide)
		{
			if (StageBattleState.eStateEnd == state)
			{
				return;
			}
			UnregisterTimer();
			enableUseSkill = false;
			BattleData.GetInstance().BattleEnd();
			int starCount = 0;
			bool isVictory = BattleData.GetInstance().CalculateResult(ref starCount);
			Logger.LogMsg("StageBattle OnBattleEndCb win side: " + winSide + " victory: " + isVictory);
			BattleData.GetInstance().NotificationServer(isVictory, starCount);
			ChangeState(StageBattleState.eStateEnd);
		}

		protected virtual void OnStateEnd()
		{
			if (null != battleTeam)
			{
				battleTeam.StopAll();
			}
			EnableCameraControl(false);
			EnablePanCamera(false);
		}

		/// <summary>
		/// The server has taken the result: the story after the battle.
		/// </summary>
		protected virtual void OnUpdAftBtl(EventBase data)
		{
			if (StageBattleState.eStateEnd == state)
			{
				ChangeState(StageBattleState.eAftStory);
			}
		}

		/// <summary>
		/// The clock has run out: the side that BattleData names for a timeout wins.
		/// </summary>
		protected virtual void OnBattleTimeOver()
		{
			if (StageBattleState.eStateBattle != state || null == battleTeam)
			{
				return;
			}
			EPlayerSide winSide = BattleData.GetInstance().GetOverTimeWinSide();
			battleTeam.OneGroupAllDie(EPlayerSide.ePlayerA == winSide ? EPlayerSide.ePlayerB : EPlayerSide.ePlayerA);
		}

		private void OnTimerChange(int minute, int second)
		{
			if (StageBattleState.eStateBattle != state || 0 > minute || 0 > second)
			{
				return;
			}
			int left = minute * 60 + second;
			if (0 >= left)
			{
				OnBattleTimeOver();
			}
			else if (CountDownTime >= left && null != onTimeOut)
			{
				onTimeOut(left);
			}
		}

		private void UnregisterTimer()
		{
			BattleData.GetInstance().onTimerChangeCb -= OnTimerChange;
		}
		#endregion

		#region data and roles
		protected virtual void InitData()
		{
			// the roles fill the starting-energy tables that InitData makes the battle's own
			InitRole();
			BattleData.GetInstance().InitData();
		}

		protected virtual void InitRole()
		{
			battleTeam = IBattleTeamFactory.GetInstance();
			SetPlayerRole(BattleData.GetInstance().PlayerState);
			SetEnemyRole();
			LoadRole();
			battleTeam.AttachOnBattleEndCb(OnBattleEndCb);
		}

		protected override void LoadRole()
		{
			LoadRole(playerAState, playerBState, playerAGroupPos, playerBGroupPos);
		}

		/// <summary>
		/// Side A from its form, side B from the enemy form the start's reply gave (kept under
		/// BattleData.PveLevelID).
		/// </summary>
		protected virtual void LoadRole(EGroupState ourState, EGroupState enemyState, Vector3 ourPos, Vector3 enemyPos)
		{
			battleTeam.SetPlayerPos(EPlayerSide.ePlayerA, ourPos);
			battleTeam.SetPlayerPos(EPlayerSide.ePlayerB, enemyPos);
			battleTeam.SetPlayerFightState(EPlayerSide.ePlayerA, ourState);
			battleTeam.SetPlayerFightState(EPlayerSide.ePlayerB, enemyState);
			battleTeam.LoadFormInfo(EFormInfoType.ePlayer, EPlayerSide.ePlayerA, mCurFormId, BattleData.GetInstance().stageType);
			battleTeam.LoadPlayerBInfo(BattleData.GetInstance().stageType, EPlayerSide.ePlayerB, BattleData.GetInstance().PveLevelID);
		}

		public Legion GetLegionById(EPlayerSide side, int legionId)
		{
			if (null == battleTeam)
			{
				return null;
			}
			return battleTeam.GetLegionById(side, legionId);
		}

		public virtual bool LoadNextWave(EPlayerSide side)
		{
			if (null == battleTeam)
			{
				return false;
			}
			bool ret = battleTeam.LoadNextWave(side);
			if (ret && null != onLoadNextWave)
			{
				onLoadNextWave();
			}
			return ret;
		}

		public void ReliefTroopGo(TeamData[] teamDatas)
		{
			if (null == battleTeam || null == teamDatas)
			{
				return;
			}
			battleTeam.AddPlayerRoleTroopTeams(EPlayerSide.ePlayerA, teamDatas, playerAGroupPos, playerAGroupPos);
		}

		public void AutoLoadPlayAInfo(bool syncToServer)
		{
			if (null == battleTeam)
			{
				battleTeam = IBattleTeamFactory.GetInstance();
			}
			ClearAllTeam(EPlayerSide.ePlayerA);
			battleTeam.LoadFormInfo(EFormInfoType.ePlayer, EPlayerSide.ePlayerA, mCurFormId, BattleData.GetInstance().stageType);
			SaveCurForm(EPlayerSide.ePlayerA, syncToServer);
		}

		public void KillAllAlive(EPlayerSide side, bool imme)
		{
			if (null != battleTeam)
			{
				battleTeam.KillAll(side, imme);
			}
		}

		public bool NeedToUpdateMainLegion()
		{
			return null != battleTeam && battleTeam.NeedToUpdateMainLegion();
		}

		public void EndPrepareSoldier()
		{
			if (null != battleTeam)
			{
				battleTeam.EndPrepareSoldier();
			}
		}

		public override void DestroySelectedEffect()
		{
			if (null != battleTeam)
			{
				battleTeam.DeleteSelectedEffect();
			}
		}

		public void HiddenAllFlag(bool hidden)
		{
			if (null != battleTeam)
			{
				battleTeam.HiddenAllFlag(hidden);
			}
		}

		public void HideBuilding(bool hide)
		{
			if (null != battleTeam)
			{
				battleTeam.HideBuilding(hide);
			}
		}

		public void StopAll()
		{
			if (null != battleTeam)
			{
				battleTeam.StopAll();
			}
			if (null != onStopAllCb)
			{
				onStopAllCb();
			}
		}

		/// <summary>
		/// The whole side A at once: "Offense", "AutoOffense", "Defense", "Forward", "StandBy",
		/// "GoHome", "Fight".
		/// </summary>
		public void CollectiveCmd(string cmd)
		{
			if (null == battleTeam)
			{
				return;
			}
			switch (cmd)
			{
				case "Offense": battleTeam.Offense(); break;
				case "AutoOffense": battleTeam.AutoOffense(); break;
				case "Defense": battleTeam.Defense(); break;
				case "Forward": battleTeam.Forward(); break;
				case "StandBy": battleTeam.StandBy(); break;
				case "GoHome": battleTeam.GoHome(); break;
				case "Fight": battleTeam.Fight(); break;
				default: Logger.LogWarning("StageBattle CollectiveCmd unknown: " + cmd); break;
			}
		}

		public void Tactic1()
		{
			if (null != battleTeam)
			{
				battleTeam.Tactic1();
			}
		}

		public void Tactic2()
		{
			if (null != battleTeam)
			{
				battleTeam.Tactic2(BattleTeamUtil.BattleCenter, null);
			}
		}

		/// <summary>
		/// Switches between the manual and the auto play model.
		/// </summary>
		public void SpeedUp()
		{
			if (!BattleData.GetInstance().EnableChangePlayModel(true))
			{
				return;
			}
			EPlayerPlayModel model = BattleData.GetInstance().GetPlayModel() == EPlayerPlayModel.eManual ? EPlayerPlayModel.eAuto1 : EPlayerPlayModel.eManual;
			BattleData.GetInstance().SwitchPlayModel(model);
		}

		public void Clear()
		{
			UnregisterTimer();
			if (null != battleTeam)
			{
				battleTeam.StopAll();
			}
			BattleData.GetInstance().Quit();
		}

		/// <summary>
		/// Back from the battle to the map.
		/// </summary>
		public void GoBattle2Map()
		{
			Clear();
			NextStage(EStageType.eStageHome);
		}
		#endregion

		#region skills
		public bool GetEnableUseSkill()
		{
			return enableUseSkill && StageBattleState.eStateBattle == state;
		}

		protected virtual bool EnableUseHeroSkill(int btnId)
		{
			if (!GetEnableUseSkill() || !BattleData.GetInstance().mLegionDataDic.ContainsKey(btnId))
			{
				return false;
			}
			BattleLegionData data = BattleData.GetInstance().mLegionDataDic[btnId];
			if (null == data.skillData)
			{
				return false;
			}
			return BattleData.GetInstance().EnergyDotEnough(EPlayerSide.ePlayerA, btnId, data.skillData.skill_point);
		}

		/// <summary>
		/// In the battle a hero button uses that legion's skill; before it, it selects the legion.
		/// </summary>
		public override void OnHeroBtnClick(string msg, GameObject btnGo, Vector3 btnPos)
		{
			if (StageBattleState.eStateBattle == state)
			{
				UseHeroSkill(msg, btnGo, btnPos);
			}
			else
			{
				base.OnHeroBtnClick(msg, btnGo, btnPos);
			}
		}

		public virtual void UseHeroSkill(string msg, GameObject btnGo, Vector3 btnPos, bool force = false)
		{
			int legionId;
			if (string.IsNullOrEmpty(msg) || !int.TryParse(msg, out legionId))
			{
				return;
			}
			if (!force && !EnableUseHeroSkill(legionId))
			{
				return;
			}
			BattleLegionData data;
			if (!BattleData.GetInstance().mLegionDataDic.TryGetValue(legionId, out data) || null == data.skillCommonData)
			{
				return;
			}
			if (null == data.skillCommonData.heroLegion)
			{
				data.skillCommonData.heroLegion = GetLegionById(EPlayerSide.ePlayerA, legionId);
			}
			if (!SkillFactory.GetInstance().EnableUse_2_0(data.skillCommonData))
			{
				return;
			}
			BattleData.GetInstance().UseEnergy(EPlayerSide.ePlayerA, legionId);
			SkillFactory.GetInstance().Start_2_0(data.skillCommonData.id);
		}

		public virtual void UseTeamSkill(EPlayerSide side)
		{
			SkillCommonData data = BattleData.GetInstance().GetTeamSkillCommonData(side);
			if (null != data)
			{
				OnPlaySkill(true);
				SkillFactory.GetInstance().Start_2_0(data.id);
				OnSkillEndCb(true);
			}
			BattleData.GetInstance().UseTeamSKill(side);
		}

		public void OnPlaySkill(bool isTeamSkill)
		{
			enableUseSkill = false;
		}

		/// <summary>
		/// A skill has run: the team skill's end (TeamSkillEndCB) or that of a skill the skill
		/// machine used, the enemy's (eEnemySkillEnd); the scripted battle and its guide wait
		/// for them.
		/// </summary>
		public void OnSkillEndCb(bool isTeamSkill)
		{
			enableUseSkill = StageBattleState.eStateBattle == state;
			IEventFactory.GetInstance().SendEvent(isTeamSkill ? (EventDataBase)new Event_TeamSkillEnd() : new Event_EnemySkillEnd());
		}
		#endregion

		#region camera and input
		/// <summary>
		/// A tap on the ground: besides what NeedForRole does with it, the enemy legion there is
		/// picked, as the selected legion's target.
		/// </summary>
		protected override void OnOnePointClick(Vector2 pos)
		{
			base.OnOnePointClick(pos);
			Vector3 groundPos;
			float distance;
			int legionId = -1;
			if (null != battleTeam && ScreenPos2GroundPos(pos, out groundPos, out distance)
				&& battleTeam.GetOneLegion(ref groundPos, ref legionId, EPlayerSide.ePlayerB, EPlayerSide.ePlayerA))
			{
				battleTeam.SetPrepareTarget(legionId);
			}
		}

		public virtual void ChangeCameraControl(bool flag)
		{
			EnableCameraControl(flag);
			EnablePanCamera(flag);
		}

		public void EnableAllInput(bool flag)
		{
			EnableUserInput(flag);
			EnableDragTeam(flag);
			ChangeCameraControl(flag);
		}

		public void DestroyEnablePan()
		{
			EnablePanCamera(false);
		}

		protected virtual void SetCameraInfo()
		{
			if (null != mainCamera)
			{
				SetMainCamera(mainCamera);
			}
		}

		protected void ChangeCurCamera(bool toBattle)
		{
			EnableCamera(toBattle);
		}

		protected void SetOperableClampOffsetType(EClampOffsetType clampType)
		{
			GameObject root = GetMainCameraRootGo();
			if (null == root)
			{
				return;
			}
			OperableCamera[] cams = root.GetComponents<OperableCamera>();
			if (null == cams)
			{
				return;
			}
			foreach (OperableCamera cam in cams)
			{
				cam.SetClampType(clampType);
			}
		}

		protected void ShowBattleScene()
		{
			if (null != sceneRoot)
			{
				sceneRoot.SetActive(true);
			}
		}

		public Component GetCameraParentComp(Type compType)
		{
			GameObject root = GetMainCameraRootGo();
			return null == root ? null : root.GetComponent(compType);
		}

		/// <summary>
		/// The legion the camera goes to next (side A's nearest, or the next one).
		/// </summary>
		public GameObject ChangeView(out float minDis, bool getNext = true)
		{
			return GetTeamGo(out minDis, getNext);
		}

		public void OnUseMainCamera_Begin()
		{
			cameraControlBeforeMainCamera = EnableCameraControl();
			EnableCameraControl(false);
		}

		public void OnUseMainCamera_End()
		{
			EnableCameraControl(cameraControlBeforeMainCamera);
		}

		public void PanCameraBegin(Vector3 groundPos, Vector3 touchPos)
		{
			OnExcPlayerPressCb(true);
		}

		public void PanCameraEnd()
		{
			OnExcPlayerPressCb(false);
		}

		protected virtual void OnExcPlayerPressCb(bool aPressed)
		{
			if (aPressed)
			{
				if (null != onPlayerPress)
				{
					onPlayerPress();
				}
			}
			else if (null != onPlayerPressOver)
			{
				onPlayerPressOver();
			}
		}

		/// <summary>
		/// Plays the animation of the named camera object and calls finCb when it is over.
		/// </summary>
		public void PlayCameraAnim(string cameraName, Void_Void finCb)
		{
			GameObject camGo = GameObject.Find(cameraName);
			if (null == camGo)
			{
				camGo = GetMainCameraRootGo();
			}
			Animation anim = null == camGo ? null : camGo.GetComponentInChildren(typeof(Animation)) as Animation;
			float length = 0f;
			if (null != anim && null != anim.clip)
			{
				anim.Play();
				length = anim.clip.length;
			}
			int timerId = -1;
			TimerFactory.GetInstance().CreateAndStart((int)(length * 1000), () =>
			{
				if (null != finCb)
				{
					finCb();
				}
			}, out timerId, false, false, true);
		}

		public void ActiveCurBattleFrame()
		{
			GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eStageBattleFrame, false, null);
		}

		protected virtual void ReFreshBattleFrame(bool active)
		{
			if (active)
			{
				ActiveCurBattleFrame();
			}
			else
			{
				GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eStageBattleFrame, false, null);
			}
		}
		#endregion
	}
}
