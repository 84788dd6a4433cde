/*
 * Runs one battle squad: a center flag actor that steers movement and targeting, plus a list of
 * Soldier members that follow it. Commands such as move, defend, win, lose, hide and speed changes
 * go to the flag first and then to each member. Member events (blood loss, healing, attacks,
 * dying, death) come back through callbacks hooked in CreateMember and are passed on to
 * BattleData, BattleResult, the event factory and the team's own delegates. A Team is built with
 * CreateInstance, given its kind, role type and center flag, filled with AddMember, and then wired
 * to its own and the enemy group lists through StandBy, Defense or Move before it fights. Healing
 * is spread over hurt members, and any left over revives dead member slots through ComeBack.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Util;
using Welvavex.Logic.Skill.Impl;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.Player;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.Role;
using Welvavex.Logic.Skill;
using Welvavex.Logic.Formation.Mgr;
using Welvavex.Logic.UData;
using Welvavex.Logic.Role.CoDef;
using ZensaRix.Util;
using ZensaRix.Event;
using ZensaRix.Time;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.BattleTeam.Imple
{
	/// <summary>
	/// Holds the flag and members through TeamBase, and meets the SkillTarget interface with two
	/// empty methods, so skills aimed at the team itself gather no targets here.
	/// </summary>
	public class Team : TeamBase
		,SkillTarget
	{
        public delegate void CallBackToGroup(string cmd, Team actor, int id);
        /// <summary>
        /// One-shot hook set by the owning group: OnActorCallBack calls it when a "FlagReached"
        /// arrives while the flag was not running, and clears it after every "FlagReached".
        /// </summary>
        public CallBackToGroup callBackToGroup;
        public delegate void NotifyBarrageEndCB();
        public delegate void OnTeamOnAttck(int damage, ETeamType type,bool isRestrain,EAttackResult atkRst = EAttackResult.eNormal);
        /// <summary>
        /// Fed by SetBeHitFlyNum with the damage and the kind of the team that was attacked; when
        /// it is unset, hit numbers are skipped.
        /// </summary>
        public OnTeamOnAttck onTeamOnAttackCb;

        /// <summary>
        /// Called at the end of ComeBack after dead slots are refilled, so the owner can look at
        /// the fight state again.
        /// </summary>
        public Void_Void needFreshFighStateCb;
        /// <summary>
        /// Built by the OurLegion setter as legion id, an underscore, then the role type.
        /// </summary>
        private string teamSign = string.Empty;
        public string TeamSign
        {
            get { return teamSign; }
            set { teamSign = value; }
        }

        /// <summary>
        /// Starts at -1; the Grade property and SetTeamGrade/GetTeamGrade read and write this same
        /// field.
        /// </summary>
        private int grade = -1;
        public int Grade
        {
            get { return grade; }
            set { grade = value; }
        }
        private int star = 1;
        public int Star
        {
            get { return star; }
            set { star = value; }
        }
      
        private int quality = -1;
        public int Quality
        {
            get { return quality; }
            set { quality = value; }
        }

        private int mShowType;
        public int showType
        {
            get { return mShowType; }
            set { mShowType = value; }
        }

        /// <summary>
        /// Kept as an int and cast to ESoldierCarceer by the property; SetMemberShadow passes its
        /// int value to Formula_cs.GetSolCareerIcon.
        /// </summary>
        private int mSoldierCarceer;
        public ESoldierCarceer soldierCarceer
        {
            get { return (ESoldierCarceer)mSoldierCarceer; }
            set { mSoldierCarceer = (int)value; }
        }

        /// <summary>
        /// Private, so teams are made only through CreateInstance; the side goes to TeamBase.
        /// </summary>
        private Team(EPlayerSide side)
            : base(side)
        {
        }

        public static Team CreateInstance(EPlayerSide side)
        {
            return new Team(side);
        }

        ~Team()
		{
			
		}
        /// <summary>
        /// 军团若有，中心旗的在军团内的相对位置
        /// </summary>
        private Vector3 relaInLegion = UnityEngine.Vector3.zero;

        /// <summary>
        /// Also the key used to look up the hero's role data in BattleData.playerRoleDic, and
        /// passed with blood changes and death events.
        /// </summary>
        private int legionId = -1;
        public int LegionId
        {
            get { return legionId; }
            set { legionId = value; }
        }
        /// <summary>
        /// 军团内初始位置
        /// </summary>
        private Vector3 inLegionPos = Vector3.zero;

        /// <summary>
        /// 军团数值
        /// </summary>
        private int curAliveMemQuatity = -1;

        /// <summary>
        /// Expected member total; SetRadius resets the legion's position only once the member list
        /// has reached this count.
        /// </summary>
        public int TotalMemberCount;

        /// <summary>
        /// Slots keep their order for the team's life: dead members stay in the list until ComeBack
        /// or SetOneComeBack puts a new soldier into the same index.
        /// </summary>
        private List<Soldier> memberList = new List<Soldier>();

        ///属性
        public Vector3 RelaInLegion
        {
            set
            {
                relaInLegion = value;
            }
            get
            {
                return relaInLegion;
            }
        }

        private Legion ourLegion;
        public Legion OurLegion
        {
            get { return ourLegion; }
            set {
                ourLegion = value;
                // Builds TeamSign from the role type, so SetTeamRoleType has to run before this
                // setter. Example: legion 3 and role type 12 give "3_12".
                TeamSign = ourLegion.LegionId + "_" + teamRoleType;
            }
        }

        private int memCount;

        public int MemCount { get { return memCount; } set { memCount = value; } }
        public Vector3 InLegionPos { get { return inLegionPos; } set { inLegionPos = value; } }

        private EFightState teamFightState;
        public EFightState TeamFightState { get { return teamFightState; } set { teamFightState = value; } }
        private EGroupState groupState;
        public EGroupState GroupState { get { return groupState; } set { groupState = value; } }
        /// <summary>
        /// Stored by Defense and Move, then searched by MoveTargetIsOnTargetTeam to tell whether a
        /// move point falls on an enemy team.
        /// </summary>
        private List<Team> targetTeamList;
        private int card_id = -1;
        private int level = -1;
        
        #region 战场数值
        /**战场数值 打到死**/
        private int curFormationPosListIndex = 0;
        /// <summary>
        /// Set by OnNotifyTeamMemberDie and cleared by ResetFormationIndex. GetFormationIndex hands
        /// out slot numbers only while it is true.
        /// </summary>
        private bool someOneIsDead = false;
        private int kind;
        private int teamRoleType;
        private ESuit teamRoleColor;
        private int teamId;
        /// <summary>
        /// Heal amount waiting to be shown; SetHealFlyNum adds to it and TeamFlyNum shows it and
        /// resets it to zero.
        /// </summary>
        private int curHeal = 0;
        private Event_RoleBeHeal teamHeal;
        /// <summary>
        /// True while the heal-number timer is running, so later heals add to curHeal instead of
        /// starting a second timer.
        /// </summary>
        private bool isFling = false;
        private int flyNumTimerId = -1;
        /// <summary>
        /// Interval given to TimerFactory for the heal-number timer.
        /// </summary>
        private int flyNumTimerInternal = 500;
        /// <summary>
        /// Set by Move2Barrage and cleared by BarrageEnd; read through GetBarrageState.
        /// </summary>
        private bool beginBarrage = false;
        /// <summary>
        /// Holds at most one handler, because AttachNotifyTeamDieCb assigns instead of adding;
        /// notifyDieing, by contrast, collects handlers with +=.
        /// </summary>
        private event Void_Int notifyTeamDieCb;
        private event NotifyTeamOnAttack notifyTeamOnAttackCb;
        public event NotifyBarrageEndCB NotifyBarrageEnd;  
        private event Void_Void notifyDieing;
        #endregion

        public void RequireSkillTarget(PlayerSkill skill, ref List<ITargetActor> targetActorList)
        {
        }

        public void RequireSkillBaseTargetActor(SkillBase skill, ref List<ITargetActor> targetActorList, Vector3 pos)
        {
        }

        /// <summary>
        /// 切换战斗状态，优先级更高时才切换
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool ChangeFightState(EFightState state)
        {
            // A lower level number means a higher priority, and the state changes only on a
            // strictly lower number. Example: if the new state maps to 1 and the current one to 2,
            // the state switches and true is returned; equal levels keep the current state and
            // return false.
            int newLevel = BattleTeamUtil.fightStateLevel[state];
            int curLevel = BattleTeamUtil.fightStateLevel[teamFightState];
            if (newLevel < curLevel)
            {
                TeamFightState = state;
                return true;
            }
            return false;
        }

        public void Unite()
        {
            foreach (Soldier member in memberList)
            {
                member.Unite();
            }
        }

        public void Unite_Imme()
        {
            foreach (Soldier member in memberList)
            {
                if (member != null && member.IsAlive())
                {
                    GameObject go = member.GetGameObject();
                    if (null != go && member.roleCommonParam != null)
                    {
                        // Places each live member at the team position plus its formation offset,
                        // forces the height to 10.73, and turns it toward
                        // BattleTeamUtil.BattleCenter. Dead members and members with no game
                        // object are not moved.
                        Vector3 pos = GetPosition() + member.roleCommonParam.relaPosInForm;
                        pos.y = 10.73f;
                        go.transform.position = pos;
                        go.transform.LookAt(BattleTeamUtil.BattleCenter);
                    }
                }
            }
        }

        public void AttachNotifyDieing(Void_Void cb)
        {
            // Adds to the handlers; OnDieingCb calls all of them after the center flag has been
            // told it is dying.
            notifyDieing += cb;
        }

        public void DetachNotifyDieing(Void_Void cb)
        {
            notifyDieing -= cb;
        }

        public void AttachNotifyTeamDieCb(Void_Int cb)
        {
            // Replaces any earlier handler. TeamMemberAllDead calls it with the team role type.
            notifyTeamDieCb = cb;
        }

        public void AttachNotifyTeamOnAttack(NotifyTeamOnAttack cb)
        {
            notifyTeamOnAttackCb = cb;
        }

        /// <summary>
        /// 阵型位置换算成偏移
        /// </summary>
        /// <param name="posInForm"></param>
        /// <returns></returns>
        public Vector3 GetOffset(Vector3 posInForm)
        {
            float space = GetCenterFlag().GetSpace();
            // Scales a formation position by the center flag's spacing. Example: (1,0,2) with
            // spacing 1.5 gives (1.5,0,3). The center flag must already be set.
            return posInForm * space;
        }

        /// <summary>
        /// 获取team号
        /// </summary>
        /// <returns></returns>
        public override int GetID()
	    {
            // The team number from SetTeamId is the id the TeamBase override reports.
            return GetTeamId();
	    }

        public void SetTeamRoleType(int aType)
        {
            teamRoleType = aType;
        }

        public int GetTeamRoleType()
        {
            return teamRoleType;
        }

        public void SetTeamRoleColor(ESuit aColor)
        {
            teamRoleColor = aColor;
        }

        public ESuit GetTeamRoleColor()
        {
            return teamRoleColor;
        }

        public void SetCardId(int aCard_id)
        {
            card_id = aCard_id;
        }

        public int GetCardId()
        {
            return card_id;
        }

        public void SetCardLevel(int aCardLevel)
        {
            level = aCardLevel;
        }

        public int GetCardLevel()
        {
            return level;
        }

        public void SetTeamGrade(int aLevel)
        {
            grade = aLevel;
        }

        public int GetTeamGrade()
        {
            return grade;
        }

        /// <summary>
        /// //设置team号
        /// </summary>
        /// <param name="teamid"></param>
        public void SetTeamId(int _teamid)
        {
            teamId = _teamid;
        }
        /// <summary>
        /// 获取team号
        /// </summary>
        /// <returns></returns>
        public int GetTeamId()
        {
            return teamId;
        }
        /// <summary>
        /// 设置team类型， 如怪，建筑，英雄
        /// </summary>
        /// <param name="aKind"></param>
        public void SetKind(int aKind)
        {
            kind = aKind;
        }

        /// <summary>
        /// 获取team类型
        /// </summary>
        public int GetKind()
        {
            return kind;
        }

        /// <summary>
        /// 设置攻击目标
        /// </summary>
        /// <param name="targetLegion"></param>
        public void SetTargetLegion(Legion targetLegion)
        {
            // Only a live flag and live members take the new target legion; dead members keep what
            // they had.
            if (centerFlag != null && centerFlag.IsAlive())
            {
                centerFlag.SetTargetLegion(targetLegion);
            }
            if(memberList != null)
            {
                foreach(TeamMember member in memberList)
                {
                    if(member != null && member.IsAlive())
                    {
                        member.SetTargetLegion(targetLegion);
                    }
                }
            }
        }

        public EBuildingFunction GetBuildingFunction()
        {
            if (centerFlag != null)
            {
                return centerFlag.GetBuildingFunction(GetKind());
            }

            return EBuildingFunction.eNone;
        }
        /// <summary>
        /// 设置碰撞半径
        /// </summary>
        /// <param name="radius"></param>
		public void SetRadius(float radius)
		{
			if(centerFlag != null)
			{
				// The radius given here is in formation units and is multiplied by the flag
				// spacing. Example: 2 with spacing 1.5 sets 3.
				centerFlag.SetRadius(radius * centerFlag.GetSpace());    
			}

		}

        public void SetRadius()
        {
            // Monster teams use the distance of the farthest member's relative position from the
            // origin. Example: members at (1,0,0) and (0,0,2) give radius 2. Buildings get 5.5 and
            // every other kind gets 2. Those two branches call the flag without a null check.
            if (kind == (int)ETeamType.eMonster)
            {
                float radius = 0;
                float tempRadius = 0;
                foreach (TeamMember member in memberList)
                {
                    tempRadius = Vector3.Distance(member.GetRelativePosition(), Vector3.zero);
                    if (tempRadius > radius)
                    {
                        radius = tempRadius;
                    }
                }
                if (centerFlag != null)
                {
                    centerFlag.SetRadius(radius);
                }
            }
            else if (kind == (int)ETeamType.eBuilding)
            {
                centerFlag.SetRadius(5.5f);
            }
            else
            {
                centerFlag.SetRadius(2f);
            }

            // The legion is repositioned only once this team holds all TotalMemberCount members,
            // so the layout is worked out from the full size.
            if(OurLegion != null && TotalMemberCount == GetMemberList().Count)
            {
                OurLegion.ResetPosition();
            }
        }

        public void ResetFormationIndex()
        {
            curFormationPosListIndex = 0;
            someOneIsDead = false;
        }
        /// <summary>
        /// 获取停靠序列
        /// </summary>
        /// <returns></returns>
        public int GetFormationIndex()
        {
            // Post-increment: the first call after a death returns 0, then 1, 2 and so on, until
            // ResetFormationIndex. With no death since the reset it returns -1.
            if (someOneIsDead)
            {
                return curFormationPosListIndex++;
            }
            return -1;
        }

        public Vector3 GetFormationPos(int len, int index)
        {
            return GroupData.GetSolPos(len, index);
        }

        /// <summary>
        /// 获取圣诚的小兵数量,活人
        /// </summary>
        /// <returns></returns>
        public int GetCurAliveMemQuantity()
        {
            if (memberList == null)
            {
                return 0;
            }

            int mems = 0;
            foreach(TeamMember member in memberList)
            {
                if(member != null && member.IsAlive() == true)
                {
                    mems++;
                }
            }
            // Stores the fresh count in curAliveMemQuatity as well as returning it; a null list
            // returns 0 and leaves the stored count alone.
            curAliveMemQuatity = mems;

            return curAliveMemQuatity;
        }

        public bool GetOneDeadMan(out Soldier sol)
        {
            sol = null;
            // Returns the first non-null dead member in list order; a team that is not alive
            // reports none.
            if (!IsAlive())
            {
                return false;
            }

            Soldier tempActor = null;
            for (int i = 0,size = memberList.Count; i < size; i++)
            {
                tempActor = memberList[i];
                if (tempActor != null && !tempActor.IsAlive())
                {
                    sol = tempActor;
                    return true;
                }
            }
            return false;
        }

        public void SetShadowToSolCareer()
        {
            if (memberList == null || !IsAlive())
            {
                return;
            }
            // Passes false, so the career sign is shown and its sprite is set for the current
            // soldierCarceer.
            SetMemberShadow(false);
        }

        public void ReSetShadow()
        {
            if (memberList == null || !IsAlive())
            {
                return;
            }
            // Passes true, which hides the career sign.
            SetMemberShadow(true);
        }

        private void SetMemberShadow(bool hidePreCareerSign)
        {
            if (memberList == null || 0 >= memberList.Count || memberList[0] == null)
            {
                return;
            }
            UISprite tempSprite;
            // Only the first member's game object carries the sign; the lookup tries
            // "SignRoot/CareerSign" first and "SignBase/CareerSign" second.
            Transform careerTrans = memberList[0].GetGameObject().transform.FindChild("SignRoot/CareerSign");
            if (null == careerTrans)
            {
                careerTrans = memberList[0].GetGameObject().transform.FindChild("SignBase/CareerSign");
            }
            if (null == careerTrans)
            {
                Logger.LogWarning(" Not found CareerRoot for centerFlag! ");
            }
            else
            {
                // hidePreCareerSign true turns the sign off. False turns it on and sets the first
                // UISprite under it to the career icon.
                careerTrans.gameObject.SetActive(!hidePreCareerSign);
                if (!hidePreCareerSign)
                {
                    tempSprite = careerTrans.GetComponentInChildren(typeof(UISprite)) as UISprite;
                    if (null != tempSprite)
                    {
                        tempSprite.spriteName = Formula_cs.GetSolCareerIcon((int)soldierCarceer);
                    }
                }
            }
        }

        public bool SetOneComeBack(Soldier sol)
        {
            Soldier member = null;
            for (int i = 0, size = memberList.Count; i < size; i++)
            {
                member = memberList[i];
                if (member != null && !member.IsAlive())
                {
                    // Puts the new soldier into the first dead slot, so list order and slot count
                    // stay the same. Returns false when no dead slot exists.
                    memberList[i] = sol;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// //回调。
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="actor"></param>
        /// <param name="id"></param>
		public void OnActorCallBack(string cmd, Actor actor, int id)
		{
			if(IsAlive())
			{
				switch(cmd)
				{
				// "Ready" raises each live member's move speed by the gap between its default and
				// current speed, which brings it back to the default.
				case "Ready":
                    foreach(Soldier member in memberList)
                    {
                        if(member != null && member.IsAlive())
                        {
                            member.GetProperty().IncreaseMoveSpeed(member.GetProperty().defaultMoveSpeed - member.GetProperty().moveSpeed);
                        }
                    }
					break;
				// "FlagReached" first resets all speeds. If the flag's last stage was not
				// eRunning, the team stops in place: collisions go off, the flag is fixed and set
				// runnable, and the group hook is told. Otherwise the team goes back to defense or
				// offense, following TeamFightState.
				case "FlagReached":
                    ReSetAllSoldiersSpeed();                   
					if (GetCenterFlag().GetLastStage() != EFlagState.eRunning)
					{
						EnableCollisionDetection(false);
						GetCenterFlag().ExeCmd("FixedPos",null, true);
                        GetCenterFlag().SetCurStage(EFlagState.eRunnable);
                        if (callBackToGroup != null)
                        {
                            callBackToGroup(cmd, this, id);
                        }
					}
					else 
					{
						// eOffense goes back to fighting. eDefense, and any other state such as
						// eGoHome, falls back to defending.
						switch (TeamFightState)
						{
                            case EFightState.eDefense:
                                GoOnDefense();
                                break;
                            case EFightState.eOffense:
                                GoOnToFight();
                                break;
                            default:
                                GoOnDefense();
                                break;
                        }
						// Unhooks this method from the flag, so the flag's later callbacks no
						// longer reach the team.
						actor.callBackToTeamCb = null;
                    }
                    // Runs in both branches, which makes callBackToGroup single-use; the legion's
                    // arrow effect is also removed once the flag arrives.
                    callBackToGroup = null;
                    if (OurLegion != null)
                    {
                        OurLegion.DestroyArrowEffect();
                    }
                    break;
                case "FixedPos":
				default:
					break;
				}
			}
		}

        /// <summary>
        /// 创建队员并挂接回调
        /// </summary>
        public Soldier CreateMember(Team aOurTeam, int aRoleType, Vector3 posInForm, Vector3 birthPos, bool bNeedActivate, int teamNumber)
        {
            Soldier member = Soldier.CreateInstance(aOurTeam, aRoleType);
            Logger.Assert(null != member, "AddMember ::)  team Member null !!");
            // For a building, the new member's max HP is recorded as this side's tower blood in
            // BattleResult, updating the entry if it exists and adding it if not. It is then
            // copied into BattleData.mTowerBlood at the side's index.
            if (aOurTeam.GetKind() == (int)ETeamType.eBuilding)
            {
                member.SetInfo(aOurTeam, aRoleType, posInForm, birthPos, teamNumber);
                if (BattleResult.GetInstance().TowerBlood.ContainsKey(playerSide))
                {
                    BattleResult.GetInstance().TowerBlood[playerSide] = member.roleCommonParam.property.maxHp;
                }
                else
                {
                    BattleResult.GetInstance().TowerBlood.Add(playerSide, member.roleCommonParam.property.maxHp);
                }
                BattleData.GetInstance().mTowerBlood[(int)playerSide] = BattleResult.GetInstance().TowerBlood[playerSide];
            }
            else
            {
                member.SetInfo(aOurTeam, aRoleType, posInForm, birthPos, teamNumber);
            }
            // Every member reports blood loss, healing, death, attacks, skill heals and dying back
            // to this team; the handlers run only after this hookup.
            member.AttachNotifyBloodShed(OnNotifyBloodShed);
            member.AttachNotifyOnHeal(OnNotifyBloodHeal);
            member.SetPlayerSide(playerSide);
            member.AttachNotifyDie(OnNotifyTeamMemberDie);
            member.AttachNotifyOnAttack(OnNotifyOnAttack);
            member.AttachOnSkillHeal(OnActorSkillHeal);
            member.AttachNotifyOnDieing(OnDieingCb);
            member.SetCenterFlag(GetCenterFlag());
            member.EnableCollisionDetection(false);
            if (memberList == null)
            {
                memberList = new List<Soldier>();
            }
            member.Activate(bNeedActivate);
            // The team becomes alive once any member is created active; a member created inactive
            // never sets it back to false.
            isAlive = isAlive || bNeedActivate;
            if (!bNeedActivate)
            {
                // An inactive member is given zero health, so it counts as dead and its slot can
                // later be found by GetOneDeadMan or refilled by ComeBack.
                member.roleCommonParam.property.mHealth = 0f;
            }
            return member;
        }

        /// <summary>
        /// 添加队员
        /// </summary>
        public Soldier AddMember(Team aOurTeam, int aRoleType, Vector3 posInForm, Vector3 birthPos, bool bNeedActivate, int teamNumber)
        {
            Soldier member = CreateMember(aOurTeam, aRoleType, posInForm, birthPos, bNeedActivate, teamNumber);
            // The first member added to an empty list is flagged to its animation manager as the
            // first of the team.
            if (0 >= memberList.Count && member.roleCommonObj.animMgr != null)
            {
                member.roleCommonObj.animMgr.IsFirstOfTeam(true);
            }
            memberList.Add(member);
            return member;
        }

        //================================属性===================================//
        /// <summary>
        /// 得到说有队员的属性之和
        /// </summary>
        /// <returns></returns>
        public override Property GetMyTotalPro()
        {
            // Builds a new Property each call and adds in every member's property, dead ones
            // included.
            ToTalProperty = new Property();
            if (GetMemberList() == null)
            {
                return null;
            }
            foreach (TeamMember member in GetMemberList())
            {
                ToTalProperty.AddPro(member.GetProperty());
            }
            return ToTalProperty;
        }

        /// <summary>
        /// 判断自己队伍的hp是否满了
        /// </summary>
        /// <returns></returns>
        public bool IsHPFull()
        {
            // Any dead member or any member short of max HP makes this false. An empty list
            // returns true.
            bool fullFlag = true;

            foreach (TeamMember member in memberList)
            {
                if(!member.IsAlive() || !member.IsHpFull())
                {
                    fullFlag = false;
                    break;
                }
            }

            return fullFlag;
        }

        /// <summary>
        /// 返回所有的队员
        /// </summary>
        /// <returns></returns>
        public List<Soldier> GetMemberList()
		{
			return memberList;
		}

        //////////////////////////////////AI///////////////////////////////////////
        /// <summary>
        /// 递归执行所有成员和centerFlag的AI.
        /// 状态机的思路执行不同的AI，空闲/工作 2个大的状态。考虑扩展

        public void StandBy(Group ourGroup, Group targetGroup, int extension_para = -1)
        {
            // Both the flag and every member get our own and the enemy group's building, team and
            // legion lists, so their AI can pick targets.
            centerFlag.SetOurBuildingTeamList(ourGroup.BuildingTeamList);
            centerFlag.SetTargetBuildingTeamList(targetGroup.BuildingTeamList);
            centerFlag.SetOurTeamList(ourGroup.TeamList);
            centerFlag.SetTargetTeamList(targetGroup.TeamList);
            centerFlag.SetTargetLegionList(targetGroup.LegionList);
            centerFlag.SetOurLegionList(ourGroup.LegionList);
            centerFlag.SetOurTeam(this);
            centerFlag.SetNavMeshRadius(0);

            bool haveAlive = false;
  
            foreach(TeamMember member in memberList)
            {
                // Set for any entry in the list, living or not, so the all-dead path below runs
                // only when the list is empty.
                haveAlive = true;
                member.SetOurBuildingTeamList(ourGroup.BuildingTeamList);
                member.SetTargetBuildingTeamList(targetGroup.BuildingTeamList);
                member.SetOurTeamList(ourGroup.TeamList);
                member.SetTargetTeamList(targetGroup.TeamList);
                member.SetTargetLegionList(targetGroup.LegionList);
                member.SetOurLegionList(ourGroup.LegionList);
                member.SetOurTeam(this);
                // An extension_para of 1 keeps each member's current parameters; any other value,
                // including the default -1, calls initParam.
                if (extension_para != 1)
                {
                    member.initParam();
                }
            }
            // With no members at all, the team goes straight through TeamMemberAllDead: its flag
            // dies, it is marked dead, and its death is announced.
            if(!haveAlive)
            {
                TeamMemberAllDead();
            }
        }

        public void MemberListFight(Group ourGroup, Group targetGroup,int extension_para = -1)
        {
            bool haveAlive = false;
          
            foreach (TeamMember member in memberList)
            {
                // Unlike StandBy, only non-null live members are wired, and a team whose members
                // are all dead is ended through TeamMemberAllDead.
                if (member != null && member.IsAlive())
                {
                    haveAlive = true;
                    member.SetOurBuildingTeamList(ourGroup.BuildingTeamList);
                    member.SetTargetBuildingTeamList(targetGroup.BuildingTeamList);
                    member.SetOurTeamList(ourGroup.TeamList);
                    member.SetTargetTeamList(targetGroup.TeamList);
                    member.SetTargetLegionList(targetGroup.LegionList);
                    member.SetOurLegionList(ourGroup.LegionList);
                    member.SetOurTeam(this);
                    if (extension_para != 1)
                    {
                        member.initParam();
                    }
                }
            }
            if(!haveAlive)
            {
                TeamMemberAllDead();
            }
        }

        public void GoOnToFight()
        {
			if(centerFlag != null && centerFlag.IsAlive()){
            	centerFlag.Fight(null,"Fight");
			}
        }

        public void GoOnDefense()
        {
			if(centerFlag != null && centerFlag.IsAlive()){
            	centerFlag.Defense();
			}
        }
        public void SetOutTeam()
        {
            // Points the flag and every member back at this team.
            centerFlag.SetOurTeam(this);
            foreach (TeamMember member in memberList)
            {
                member.SetOurTeam(this);
            }
        }
        /// <summary>
		/// 队伍防御状态设置  构建链表时将需要引用的对象传入 
		/// 1.中心旗->防御
		/// 2.队员->防御
        /// </summary>
        /// <param name="ourTeamList"></param>
        /// <param name="_buildingTeamList"></param>
        /// <param name="targetBuildingTeamList"></param>
        /// <param name="targetTeamList"></param>
		public void Defense(List<Team> ourTeamList, List<Team> _buildingTeamList, List<Team> targetBuildingTeamList, List<Team> targetTeamList)
		{
			// Goes on if the team is already defending, or if defense wins on priority through
			// ChangeFightState; otherwise nothing changes.
			if (TeamFightState != EFightState.eDefense && !ChangeFightState(EFightState.eDefense))
            {
                return;
            }
            // The target list is kept for MoveTargetIsOnTargetTeam. The flag is wired and starts
            // defending before the members do.
            this.targetTeamList = targetTeamList;
			centerFlag.SetOurBuildingTeamList(_buildingTeamList);
			centerFlag.SetTargetBuildingTeamList(targetBuildingTeamList);
			centerFlag.SetOurTeamList(ourTeamList);
			centerFlag.SetTargetTeamList(targetTeamList);
            centerFlag.SetOurTeam(this);
			centerFlag.Defense();
            
            foreach(TeamMember member in memberList)
            {
                member.SetOurTeamList(ourTeamList);
                member.SetOurBuildingTeamList(_buildingTeamList);
                member.SetTargetBuildingTeamList(targetBuildingTeamList);
                member.SetTargetTeamList(targetTeamList);
                member.SetOurTeam(this);
                member.Defense();
            }
		}

        public void MemberDefense(Group ourGroup, Group targetGroup)
        {
            foreach(TeamMember member in memberList)
            {
                // Each member takes both groups and starts defending; the flag is not involved.
                member.SetGroupInfo(ourGroup, targetGroup);
                member.Defense();
            }
        }

		public void SetGroupInfo(Group ourGroup)
		{
            // The team takes the group's player side before the members take the group, so later
            // callbacks report the new side.
            playerSide = ourGroup.GetPlayerSide();
            foreach(TeamMember member in memberList)
            {
                if(member != null)
                {
                    member.SetGroupInfo(ourGroup);
                }         
            }
        }

        public void SetTargetGroupInfo(Group targetGroup)
        {
            foreach (TeamMember member in memberList)
            {
                if (member != null)
                {
                    member.SetTargetGroupInfo(targetGroup);
                }
            }
        }
		
        public void Stop()
        {
            // The flag is stopped even when the member list is null.
            if(centerFlag != null)
            {
                centerFlag.Stop();
            }      
			
            if(memberList == null)
            {
                return;
            }

            foreach(TeamMember member in memberList)
            {
                if(member == null)
                {                   
                    continue;
                }
                member.Stop();
            }
        }


        /// <summary>
        /// 回家
        /// </summary>
        /// <param name="buildingTeam"></param>
        public void GoHome(Team buildingTeam)
        {
            if (buildingTeam != null && centerFlag != null)
            {
                // If the building's flag already has a target team, this team goes after that
                // attacker. Otherwise it walks to a free spot around the building, and
                // OnActorCallBack handles the arrival.
                if (buildingTeam.GetCenterFlag().GetTargetTeam() != null)
                {
                    TeamFightState = EFightState.eGoHome;
                    centerFlag.ReSetTarget(buildingTeam.GetCenterFlag().GetTargetTeam());
                }
                else
                {
                    // GetHomePosition returns Vector3.zero unless the building team is alive and
                    // of building kind.
                    Vector3 homePos = buildingTeam.GetHomePosition(GetPosition(), GetCenterFlag().GetRadius());
                    TeamFightState = EFightState.eGoHome;
                    Move2Pos(ref homePos);
                    // Set after Move2Pos, so this hook is in place for the arrival callback
                    // whichever branch Move2Pos took.
                    centerFlag.callBackToTeamCb = OnActorCallBack;
                }
            }
        }

        /// <summary>
        /// 指定类型时只给第一个队员回血，否则按血量顺序分配，多余的用于复活
        /// </summary>
        /// <param name="hp"></param>
        public void OnHeal(float hp, EAttackType attackType = EAttackType.eNormal)
        {
            // A hero team sends the whole amount to its first member, and nothing is left over for
            // revives.
            if (GetKind() == (int)ETeamType.eHero)
            {
                if (IsAlive())
                {
                    memberList[0].OnHeal(hp, EAttackType.eUserSkill);
                }

            }
            else
            {
                if (IsAlive())
                {
                    List<Soldier> gotMemList = GetMemberList();
                    Soldier tempSol = null;
                    float dif = 0;
                    // RoleUtil.SortActorList orders the list in place by health, and healing then
                    // goes through members in that order.
                    RoleUtil.SortActorList(ref gotMemList, EAttrProType.eHealth);
                    for (int i = 0, size = gotMemList.Count; i < size; i++)
                    {
                        if (hp <= 0)
                        {
                            break;
                        }
                        tempSol = gotMemList[i];
                        if (tempSol == null || !tempSol.IsAlive() || tempSol.IsHpFull())
                        {
                            continue;
                        }
                        // Each hurt member is topped up by its missing HP until the pool runs out.
                        // Example: a pool of 150 with members missing 40 and 80 gives 40, then 80,
                        // and leaves 30.
                        dif = tempSol.GetProperty().maxHp - tempSol.GetProperty().mHealth;
                        if (hp > dif)
                        {
                            tempSol.OnHeal(dif,EAttackType.eNormal);
                            hp -= dif;
                        }
                        else
                        {
                            // Only the last, partial heal is tagged eUserSkill; full top-ups above
                            // use eNormal.
                            tempSol.OnHeal(hp, EAttackType.eUserSkill);
                            hp = 0;
                        }
                    }
                }

                // 复活
                if (hp > 0)
                {
                    // Whatever is left after every live member is full revives dead slots. This
                    // also runs when the team is not alive, and ComeBack then rebuilds the flag
                    // first.
                    ComeBack(hp);
                }
            }
        }

        /// <summary>
        /// 分摊攻击
        /// </summary>
        /// <param name="atkActor"></param>
        /// <param name="type"></param>
        /// <param name="team"></param>
        /// <param name="damage"></param>
        public void OnDivertAttack(ITargetActor atkActor, int type, Team team, float damage, EAttackType aAttackType = EAttackType.eNormal)
        {
        }

        /// <summary>
        /// 支援建筑
        /// </summary>
        /// <param name="_targetTeam"></param>
        public void HelpBuilding(Team _targetTeam)
        {
            // Sets the building team as the flag's target only when eGoHome wins on priority over
            // the current state.
            if (centerFlag != null && ChangeFightState(EFightState.eGoHome))
            {
                centerFlag.ReSetTarget(_targetTeam);
            }
        }

        public void SetBeHitFlyNum(int damage, Team aTargetTeam,EAttackResult atkRst =  EAttackResult.eNormal)
        {
            if (aTargetTeam == null)
            {
                return;
            }

            if (onTeamOnAttackCb == null)
            {
                return;
            }

            if (GetCenterFlag() == null || !IsAlive())
            {
                return;
            }

            bool isRestrain = false;


            // isRestrain is always passed as false. The attacked team's kind is cast to ETeamType
            // for the handler.
            onTeamOnAttackCb(damage, (ETeamType)aTargetTeam.GetKind(), isRestrain,atkRst);
        }
        /// <summary>
        /// 设置治疗量飘窗
        /// </summary>
        /// <param name="healHp"></param>
        public void SetHealFlyNum(int healHp)
        {
            // 重用计时器
            if(isFling)
            {
                // While a number is already being shown, new heals are only added to the pending
                // total, and the next timer tick shows them.
                curHeal += healHp;
                return;
            }

            // The first heal starts the timer and shows its number at once. Example: heals of 30
            // and then 20 inside one interval show "+30" now and "+20" on the next tick. The tick
            // after that finds nothing and stops the timer.
            isFling = true;

            // 设置定时器
            TimerFactory.GetInstance().Create(flyNumTimerInternal,
                                              TeamFlyNum,
                                              out flyNumTimerId, true, true, false);
            TimerFactory.GetInstance().Start(flyNumTimerId);

            curHeal = healHp;

            TeamFlyNum();
        }
            
        void TeamFlyNum()
        {
            // A tick with nothing pending removes the timer and clears isFling, so the next heal
            // starts a new one.
            if(0 >= curHeal)
            {
                TimerFactory.GetInstance().Remove(flyNumTimerId);
                isFling = false;
                return;
            }

            if (teamHeal == null)
                teamHeal = new Event_RoleBeHeal();

            teamHeal.roleGo = GetCenterFlag().GetFlyNumLoc();
            teamHeal.fly_num_text = "+" + curHeal.ToString();
            teamHeal.bloodColor = global::EFlyType.eSC2;

            // Cleared before the event is sent, so heals that arrive after this call are shown by
            // the next tick.
            curHeal = 0;

            ZensaRix.Event.IEventFactory.GetInstance().SendEvent(teamHeal);
        }

        /// <summary>
        /// 移至炸弹坦克地点
        /// </summary>
        /// <param name="targetPos"></param>
        public void Move2Barrage(Vector3 targetPos)
        {
            centerFlag.Move(targetPos, "Move2Barrage");
            // Stays true until BarrageEnd is called.
            beginBarrage = true;
        }

        /// <summary>
        /// 获取炸弹坦克炸弹状态
        /// </summary>
        /// <returns></returns>
        public bool GetBarrageState()
        {
            return beginBarrage;
        }

        /// <summary>
        /// 炸弹状态完成
        /// </summary>
        public void BarrageEnd()
        {
            beginBarrage = false;
            // Clears the flag before notifying, so handlers that read GetBarrageState see false.
            if(NotifyBarrageEnd != null)
            {
                NotifyBarrageEnd();
            }
        }

        /// <summary>
        /// 通知 队伍攻击
        /// </summary>
        /// <param name="cb"></param>
        public void AttachBarrageEndCB(NotifyBarrageEndCB cb)
        {
            // Assigns instead of adding, so any earlier handler is dropped.
            NotifyBarrageEnd = cb;
        }


        public void Move(List<Team> ourTeamList, List<Team> buildingTeamList, List<Team> targetBuildingTeamList, List<Team> targetTeamList, Vector3 targetPos)
        {
            // Stores the target list like Defense does, but skips the fight-state check. Every
            // member, alive or not, is re-wired and runs initParam.
            this.targetTeamList = targetTeamList;
            centerFlag.SetOurBuildingTeamList(buildingTeamList);
            centerFlag.SetTargetBuildingTeamList(targetBuildingTeamList);
            centerFlag.SetOurTeamList(ourTeamList);
            centerFlag.SetTargetTeamList(targetTeamList);
            centerFlag.SetOurTeam(this);
            centerFlag.Move(targetPos, "Move");
            centerFlag.SetNavMeshRadius(0);
            
            foreach(TeamMember member in memberList)
            {
                member.SetOurBuildingTeamList(buildingTeamList);
                member.SetTargetBuildingTeamList(targetBuildingTeamList);
                member.SetOurTeamList(ourTeamList);
                member.SetTargetTeamList(targetTeamList);
                member.SetOurTeam(this);
                member.initParam();
            }
        }

        /// <summary>
        /// 移至目标
        /// </summary>
        /// <param name="targetPos"></param>
        public override void Move2Pos(ref Vector3 targetPos, bool imme = false)
        {
            // Runs even when the team is dead. If the point falls on an enemy team, targetPos is
            // moved to that team's position through the ref parameter.
            Team targetTeamFlag = MoveTargetIsOnTargetTeam(ref targetPos);
            if (IsAlive())
            {
                // A point on an enemy team switches to offense and makes that team the flag's
                // target. Any other point is a plain move, and the team is set to defense.
                if(targetTeamFlag != null)
                {
                    TeamFightState = EFightState.eOffense;
                    ZensaRix.Util.Logger.Assert(null != centerFlag,"Team :Move2Pos :centerFlag is null!!!");

                    centerFlag.ReSetTarget(targetTeamFlag);

                }
                else
                {
                    TeamFightState = EFightState.eDefense;
                    int dashSpeedTimes = 1;
                    // Triples the speed when the flag is neither running now nor was running last.
                    // Example: a team at rest gets a factor of 3, while a team already running
                    // keeps 1.
                    if (centerFlag.GetCurStage() != EFlagState.eRunning
                     && centerFlag.GetLastStage() != EFlagState.eRunning)
                     {
                         dashSpeedTimes = 3;
                     }
                    EnableCollisionDetection(false);
                    centerFlag.SpeedUp(dashSpeedTimes, true);
                    centerFlag.SetCurStage(EFlagState.eMoving);
                    // Hooks OnActorCallBack before the move starts, so the flag's "FlagReached"
                    // comes back to this team.
                    centerFlag.callBackToTeamCb = OnActorCallBack;
                    centerFlag.Move2Pos(targetPos);

                    foreach(TeamMember member in memberList)
                    {
                        if(member.IsAlive())
                        {
                            member.SpeedUp(dashSpeedTimes, true);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 寻路 去的坐标，是否在目标物体上的判定
        /// </summary>
        public Team MoveTargetIsOnTargetTeam(ref Vector3 targetPos)
        {
            Team targetTeamFlag = null;
            if (targetTeamList != null && 0 < targetTeamList.Count)
            {
                foreach (Team teamFlag in targetTeamList)
                {
                    if (teamFlag == null || !teamFlag.IsAlive())
                    {
                        continue;
                    }
                    float radius = teamFlag.GetCenterFlag().GetRadius();
                    Vector3 pos = teamFlag.GetPosition();

                    // Takes the first live enemy team whose flag radius covers the point, boundary
                    // included. Example: radius 3 with the point 3 away counts as a hit.
                    if (Vector3.Distance(pos, targetPos) <= radius)
                    {
                        targetPos = pos;
                        targetTeamFlag = teamFlag;
                        break;
                    }
                }
            }
            return targetTeamFlag;
        }

        public override void Move2Direction(ref Vector3 targetDirection)
        {
            if (centerFlag != null)
            {
                // The direction is passed to the flag as a position, and the members are not told.
                centerFlag.Move2Pos(targetDirection);
            }		
        }
        
        /// <summary>
        /// 面向
        /// </summary>
        public void LookForward(Vector3 v3)
        {
			if(centerFlag != null)
			{
            	centerFlag.LookForward(v3);
		    }
					
            // The flag turns even when the team is dead or empty. Building members never turn, and
            // dead members are skipped.
            if(null == memberList || 0 >= memberList.Count || !IsAlive())
            {                   
                return;
            }
            ///建筑不需要执行个体的方向变换
            if(GetKind() == (int)ETeamType.eBuilding)
            {
                return;
            }
            foreach(TeamMember member in memberList)
            {
                if(member == null || member.IsAlive() == false)
                {                   
                    continue;
                }
                member.LookForward(v3);
            }
        }

        /// <summary>
        /// 毁灭一个team
        /// </summary>
        public override void Destroy()
        {
            // Marks the team dead before anything is torn down. Every non-null member is
            // destroyed, dead ones included.
            isAlive = false;

            if (centerFlag != null)
            {
                centerFlag.Destroy();
            }

            if(memberList != null)
            {
                foreach(TeamMember member in memberList)
                {
                    if(member != null)
                    {
                        member.Destroy();
                    }
                    
                }
                // Afterwards GetMemberList returns an empty list, not null.
                memberList.Clear();
            }

        }

        /// <summary>
        /// 获胜
        /// </summary>
        public override void Win()
        {
			// Only a live flag and live members play the win; Lose below follows the same rule.
			if(centerFlag != null && centerFlag.IsAlive())
			{
            	centerFlag.Win();
			}
			
            foreach(TeamMember member in memberList)
            {
                if(member != null && member.IsAlive())
                {
     
                    member.Win();
                }
            }
        }

        /// <summary>
        /// 失败
        /// </summary>
        public override void Lose()
        {
			if(centerFlag != null && centerFlag.IsAlive())
			{
            	centerFlag.Lose();
			}
			
            foreach(TeamMember member in memberList)
            {
                if (member != null && member.IsAlive())
                {
                    member.Lose();
                }
            }
        }


        /// <summary>
        /// 开启碰撞
        /// </summary>
        public override void EnableCollisionDetection(bool flag)
        {
            if (centerFlag != null)
            {
                centerFlag.EnableCollisionDetection(flag);
            }
            
            // Dead members are switched too, so a member revived in its slot already has the same
            // collision setting.
            foreach(TeamMember member in memberList)
            {
                if(member != null)
                {
                    member.EnableCollisionDetection(flag);
                }
            }
        }

        public void TeamScale()
        {
            foreach(TeamMember member in memberList)
            {
                if (member != null && member.IsAlive())
                {
                }
            }
        }

        /// <summary>
        /// 结束战斗 移除特效
        /// </summary>
        public void DestroySelectedEffect()
        {
        }

        public override bool GetReportResult()
        {
            // A dead team reports every member as lost. Example: 6 members give (6, 6).
            if (!IsAlive())
            {
                BattleResult.Add(GetPlayerSide(), EBrainType.eMax, new BattleResultInfo(memberList.Count,memberList.Count));
                return false;
            }

            int totalHp = 0;
            int hurtHp = 0;
            // Counts members, not hit points. Example: 6 members with 2 dead report hurt 2 out of
            // total 6.
            foreach(TeamMember member in memberList)
            {
                totalHp++;
                if(false == member.IsAlive())
                {
                    hurtHp ++;
                }

            }
            BattleResult.Add(GetPlayerSide(),EBrainType.eMax,new BattleResultInfo(hurtHp, totalHp));

            // Returns false on both paths; the result is reported only through BattleResult.Add.
            return false;
        }

        /// <summary>
        /// 治疗当前所有的士兵
        /// </summary>
        /// <param name="heal"></param>
        public void ChangeAllSoldiersHeal(int heal)
        {
            // Gives the full amount to every live member, with no sharing out and no revives,
            // unlike OnHeal.
            foreach(TeamMember tm in memberList)
            {
                if(tm.IsAlive())
                {
                    tm.OnHeal(heal,EAttackType.eHeal);
                }
            }
        }
        /// <summary>
        /// 获得home坐标 但是不重复  kind为3时才能调用
        /// </summary>
        /// <param name="_teamPos"></param>
        /// <param name="_radius"></param>
        /// <returns></returns>
        private List<Vector3> homePos = new List<Vector3>();
		/// <summary>
		/// Next entry handed out from homePos; wraps by the list length, so callers cycle through
		/// the spots.
		/// </summary>
		private int homePosIndex = 0;

        public Vector3 GetHomePosition(Vector3 _teamPos,float _radius)
        {
            // Only a live building team produces spots; any other team gets Vector3.zero.
            if(GetKind() == (int)ETeamType.eBuilding && IsAlive() && homePos != null)
            {
				if(0 < homePos.Count)
				{
					// After the first call the spots are reused and the arguments are ignored; the
					// modulo keeps the index inside the list.
					homePosIndex = homePosIndex % homePos.Count;
					return homePos[homePosIndex++];
				}

				homePosIndex = 0;

                homePos = new List<Vector3>(); //别的方法不能使用GetHomepositon
                Vector3 pos = GetPosition();
                float flagRadius = GetCenterFlag().GetRadius();
                // The direction from the caller team toward the building, scaled by both radii,
                // gives the first spot just beyond the building on the side away from the caller.
                Vector3 axis = (pos - _teamPos).normalized * (_radius + flagRadius);            
                homePos.Add(axis + pos);
                Vector3 resultVec3 = axis;

                // A quaternion with y = sin(pi/4) and w = cos(pi/4) turns a vector 90 degrees
                // about the Y axis.
                Quaternion quaternion = new Quaternion(0, Mathf.Sin(0.5f*Mathf.PI/2), 0, Mathf.Cos(0.5f*Mathf.PI/2));
             
                // Seven more turns of the same offset are added, giving eight entries around the
                // building's position.
                for (int i = 1; i < 8; i++)
                {
                    resultVec3 = quaternion * resultVec3;
                    Vector3 result = resultVec3;
                    homePos.Add(result + pos);
                }

				return homePos[homePosIndex++];
            }

            return UnityEngine.Vector3.zero;
        }

        /// <summary>
        /// 以指定点为起点，方向为前进方向，len为半径列一个扇形进行命中检测
        /// </summary>
        /// <param name="centerGo"></param>
        /// <param name="forward"></param>
        /// <param name="len"></param>
        /// <param name="holder"></param>
        public void HoldActor(GameObject centerGo, Vector3 forward, float len, List<GameObject> holder)
        {
            if (!IsAlive())
            {
                return;
            }
            // len is compared with squared distances, so reaching r units takes len = r*r.
            Vector3 firePos = centerGo.transform.position;
            foreach (Soldier soldier in memberList)
            {
                if (soldier == null || !soldier.IsAlive() || soldier.GetGameObject() == centerGo)
                {
                    continue;
                }
                Vector3 pos = soldier.GetPosition() - firePos;
                float sqrDistance = (firePos - soldier.GetPosition()).sqrMagnitude;
                // Members in front of the fire point are caught within len; members behind it are
                // caught within squared distance 40, about 6.3 units. The member whose object is
                // centerGo is skipped.
                if (Vector3.Dot(forward, pos) > 0)
                {
                    if (sqrDistance < len)
                    {
                        holder.Add(soldier.GetGameObject());
                    }
                }
                else if (sqrDistance < 40f)
                {
                    holder.Add(soldier.GetGameObject());
                }
            }

            // The flag is caught only in front of the fire point, within len; it has no rule for
            // behind.
            if(centerFlag != null)
            {
                Vector3 pos = centerFlag.GetPosition() - firePos;
                if (Vector3.Dot(forward, pos) > 0)
                {
                    float sqrDistance = (firePos - centerFlag.GetPosition()).sqrMagnitude;

                    if (sqrDistance < len)
                    {
                        holder.Add(centerFlag.GetGameObject());
                    }
                }
            }
        }

        /// <summary>
        /// 回满
        /// </summary>
        public void ComeBackFlag()
        {
            // Rebuilds the center flag at the legion's position, active, using the stored position
            // relative to the legion. OurLegion must be set.
            SetCenterFlag(this, GetTeamRoleType(), RelaInLegion, OurLegion.GetPosition(), OurLegion.GetPosition(), true);
        }

        /// <summary>
        /// 因为受击流动回复部分HP
        /// </summary>
        /// <param name="comeBackHp"></param>
        public void ComeBack(float comeBackHp)
        {
            if(GetMemberList() == null)
            {
                return;
            }

            // A dead team first gets a new flag, and members are pointed at it before any revive.
            if (!IsAlive())
            {
                ComeBackFlag();
                SetMembersCenterFlag();
            }

            // Returns early when every slot is alive. The loop then runs once for each dead slot
            // while HP is left.
            int mems = GetCurAliveMemQuantity();
            if (mems == memberList.Count)
            {
                return;
            }

            // i is the number of dead slots and j counts the revives. Example: 10 slots, 7 alive,
            // max HP 100 and 250 HP give slots 7 and 8 full HP and slot 9 50 HP.
            for (int i = memberList.Count - mems, j = 0; comeBackHp > 0 && i > j; j++)
            {
                Soldier sol = null;
                // Slot mems+j of the formation, scaled by flag spacing, gives the new soldier's
                // relative and world position; its team number is one higher than that slot.
                Vector3 formPos = GetFormationPos(memberList.Count, mems + j) * centerFlag.GetSpace();
                sol = CreateMember(this, GetTeamRoleType(), formPos, GetPosition() + formPos, true, mems + j + 1);
                // The new soldier takes the first dead index, which need not be index mems+j.
                SetOneComeBack(sol);
                // A strict less-than: HP exactly equal to max HP goes to the else branch, fills
                // the soldier and ends the loop.
                if (sol.GetProperty().maxHp < comeBackHp)
                {
                    sol.GetProperty().mHealth = sol.GetProperty().maxHp;
                    comeBackHp -= sol.GetProperty().maxHp;
                }
                else
                {
                    sol.GetProperty().mHealth = comeBackHp;
                    comeBackHp = 0;
                }
            }

            // Called even when no soldier was revived, as long as some slot was dead.
            if(needFreshFighStateCb != null)
            {
                needFreshFighStateCb();
            }
        }

        public void SetMembersCenterFlag()
        {
            TeamMember tempActor = null;
            // Re-links every non-null member to the current flag. ComeBack needs this after
            // ComeBackFlag makes a new flag.
            for (int i = 0, size = memberList.Count; i < size; i++)
            {
                tempActor = memberList[i];
                if (tempActor != null)
                {
                    tempActor.SetCenterFlag(GetCenterFlag());
                }
            }
        }

        /// <summary>
        /// 物体移动速度加快
        /// </summary>
        /// <param name="x">倍速</param>
        public void SetAllSoldiersSpeedUp(float x)
        {
            // The flag is sped up without the reset flag. Only live members follow, and dead ones
            // keep their old speed.
            if(centerFlag != null)
            {
                centerFlag.SpeedUp(x, false);   
            }

            if(memberList == null)
            {
                Logger.LogMsg("memberList is Null!");
                return;
            }

            foreach(TeamMember member in memberList)
            {
                if(member.IsAlive())
                {
                    member.SpeedUp( x, false);
                }

            }
        }

        /// <summary>
        /// 重设物体的移动速度
        /// </summary>
        public void ReSetAllSoldiersSpeed()
        {
            // OnActorCallBack uses this on "FlagReached" to drop any dash from Move2Pos.
            if (centerFlag != null)
            {
                // 1 with the reset flag returns the speed to normal.
                centerFlag.SpeedUp(1, true);
            }

            if(memberList != null)
            {
                foreach(TeamMember member in memberList)
                {
                    if(member.IsAlive())
                    {
                        member.SpeedUp( 1, true);
                    }
                }
            }
        }

        /// <summary>
        /// 队伍濒死状态回调
        /// </summary>
        private void OnDieingCb()
        {
            //播放成员濒死音效
            if (memberList != null)
            {
                // If any member reports UseEnable, the dying handling stops here: no sound, no
                // flag update and no notifyDieing.
                foreach (TeamMember member in memberList)
                {
                    if (member.UseEnable())
                    {
                        return;
                    }
                }
            }


            // The retreat line plays only for a hero team on ePlayerA whose legion has role data;
            // 0.8 is passed as the second argument to SoundMgr.Play.
            if (GetKind() == (int)ETeamType.eHero && playerSide == EPlayerSide.ePlayerA)
            {
                if (BattleData.GetInstance().playerRoleDic.ContainsKey(LegionId))
                {
                    var roleData = BattleData.GetInstance().playerRoleDic[LegionId];
                    SoundMgr.GetInstance().Play(roleData.roleHeroInfo.line_retreat, .8f, false, true);
                }
            }

            if (centerFlag != null)
            {
                centerFlag.Dieing();
            }

            if (notifyDieing != null)
            {
                notifyDieing();
            }
        }


        public void OnActorSkillHeal(int reHp)
        {
            // Zero or negative amounts are ignored; the rest go through OnHeal and can therefore
            // revive members.
            if (0 >= reHp)
            {
                return;
            }

            OnHeal(reHp, EAttackType.eUserSkill);
        }


        /// <summary>
        /// 掉血 => BattleData
        /// </summary>
        /// <param name="curHp"></param>
        /// <param name="cutHp"></param>
        private void OnNotifyBloodShed(float curHp, float cutHp)
        {
            // Only heroes and buildings report blood loss to BattleData, with cutHp passed as a
            // positive change.
            if (GetKind() == (int)ETeamType.eHero
             || GetKind() == (int)ETeamType.eBuilding)
            {
                BattleData.GetInstance().SetBloodChange(playerSide, (ETeamType)GetKind(), GetTeamRoleType(), LegionId, cutHp);
            }
        }
        /// <summary>
        /// 加血 => BattleData
        /// </summary>
        /// <param name="curHp"></param>
        /// <param name="cutHp"></param>
        private void OnNotifyBloodHeal(float curHp, float cutHp)
        {
            if (GetKind() == (int)ETeamType.eHero)
            {
                // Only heroes report healing, passed as a negative change so the same
                // SetBloodChange call handles both directions.
                BattleData.GetInstance().SetBloodChange(playerSide, (ETeamType)GetKind(), GetTeamRoleType(), LegionId, -cutHp);
            }
        }

        /// <summary>
        /// 通知受敌军团 被攻击【显示箭头特效】
        /// </summary>
        /// <param name="newTarget"></param>
        private void OnNotifyOnAttack(Team newTarget)
        {
            // Passes on the attacked team's legion, not the team, and only when a handler is
            // attached.
            if (notifyTeamOnAttackCb != null && newTarget != null)
            {
                notifyTeamOnAttackCb(newTarget.OurLegion);
            }
        }

        private void OnNotifyTeamMemberDie(int actorId)
        {

            // Monster teams return here, so member deaths neither mark someOneIsDead nor end the
            // team.
            if (GetKind() == (int)ETeamType.eMonster)
            {
                return;
            }

            // Turns on formation-index handout for repositioning after a death.
            someOneIsDead = true;
            bool isAllDead = true;
            foreach (TeamMember member in memberList)
            {
                if (member.IsAlive())
                {
                    isAllDead = false;
                    break;
                }
            }

            // The isAlive check makes sure TeamMemberAllDead runs once, even if more death notices
            // arrive later.
            if (isAllDead && isAlive)
            {
                TeamMemberAllDead();
            }
        }

        private void TeamMemberAllDead()
        {
            // Kills the flag, marks the team dead, calls the single die handler with the role
            // type, then sends Event_DeadOnBattle with side, legion id and role type.
            GetCenterFlag().Die();
            isAlive = false;

            if (notifyTeamDieCb != null)
            {
                notifyTeamDieCb(GetTeamRoleType());
            }

            IEventFactory.GetInstance().SendEvent(new Event_DeadOnBattle(GetPlayerSide(),
                                                                         LegionId,
                                                                         EFlagType.eTeam,
                                                                         GetTeamRoleType()));
        }

        public void KillAll(bool imme = false)
        {
            // Live members die first, then the flag. imme is not read.
            foreach(TeamMember member in memberList)
            {
                if(member.IsAlive())
                {
                    member.Die();
                }
            }

            if (centerFlag != null)
            {
                centerFlag.Die();
            }
        }

        public void Hide(bool hide)
        {
            if (centerFlag != null)
            {
                centerFlag.Hide(hide);
            }

            if (null != memberList)
            {
                for (int i = 0, size = memberList.Count; i < size; i++)
                {
                    if (null != memberList[i])
                    {
                        if (null != memberList[i].roleCommonParam)
                        {
                            // Each member is moved back to its formation spot around the team
                            // position before being hidden or shown.
                            memberList[i].SetActorPosition(GetPosition() + memberList[i].roleCommonParam.relaPosInForm);
                        }
                        memberList[i].Hide(hide);
                    }
                }
            }
        }

        public List<Soldier> HideBut(bool hide, ERoleFilter filter)
        {
            if (null == memberList)
            {
                return null;
            }
            List<Soldier> soldierList = new List<Soldier>();

            // A team that matches the filter is left alone, and its members are returned. A team
            // that does not match is hidden or shown, and the returned list stays empty. eAll
            // always changes visibility and returns an empty list.
            switch (filter)
            {
                case ERoleFilter.eBoss:
                    {
                        if (false == IsBoss((EShowType)showType))
                        {
                            Hide(hide);
                        }
                        else
                        {
                            soldierList.AddRange(memberList);
                        }
                    }
                    break;
                case ERoleFilter.eHero:
                    {
                        if (false == IsHero((EShowType)showType))
                        {
                            Hide(hide);
                        }
                        else
                        {
                            soldierList.AddRange(memberList);
                        }
                    }
                    break;
                case ERoleFilter.eTower:
                    {
                        if (false == IsBuilding((ETeamType)GetKind()))
                        {
                            Hide(hide);
                        }
                        else
                        {
                            soldierList.AddRange(memberList);
                        }
                    }
                    break;
                case ERoleFilter.eAll:
                    {
                        Hide(hide);
                    }
                    break;
                default:
                    Logger.LogWarning("error! unknown ERoleFilter = " + filter);
                    break;
            }
            return soldierList;
        }

        /// <summary>
        /// Boss only for eShowAndBoss.
        /// </summary>
        public static bool IsBoss(EShowType type) { return EShowType.eShowAndBoss == type; }
        public static bool IsBuilding(ETeamType type) { return ETeamType.eBuilding == type; }
        /// <summary>
        /// Every show type except eTower and eShowAndBoss counts as a hero.
        /// </summary>
        public static bool IsHero(EShowType type)
        {
            switch (type)
            {
                case Welvavex.Logic.UData.EShowType.eTower:
                case Welvavex.Logic.UData.EShowType.eShowAndBoss:
                    return false;
                default:
                    return true;
            }
        }

        public void ScaleTeam(float scale)
        {
            if (null == memberList || !IsAlive())
            {
                return;
            }
            // Only live members are scaled, and nothing happens on a dead team.
            for (int i = 0, size = memberList.Count; i < size; i++)
            {
                if (null == memberList[i] || !memberList[i].IsAlive())
                {
                    continue;
                }
                memberList[i].ScaleGo( scale);
            }
        }
    }
}
