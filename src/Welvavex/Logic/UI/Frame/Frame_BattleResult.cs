/*
 * Runs the post-battle result window for both wins and losses. On activation it subscribes one
 * handler to the battle-clear, PVE-back and go-on-game button events, plays the drop-in animation
 * and sets which buttons show. On deactivation it unsubscribes that handler and destroys any
 * loaded hero model. A button press goes through NeedAddReinforcePlayer, which may first send the
 * player home for an active newbie guide. It then records the pressed button and, when an unknown
 * reinforcement player helped, offers a friend request before GoOnPlayerEvent dispatches on the
 * recorded event id. Other members load a hero model into a given parent, fill the result panel,
 * pick lose-screen tip buttons from team reminders and restart the same stage through the server.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Res;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Logic.UData;
using Welvavex.Logic.Scene;
using ZensaRix.Db;
using ZensaRix.Event;
using ZensaRix.NetWork;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.CoDef;
using ZensaRix.Util;
using ZensaRix.Time;
using Welvavex.Logic.Util;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Frame;

namespace Welvavex.Logic.UI.Frame
{
  /*this class not use DOTween, we separate the UI logic and Animation logic in BattleResult*/
// BattleResult can be the win-UI and also the lose-UI
  public class BattleResultFrame : GUIFrameDefaultImpl
  {
    /// <summary>
    /// Hero model instantiated by Onload3DFinish; OnDeactive destroys it.
    /// </summary>
    private GameObject hero3Dgo = null;
    private Transform lastHero3DgoParent = null;
    /// <summary>
    /// Handler of the last pressed button, set in NeedAddReinforcePlayer and read by
    /// GoOnPlayerEvent, possibly after a friend dialog or timer, so it must be set before either
    /// path runs.
    /// </summary>
    protected BtnMonoHandler curPlayerEvent = null;
    /// <summary>
    /// Parent for the hero model and role data for its scale, both stored by LoadHero3D before the
    /// bundle loads and read in Onload3DFinish; a second LoadHero3D before the first load finishes
    /// overwrites them.
    /// </summary>
    Transform transParent = null;
    role_info.role_info_data rData = null;
    /// <summary>
    /// Frame whose root InitResultUI searches for the result panel; eNone until a subclass sets it.
    /// </summary>
    protected GUIFrameID m_ParentFrame = GUIFrameID.eNone;

    private ELevelType stageType = ELevelType.eMax;

    public BattleResultFrame(int id) : base(id) { }
    /// <summary>
    /// When this is ePvpArena, NeedAddReinforcePlayer skips the guide redirect to home; the default
    /// eMax does not skip it.
    /// </summary>
    public ELevelType mStageType
    {
      get
      {
        return stageType;
      }
      set
      {
        stageType = value;
      }
    }

    public override void OnInitOnce()
    {
      base.OnInitOnce();
    }

    public override void OnDestroy()
    {
      base.OnDestroy();
    }

    public override void OnActive()
    {
      base.OnActive();

      // add event on when active and only once
      GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleClear] += this.NeedAddReinforcePlayer;
      GUIEventMgr.funcs[(int)GUIFrameEventID.eOnBattlePveBack] += this.NeedAddReinforcePlayer;
      GUIEventMgr.funcs[(int)GUIFrameEventID.eGoOnGame] += this.NeedAddReinforcePlayer;

      // animation
      Animation anim = GetRoot().GetComponent(typeof(Animation)) as Animation;
      anim.Play("WindowDown");

      ControlBtnShow();
    }
    protected virtual void ControlBtnShow()
    {
      // Win layout: back and continue are visible, and the "Button" container that holds the
      // lose-screen tip buttons used by ShowHidenBtn is hidden.
      GetRoot().transform.Find("Button_back").gameObject.SetActive(true);
      GetRoot().transform.Find("Button_continue").gameObject.SetActive(true);

      GetRoot().transform.Find("Button").gameObject.SetActive(false);
    }
    public override void OnDeactive()
    {
      // remove the event on deactive and add on active
      GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleClear] -= this.NeedAddReinforcePlayer;
      GUIEventMgr.funcs[(int)GUIFrameEventID.eOnBattlePveBack] -= this.NeedAddReinforcePlayer;
      GUIEventMgr.funcs[(int)GUIFrameEventID.eGoOnGame] -= this.NeedAddReinforcePlayer;

      base.OnDeactive();

      // The reference is not cleared after Destroy; a later model load replaces it.
      if (null != hero3Dgo)
      {
        GameObject.Destroy(hero3Dgo);
      }
    }

    public override void OnRelease()
    {
      // should NOT destroy here if we dont want to load it in the next time
      base.OnRelease();
    }
    
    /// <summary>
    /// Reports, for the current guide id, whether a guide redirect to home applies, without
    /// navigating; some guide ids qualify outright, others only once the stage that unlocks a given
    /// home feature is active.
    /// </summary>
    protected bool IsNeedGoHome()
    {
      int guide_id = LocalUserData.GetInstance().userListData.guide_id;
      if (guide_id == Guide_BattleShow.GUIDE_ID || guide_id == Guide_GetHero1.GUIDE_ID ||
        guide_id == Guide_NewFeatureQuestFly.GUIDE_ID || guide_id == Guide_ShowTaskFirst.GUIDE_ID ||
        guide_id == Guide_NewFeatureGoldGachaFly.GUIDE_ID || guide_id == Guide_NewFeatureEquipmentsFly.GUIDE_ID ||
        guide_id == Guide_HeroWearEquipment.GUIDE_ID || guide_id == Guide_NewFeatureDiamondGachaFly.GUIDE_ID
        )
      {
        return true;
      }
      else if (guide_id == Guide_DailyQuest.GUIDE_ID || guide_id == Guide_NewFeatureCheckInFly.GUIDE_ID ||
        guide_id == Guide_CheckIn.GUIDE_ID || guide_id == Guide_NewFeatureActivityFly.GUIDE_ID ||
        guide_id == Guide_NewFeatureEvolveFly.GUIDE_ID || guide_id == Guide_HeroEvolve.GUIDE_ID)
      {
        return true;
      }
      else if (guide_id == Guide_DiamondGacha.GUIDE_ID || guide_id == Guide_NewFeatureFormFly.GUIDE_ID || 
        guide_id == Guide_HeroForm.GUIDE_ID || guide_id == Guide_Task4CallHero.GUIDE_ID)
      {
        if (IsHomeFeatureStagePassed(EHomeFeature.eCallHeroIcon))
        {
          return true;
        }
        else
        {
          return false;
        }
      }
      else if (guide_id == Guide_CallHero.GUIDE_ID || guide_id == Guide_SecondHeroForm.GUIDE_ID || 
        guide_id == Guide_NewFeatureHeroSkillLevelUpFly.GUIDE_ID)
      {
        if (IsHomeFeatureStagePassed(EHomeFeature.eHeroSkillLevelUp))
        {
          return true;
        }
        else
        {
          return false;
        }
      }
      else if (guide_id == Guide_HeroSkillLevelUp.GUIDE_ID  || guide_id == Guide_NewFeatureDailyQuestFly.GUIDE_ID)
      {
        if (IsHomeFeatureStagePassed(EHomeFeature.eDailyQuest))
        {
          return true;
        }
        else
        {
          return false;
        }
      }
      else if (guide_id == Guide_GoldGacha.GUIDE_ID || guide_id == Guide_FirstFight.GUIDE_ID || 
        guide_id == Guide_Fight1_3.GUIDE_ID)
      {
        return true;
      }
      else if (guide_id == Guide_NewFeatureHardLevelFly.GUIDE_ID)
      {
        if (IsHomeFeatureStagePassed(EHomeFeature.eMapDiffHard))
        {
          return true;
        }
        else
        {
          return false;
        }
      }
      else if (guide_id == Guide_Reinforcement.GUIDE_ID)
      {
        if (IsHomeFeatureStagePassed(EHomeFeature.eReinforcements))
        {
          return true;
        }
        else
        {
          return false;
        }
      }
      else
      {
        return false;
      }
    }
    /// <summary>
    /// Same guide checks as IsNeedGoHome, but navigates when a case matches: most cases call Go(0),
    /// the gold gacha and first-fight guides Go(1), the hard-level and reinforcement guides Go(2);
    /// true means the caller should stop handling the click.
    /// </summary>
    protected bool GoHome()
    {
      int guide_id = LocalUserData.GetInstance().userListData.guide_id;
      if (guide_id == Guide_BattleShow.GUIDE_ID || guide_id == Guide_GetHero1.GUIDE_ID ||
        guide_id == Guide_NewFeatureQuestFly.GUIDE_ID || guide_id == Guide_ShowTaskFirst.GUIDE_ID ||
        guide_id == Guide_NewFeatureGoldGachaFly.GUIDE_ID || guide_id == Guide_NewFeatureEquipmentsFly.GUIDE_ID ||
        guide_id == Guide_HeroWearEquipment.GUIDE_ID || guide_id == Guide_NewFeatureDiamondGachaFly.GUIDE_ID
        )
      {
        Go(0);
        return true;
      }
      else if (guide_id == Guide_DailyQuest.GUIDE_ID || guide_id == Guide_NewFeatureCheckInFly.GUIDE_ID ||
        guide_id == Guide_CheckIn.GUIDE_ID || guide_id == Guide_NewFeatureActivityFly.GUIDE_ID ||
        guide_id == Guide_NewFeatureEvolveFly.GUIDE_ID || guide_id == Guide_HeroEvolve.GUIDE_ID)
      {
        Go(0);
        return true;
      }
      else if (guide_id == Guide_DiamondGacha.GUIDE_ID || guide_id == Guide_NewFeatureFormFly.GUIDE_ID ||
        guide_id == Guide_HeroForm.GUIDE_ID || guide_id == Guide_Task4CallHero.GUIDE_ID)
      {
        if (IsHomeFeatureStagePassed(EHomeFeature.eCallHeroIcon))
        {
          Go(0);
          return true;
        }
        else
        {
          return false;
        }
      }
      else if (guide_id == Guide_CallHero.GUIDE_ID || guide_id == Guide_SecondHeroForm.GUIDE_ID ||
        guide_id == Guide_NewFeatureHeroSkillLevelUpFly.GUIDE_ID)
      {
        if (IsHomeFeatureStagePassed(EHomeFeature.eHeroSkillLevelUp))
        {
          Go(0);
          return true;
        }
        else
        {
          return false;
        }
      }
      else if (guide_id == Guide_HeroSkillLevelUp.GUIDE_ID || guide_id == Guide_NewFeatureDailyQuestFly.GUIDE_ID)
      {
        if (IsHomeFeatureStagePassed(EHomeFeature.eDailyQuest))
        {
          Go(0);
          return true;
        }
        else
        {
          return false;
        }
      }
      else if (guide_id == Guide_Invitation.GUIDE_ID)
      {
        if (IsHomeFeatureStagePassed(EHomeFeature.eHeroGrowStar))
        {
          Go(0);
          return true;
        }
        else
        {
          return false;
        }
      }
      else if (guide_id == Guide_GoldGacha.GUIDE_ID || guide_id == Guide_FirstFight.GUIDE_ID ||
        guide_id == Guide_Fight1_3.GUIDE_ID)
      {
        Go(1);
        return true;
      }
      else if (guide_id == Guide_NewFeatureHardLevelFly.GUIDE_ID)
      {
        if (IsHomeFeatureStagePassed(EHomeFeature.eMapDiffHard))
        {
          Go(2);
          return true;
        }
        else
        {
          return false;
        }
      }
      else if (guide_id == Guide_Reinforcement.GUIDE_ID)
      {
        if (IsHomeFeatureStagePassed(EHomeFeature.eReinforcements))
        {
          Go(2);
          return true;
        }
        else
        {
          return false;
        }
      }
      else
      {
        return false;
      }
    }
    /// <summary>
    /// Looks up the feature's unlock_level in feature_unlock_info and asks the map factory whether
    /// that PVE stage is active.
    /// </summary>
    private bool IsHomeFeatureStagePassed(EHomeFeature fea)
    {
      return IGameMapFactory.GetInstance().IsPveStageActived(feature_unlock_info.GetDataById((int)fea).unlock_level);
    }
    /// <summary>
    /// The index becomes the map shown on entering home; for example Go(1) sets showMapIDWhenEnter
    /// to 1 and leaves drop info alone, while Go(0) also clears visible drop info before switching
    /// stage.
    /// </summary>
    private void Go(int index)
    {
      StageHome.GetInstance().showMapIDWhenEnter = index;

      if (index == 0)
      {
        if (LocalUserData.GetInstance().dropInfodata.ishow)
        {
          LocalUserData.GetInstance().UpdataDropInfo(false, 0, 0, 0, EStageDifficulty.eNormal);
        }
      }
      
      
      StageBattle.GetInstance().NextStage(EStageType.eStageHome);
    }
    
    // load and show the battle result
    protected virtual void OnLoadFinished(string name, AssetRef asset)
    {
      // Instantiated at the origin with no rotation; SetRoot makes it this frame's root.
      GameObject go = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
      // make the asset alive and do not destroy
      asset.AddRef();
      SetRoot(go);
    }
    /// <summary>
    /// "Again" restarts the stage, "GoHome" resets the current map id to 0 before leaving to the
    /// map, and any other command is ignored.
    /// </summary>
    private void OnBattleClear(GameObject go, UnityEngine.Object obj, string command)
    {
      switch (command)
      {
        case "Again":
          PlayAgain();
          break;
        case "GoHome":
          // if from native, we quit battle CS directly
          BattleData.GetInstance().CurStageMapID = 0;
          StageBattleFactory.GetCurStageBattle().GoBattle2Map();
          break;
        default:
          break;
      }
    }

    protected virtual void PlayAgain()
    {
      // The friendly reinforcement data is dropped, so the restart request carries an empty
      // ReinforceID.
      BattleData.GetInstance().friendArmyRoleData = null;
      BattleData.GetInstance().UpdateTemSkill();
      // 在handleTask的时候还需要这些数据
      ELevelType lt = BattleData.GetInstance().stageType;
      StageListData sd = BattleData.GetInstance().stageData;
      StageBattleFactory.GetCurStageBattle().Clear();
      // set
      BattleData.GetInstance().SetStageInfo(lt, sd);
      
      UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
      CTSpveStart start = new CTSpveStart();
      start.MapID = sd.pveStageListData.map_id;
      start.StageID = sd.pveStageListData.stage_id;
      start.ReinforceID = string.Empty;
      SocketClient.ShareInstance().SendMsg(start, delegate(SimpleJson.JsonObject jd)
      {
        STCpveStart tcStart = new STCpveStart();
        tcStart.Parse(jd);
        // Only on OK is the wait block lifted and the battle started; any other code is dispatched
        // as a "nethint" event.
        if (tcStart.code == ErrorCode.OK)
        {
          UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
          StageBattleFactory.GetCurStageBattle().Start();
        }
        else
        {
          EventSystem.Instance().DispatchEvent("nethint", tcStart.code);
        }
      });
    }

    #region common event response
    protected virtual void GoOnGame(GameObject go, UnityEngine.Object obj, string command)
    {
      // When the latest PVE stage's id is 2101, the current map id is reset to 0 before leaving to
      // the map; otherwise it is left as is.
      if (IGameMapFactory.GetInstance().GetLatestPveStage().stageInfoData.id == 2101)
      {
        BattleData.GetInstance().CurStageMapID = 0;
        StageBattleFactory.GetCurStageBattle().GoBattle2Map();
      }
      else
      {
        StageBattleFactory.GetCurStageBattle().GoBattle2Map();
      }
    }
    protected virtual void BattleToSelectMap(GameObject go, UnityEngine.Object obj, string command)
    {
      StageBattleFactory.GetCurStageBattle().GoBattle2Map();
    }
    private void BattleToHome(GameObject go, UnityEngine.Object obj, string command)
    {
      StageBattleFactory.GetCurStageBattle().NextStage(EStageType.eStageHome);
    }
    #endregion

    #region load 3d
    /// <summary>
    /// Finds the player-side legion by id and its hero's role info, logging and returning if either
    /// is missing; otherwise starts an asynchronous bundle load finished by Onload3DFinish.
    /// </summary>
    protected void LoadHero3D(int legionId, Transform tranParent)
    {
      transParent = tranParent;
      Legion odle = StageBattleFactory.GetCurStageBattle().GetLegionById(EPlayerSide.ePlayerA, legionId);
      if (null == odle)
      {
        Logger.LogWarning("LoadHero3D le null! legionId:" + legionId);
        return;
      }
      role_info.role_info_data data = Formula_cs.GetRoleInfo(odle.GetHeroRoleId());
      rData = data;
      if (null == data)
      {
        Logger.LogWarning("LoadHero3D rData null! heroId:" + odle.GetHeroRoleId());
        return;
      }
      // load hero
      string sp = odle.teamType == ETeamType.eBuilding ? "Buildings/Prefab/" + data.avatar_name : data.avatar_name;
      DownloadManager.Instance.LoadBundle(sp, sp, Onload3DFinish);
    }

    private void Onload3DFinish(string str, object obj)
    {
      // The frame may have lost its root while the bundle loaded; the model is not created then.
      if (null == GetRoot())
      {
        return;
      }
      hero3Dgo = LGameObject.Instantiate(obj as UnityEngine.Object) as GameObject;
      // The navigation agent is removed so the menu copy does not take part in pathing.
      NavMeshAgent navAgent = hero3Dgo.GetComponent<NavMeshAgent>();
      if (null != navAgent)
      {
        GameObject.Destroy(navAgent);
      }
      // save the last parent
      lastHero3DgoParent = hero3Dgo.transform.parent;
      // Reparented under the stored parent with its local transform reset, then scaled uniformly
      // by the role's menu scale factor, e.g. 1.5 gives a scale of (1.5, 1.5, 1.5).
      hero3Dgo.transform.parent = transParent;
      hero3Dgo.transform.localScale = Vector3.one;
      hero3Dgo.transform.localPosition = Vector3.zero;
      hero3Dgo.transform.localRotation = Quaternion.identity;
      float scaleF = rData.scale_factor_menu;
      hero3Dgo.transform.localScale = new Vector3(scaleF, scaleF, scaleF);
      hero3Dgo.SetActive(true);
      // Uses the parent's layer so the model is drawn by the same camera as the parent UI.
      hero3Dgo.SetLayerRecursively(transParent.gameObject.layer);

      // start the animation, if any
      hero3Dgo.transform.parent.GetComponent<HangOnFirstAndPlayAnim>().PlayChildAnim();
    }
    #endregion

    #region BattleResultUI
    /// <summary>
    /// Resets the result panel found under the parent frame: stars, gold and exp go to 0 and
    /// mission lines are rebuilt from GetMissionStrs; nothing happens if the panel component is not
    /// found.
    /// </summary>
    protected virtual void InitResultUI()
    {
      GameObject parentFrameObj = GUIFrameMgrFactory.GetInstance().GetFrame((int)m_ParentFrame).GetRoot();
      if(null != parentFrameObj)
      {
        BattleResultUILogic BRUComponent = parentFrameObj.GetComponentInChildren<BattleResultUILogic>();
        if(null == BRUComponent)
        {
          return;
        }
        BRUComponent.Clear();

        Logger.Assert(null != BRUComponent, "ensure the Component:BattleResultUILogic already attach on the GameObject");
        BRUComponent.SetStar(0);
        //根据后台传参决定任务显示
        BRUComponent.SetMissionComplete(UtilForFrame.GetStringArrayOfMultiAliasArray(GetMissionStrs()));
        BRUComponent.SetNewGold(0);
        BRUComponent.SetNewExp(0);
      }
    }
    #endregion

    #region when click the btn, popup the ask for add additional player and then go to the next or back
    /// <summary>
    /// Shared handler for the three subscribed button events; outside the arena an applicable guide
    /// redirect takes over the click entirely.
    /// </summary>
    protected virtual void NeedAddReinforcePlayer(GameObject btnGo, UnityEngine.Object obj, string command)
    {
      if (stageType != ELevelType.ePvpArena)
      {
        if (GoHome())
        {
          return;
        }
      }

      BtnMonoHandler bh = btnGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
      curPlayerEvent = bh;

      //如果是重出击，就不需要弹友军的框了
      if (command == "Again")
      {
        GoOnPlayerEvent();
        return;
      }

      //if no additional player or know him, or has requested to be friend
      if (null == BattleData.GetInstance().mReliefTroopPlayerInfo ||
          null == BattleData.GetInstance().mReliefTroopPlayerInfo.pFriend ||
          BattleData.GetInstance().mReliefTroopPlayerInfo.pFriend.isfriend != 0)
      {
        GoOnPlayerEvent();
      }
      else
      {
        // Both dialog callbacks end in GoOnPlayerEvent, which relies on curPlayerEvent set above.
        UtilForFrame.ShowApplyFriendMessage(BattleData.GetInstance().mReliefTroopPlayerInfo.pFriend, GetID(), false, AddReinforcePlayer, DonotAddReinforcePlayer);
      }
    }
    
    /// <summary>
    /// Sends a friend request for the reinforcement player, shows a text on success or a "nethint"
    /// event on failure, then continues the recorded button action on a timer.
    /// </summary>
    protected void AddReinforcePlayer()
    {
      string playerId = BattleData.GetInstance().mReliefTroopPlayerInfo.pFriend.player_id;

      CTSapply4Friend msg = new CTSapply4Friend();
      msg.PlayerId = playerId;
      UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
      SocketClient.ShareInstance().SendMsg(msg, delegate(SimpleJson.JsonObject jd)
      {
        STCapply4Friend tcApply = new STCapply4Friend();
        tcApply.Parse(jd);
        UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
        if (tcApply.code == ErrorCode.OK)
        {
          MessageBox.Show(UtilForFrame.GetTextByLangId(50034));
        }
        else
        {
          EventSystem.Instance().DispatchEvent("nethint", tcApply.code);
        }
        int id = -1;
        // The reinforcement info is cleared afterwards, so a later press skips the friend dialog.
        TimerFactory.GetInstance().CreateAndStart(1500, GoOnPlayerEvent, out id);
        BattleData.GetInstance().mReliefTroopPlayerInfo = null;
      });
    }
    protected void DonotAddReinforcePlayer()
    {
      GoOnPlayerEvent();
    }
    /// <summary>
    /// Routes the recorded button by its event id to the matching virtual action; unknown ids go to
    /// SpecialEvent.
    /// </summary>
    protected void GoOnPlayerEvent()
    {
      switch (curPlayerEvent.eventID)
      {
        case GUIFrameEventID.eBattle2SelectedMap:
          BattleToSelectMap(curPlayerEvent.gameObject, curPlayerEvent.obj, curPlayerEvent.EventMsg);
          break;
        case GUIFrameEventID.eBattleClear:
          // Leaving through battle-clear also marks home to show battle info on return.
          UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eHomeShowBattleInfo;
          BattleToSelectMap(curPlayerEvent.gameObject, curPlayerEvent.obj, curPlayerEvent.EventMsg);
          break;
        case GUIFrameEventID.eGoOnGame:
          GoOnGame(curPlayerEvent.gameObject, curPlayerEvent.obj, curPlayerEvent.EventMsg);
          break;
        case GUIFrameEventID.eOnBattlePveBack:
          BattleToMapPlayAgain(curPlayerEvent.gameObject, curPlayerEvent.obj, curPlayerEvent.EventMsg);
          break;
        default:
          SpecialEvent(curPlayerEvent.gameObject, curPlayerEvent.obj, curPlayerEvent.EventMsg);
          break;
      }
    }
    #endregion

    #region other events
    /// <summary>
    /// Hook for button event ids not handled in GoOnPlayerEvent; does nothing here.
    /// </summary>
    protected virtual void SpecialEvent(GameObject btnGo, UnityEngine.Object obj, string command)
    {

    }
    /// <summary>
    /// Sends the player home with the map of the stage just fought selected for display.
    /// </summary>
    protected virtual void BattleToMapPlayAgain(GameObject btnGo, UnityEngine.Object obj, string command)
    {
      StageListData sd = BattleData.GetInstance().stageData;
      int mapID = sd.pveStageListData.map_id;
      StageHome.GetInstance().showMapIDWhenEnter = mapID;
      StageBattle.GetInstance().NextStage(EStageType.eStageHome);
    }
    #endregion

    #region Lose UI related
    //受挫UI按钮显示逻辑
    protected void ShowButton()
    {
      // An empty or missing team logs a warning and leaves all tip buttons unchanged.
      List<RoleData> team = Formula_cs.GetBattleTeam();
      if (null == team || team.Count <= 0)
      {
        Logger.LogWarning("Error:BattleData.GetInstance ().hero_cache_data is null");
        return;
      }

      bool showEvolveBtn = false;
      bool showEquipUpBtn = false;
      bool showSkillupBtn = false;
      bool showLeveUpBtn = false;

      // Each flag turns on when any team member has a positive remind count, and the loop stops
      // early once all four are on.
      for (int i = 0, count = team.Count; i < count; i++)
      {
        if (null == team[i] || null == team[i])
        {
          continue;
        }
        RoleRemindParam remindRole = new RoleRemindParam(team[i]);
        //进化
        if (!showEvolveBtn)
        {
          showEvolveBtn = RemindJudge.GetInstance().EvolveRemind(remindRole) > 0;
        }
        //升级装备
        if (!showEquipUpBtn)
        {
          showEquipUpBtn = RemindJudge.GetInstance().EquipUp(remindRole) > 0;
        }

        //职业技能，升级
        if (!showSkillupBtn)
        {
          showSkillupBtn = RemindJudge.GetInstance().SkillLevelRemind(remindRole) > 0;
        }
        //角色成长
        if (!showLeveUpBtn)
        {
          showLeveUpBtn = RemindJudge.GetInstance().RoleLevelRemind(remindRole) > 0;
        }

        if (showEvolveBtn && showEquipUpBtn && showSkillupBtn && showLeveUpBtn)
        {
          break;
        }
      }

      // Each feature has a pair: "btnN" shows when its remind is on and "btnN_1" otherwise, so
      // exactly one of each pair is visible; for example, if only evolving is possible, btn2 shows
      // along with btn1_1, btn3_1 and btn5_1.
      ShowHidenBtn("btn1", showLeveUpBtn);
      ShowHidenBtn("btn1_1", !showLeveUpBtn);
      ShowHidenBtn("btn2", showEvolveBtn);
      ShowHidenBtn("btn2_1", !showEvolveBtn);
      ShowHidenBtn("btn3", showSkillupBtn);
      ShowHidenBtn("btn3_1", !showSkillupBtn);
      ShowHidenBtn("btn5", showEquipUpBtn);
      ShowHidenBtn("btn5_1", !showEquipUpBtn);
    }
    
    private void ShowHidenBtn(string name, bool show)
    {
      GetRoot().transform.FindChild("Button/" + name).gameObject.SetActive(show);
    }

    /// <summary>
    /// Does nothing unless the stronger feature is open; the command must parse as an integer,
    /// which becomes the first entry opened on the strengthen screen, else a warning is logged.
    /// </summary>
    protected void GoToStrong(GameObject go, UnityEngine.Object obj, string command)
    {
      if (!LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eStronger))
      {
        return;
      }
      int id = 0;
      if (!int.TryParse(command, out id))
      {
        Logger.LogWarning("Error:GoToStrong command convert to int error,command=" + command);
        return;
      }
      ChangeStrongData.GetInstance().OpenDefFirstId = id;

      GotoChangeFormArmy(UICommonUtil.ELose2Home.eHomeChangeStrong);
    }
    protected void LoseHeroUpdate(GameObject go, UnityEngine.Object obj, string command)
    {
      GotoChangeFormArmy(UICommonUtil.ELose2Home.eHome2CardList);
    }
    protected void LoseHeroEvolve(GameObject go, UnityEngine.Object obj, string command)
    {
      GotoChangeFormArmy(UICommonUtil.ELose2Home.eHome2CardList);
    }

    protected void LoseHeroGrowStar(GameObject go, UnityEngine.Object obj, string command)
    {
      GotoChangeFormArmy(UICommonUtil.ELose2Home.eHome2CardList);
    }
    protected void LoseHeroAddSoldier(GameObject go, UnityEngine.Object obj, string command)
    {
      GotoChangeFormArmy(UICommonUtil.ELose2Home.eHeroCall);
    }
    protected void LoseHeroReforce(GameObject go, UnityEngine.Object obj, string command)
    {
      GotoChangeFormArmy(UICommonUtil.ELose2Home.eHome2CardList);
    }
    /// <summary>
    /// Restores cached frames, resets the current map id to 0, leaves to the map, then records
    /// which home screen to open for the lose path.
    /// </summary>
    private void GotoChangeFormArmy(UICommonUtil.ELose2Home stage)
    {
      FrameRecover.Inst().BackCache();
      BattleData.GetInstance().CurStageMapID = 0;
      StageBattleFactory.GetCurStageBattle().GoBattle2Map();

      UICommonUtil.LOSE_HOME = stage;
    }
    #endregion

    #region 任务显示
    protected string[] GetMissionStrs()
    {
      // Builds one key per mission by appending a 1-based index to MissionLables, e.g. with
      // missionLen 3 the keys end in 1, 2 and 3.
      string[] strs = new string[BattleData.missionLen];

      for (int i = 0; i < BattleData.missionLen; i++)
      {
        strs[i] = BattleData.GetInstance().MissionLables + (i + 1);
      }
      return strs;
    }
    #endregion
  }

  /// <summary>
  /// Differs from its base only in the sound name set here for activation.
  /// </summary>
  public class BattleWinDott : BattleDottResultBase
  {
    public BattleWinDott(int id) : base(id) 
    {
      activeSoundName = "SE_19.ogg";
    }
  }
}
