/*
 * Combines up to two teams into one battlefield unit that a single legion flag (centerFlag,
 * created in SetCenterFlag) steers: a kind 2 or 3 team in slot 0 and a kind 1 member team in slot
 * 1. Player orders arrive through MoveToPos_OnBattle and MoveToPos_OnPrepare. GetMoveDesType sorts
 * each drop point into enemy legion, friendly legion or open ground, and the legion then either
 * retargets its flag or moves it. The flag reports arrival back through OnActorCallBack, which
 * starts Fight or Defense and fires the group callback. Fight, Defense, StandBy, Forward and
 * HelpBuilding all pass through ChangeFightState, and team events (hits, dying, death) return
 * through TeamOnAttack, OnTeamDieing and OnTeamDie. AddTeam and SetCenterFlag are expected to have
 * run before the battle methods, most of which use centerFlag and Teams directly.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Player;
using Welvavex.Logic.Util;
using Welvavex.Logic.Skill;
using Welvavex.Logic.CoDef;
using ZensaRix.Time;
using Welvavex.Logic.Stage;
using ZensaRix.Res;
using ZensaRix.Event;
using ZensaRix.Util;

namespace Welvavex.Logic.BattleTeam
{
    public class Legion : LegionBase,ILegion
    {
        public delegate void CallBackToGroup(string cmd,Legion le,int id);

        const float MinRadius = 5f;
        /// <summary>
        /// Slot 0 holds the team added with kind 2 or 3 and slot 1 holds the kind-1 member team.
        /// Loops over this array skip null slots, so either slot may stay empty.
        /// </summary>
        protected Team[] teams = new Team[2];

        /// <summary>
        /// Per-id running totals written by RecordTriggerCount and read by GetTriggerCount. An id
        /// that was never recorded reads as 0.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, int> triggerNumDic = new Dictionary<int, int>();

        /// <summary>
        /// Half-width on x, then the forward and back limits on z, all measured from formCenterPos.
        /// ClampMovePos keeps a prepare-stage move target inside these limits.
        /// </summary>
        private float xRang = 75f;
        private float zRang_f = 60f;
        private float zRang_b = -60f;
        /// <summary>
        /// Multiplier that ResetPosition applies to the combined team radius when it sizes the
        /// legion flag.
        /// </summary>
        private float radiusScale = 1.3f;

        public Team HeroTeam
        {
            get 
            {
                return heroTeam;
            }
            set
            {
                heroTeam = value;
            } 
        }

        
        public Team MemberTeam
        {
            get
            {
                return memberTeam;
            }
            set
            {
                memberTeam = value;
            }
        }

        public Team[] Teams
        {
            set
            {
                teams = value;
            }
            get
            {
                return teams;
            }
        }

        /// <summary>
        /// Invoked from TeamAllDead with this legion's LegionId. When it is unset, TeamAllDead also
        /// skips LegionBattleSEEnd.
        /// </summary>
        Void_Int _onLegionDead;
        public Void_Int onLegionDeadCb
        {
            set
            {
                _onLegionDead = value;
            }
            get
            {
                return _onLegionDead;
            }
        }

        Welvavex.Logic.BattleTeam.Imple.Group ourGroup;
        /// <summary>
        /// Setting the group also pushes it to an existing flag with a null target group. Fight,
        /// Defense and StandBy later pass the target group to the flag as well.
        /// </summary>
        public Welvavex.Logic.BattleTeam.Imple.Group OurGroup
        {
            get
            {
                return ourGroup;
            }
            set
            {
                ourGroup = value;
                if (centerFlag != null)
                {
                    centerFlag.SetFlagInfo(OurGroup, null);
                }
            }
        }
        Welvavex.Logic.BattleTeam.Imple.Group targetGroup;
        public Welvavex.Logic.BattleTeam.Imple.Group TargetGroup
        {
            get
            {
                return targetGroup;
            }
            set
            {
                targetGroup = value;
            }
        }
        Team heroTeam;
        Team memberTeam;

        Legion targetLegion;
        public Legion TargetLegion
        {
            get
            {
                return targetLegion;
            }
            set
            {
                targetLegion = value;
            }
        }

        /// <summary>
        /// Starting state, taken from the team passed to SetCenterFlag. StartBattle falls back to
        /// it when no specific state is requested.
        /// </summary>
        EFightState legionInitFigthState = EFightState.eNone;
        public  EFightState mLegionInitFightState
        {
            get
            {
                return legionInitFigthState;
            }
            set
            {
                legionInitFigthState = value;
            }
        }
        EFightState legionFightState = EFightState.eNone;
        public EFightState LegionFightState
        {
            get
            {
                return legionFightState;
            }
            set
            {
                legionFightState = value;
            }
        }
        /// <summary>
        /// Previous value of LegionFightState, recorded only by SetFightState. Direct writes to
        /// LegionFightState elsewhere do not update it.
        /// </summary>
        EFightState lastLegionFightState;
        public EFightState LastLegionFightState
        {
            get
            {
                return lastLegionFightState;
            }
            set
            {
                lastLegionFightState = value;
            }
        }

        //ILegion 接口 利于管理
        ETeamType team_type;
        public ETeamType teamType
        {
            get
            {
                return team_type;
            }
            set
            {
                team_type = value;
            }
        }

        // 存放member 数量 目前用于兵阵攻击参数
        int memberTeamMemberCount;
        public int MemberTeamMemberCount
        {
            get
            {
                return memberTeamMemberCount;
            }
            set
            {
                memberTeamMemberCount = value;
            }
        }

        public int MemberRoleId;

        // 是否自由移動
        private bool isFreeMove = false;
        private GameObject legionFlagGo;
        public GameObject LegionFlagGo
        {
            get
            {
                return legionFlagGo;
            }
            set
            {
                legionFlagGo = value;
            }
        }
        float legionRadius;
        public float LegionRadius
        {
            get
            {
                return legionRadius;
            }
            set
            {
                legionRadius = value;
            }
        }

        ESuit roleSuit;
        public ESuit RoleSuit
        {
            get
            {
                return roleSuit;
            }
            set
            {
                roleSuit = value;
            }
        }


        /// <summary>
        /// Damage gathered by TeamOnAttack since the last floating number was shown.
        /// </summary>
        int curDamage = 0;
        /// <summary>
        /// The hero team's value wins. The member team's value is used only when there is no hero
        /// team, and -1 means neither team is set.
        /// </summary>
        public int showType
        {
            get
            {
                if (heroTeam != null)
                {
                    return heroTeam.showType;
                }

                if (memberTeam != null)
                {
                    return memberTeam.showType;
                }

                return -1;
            }
        }

        /// <summary>
        /// Arrow effect created by FreshMoveArrowEffect, null until the first move order. Stopping
        /// it does not clear the field, so later orders refresh the same object.
        /// </summary>
        GameObject moveArrowGo;
        /// <summary>
        /// Group callback stored by the MoveToPos_ methods. It is fired from the FlagReached branch
        /// of OnActorCallBack when the flag had not been running, and that branch clears it in
        /// either case.
        /// </summary>
        public CallBackToGroup legionCallBack;
        /// <summary>
        /// Incremented on every GetMoveDesType call.
        /// </summary>
        public int countID;

        public Legion(int _legionId,EPlayerSide side) : base(_legionId,side)
        {}

        /// <summary>
        /// Only the team's legion id and player side are used here. The team itself is not stored,
        /// so AddTeam still has to be called to fill the slots.
        /// </summary>
        public Legion(Team team,int kind):base(team.LegionId,team.GetPlayerSide() )
        {}

        #region ILegion 相关
        public int GetLegiondId()
        {
            return LegionId;
        }

        public int GetHeroRoleId()
        {
            if (HeroTeam == null)
                return -1;
            return HeroTeam.GetTeamRoleType();
        }

        public int GetMemberRoleId()
        {
            return MemberRoleId;
        }

        public override int GetID()
        {
            return this.GetLegiondId();
        }

        public ILegion GetOurLegion()
        {
            return this;
        }

        /// <summary>
        /// A dead legion reports eNone. Otherwise the hero team's career is used, falling back to
        /// the member team when there is no hero team.
        /// </summary>
        public ESoldierCarceer GetSoldierCarceer()
        {
            if (!IsAlive())
            {
                return ESoldierCarceer.eNone;
            }
            if (HeroTeam == null)
            {
                return MemberTeam.soldierCarceer;
            }
            return HeroTeam.soldierCarceer;
        }

        /// <summary>
        /// A building target is hidden from callers and yields null, the same as having no target.
        /// With targetAlive set, a dead target also yields null.
        /// </summary>
        public ILegion GetTargetLegion(bool targetAlive=false)
        {
            if (TargetLegion == null || TargetLegion.teamType == ETeamType.eBuilding)
                return null;
            if(targetAlive)
            {
                if(!TargetLegion.IsAlive())
                    return null;
            }

            return TargetLegion;
        }


        public Team[] GetOurTeams()
        {
            return Teams;
        }

        public TeamBase GetHeroTeam()
        {
            return HeroTeam;
        }


        public TeamBase GetMemberTeam()
        {
            return MemberTeam;
        }

        Vector3 ILegion.GetPosition()
        {
            return GetPosition();
        }
        #endregion

        /// <summary>
        /// Skills need a hero team that allows skills and the legion-level enableUseSkill flag. A
        /// legion with only a member team can never use one.
        /// </summary>
        public override bool EnableUseSkill()
        {
            return heroTeam != null && heroTeam.EnableUseSkill() && enableUseSkill;
        }
                        
        /// <summary>
        /// Adds to holder the actors that Team.HoldActor selects from each live team for the given
        /// center, direction and length. With hideFlag set, the legion flag object is added too
        /// when it lies ahead of forward (positive dot product with the vector to the flag) and its
        /// squared distance from centerGo is below len.
        /// </summary>
        public void HoldActor(GameObject centerGo, Vector3 forward, float len, List<GameObject> holder, bool hideFlag = false)
        {
            if (IsAlive())
            {
                foreach (Team team in Teams)
                {
                    if (null != team && team.IsAlive())
                    {
                        team.HoldActor(centerGo, forward, len, holder);
                    }
                }
            }
            if (hideFlag && null != centerFlag)
            {
                Vector3 centerPos = centerGo.transform.position;
                Vector3 toFlagVector = centerFlag.GetPosition() - centerPos;
                float dotVal = Vector3.Dot(forward, toFlagVector);
                //扇形角度
                if (dotVal > 0)
                {
                    float distSqare = (centerPos - centerFlag.GetPosition()).sqrMagnitude;
                    if (distSqare < len)
                    {
                        holder.Add(centerFlag.GetGameObject());
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing for a dead legion or one without a flag. Showing the flag again also
        /// refreshes its head icon with needTeamAlive set, so the icon matches a surviving team.
        /// </summary>
        public void HiddenFlag(bool hidden)
        {
            if (null == centerFlag || !this.IsAlive())
                return;

            if (null != centerFlag.GetGameObject())
                centerFlag.GetGameObject().SetActive(!hidden);

            if (!hidden)
                ReSetLegionHeadIcon(true);
        }


        /// <summary>
        /// Both list getters build a fresh list holding only live, non-building legions, so callers
        /// may change it. Null means the group is missing or, here, dead.
        /// </summary>
        public List<Legion> GetTargetLegionList()
        {
            if (null != TargetGroup && TargetGroup.IsAlive())
            {
                return GetNonBuildingLegion(TargetGroup.LegionList);
            }
            return null;
        }

        /// <summary>
        /// Unlike the target version, this checks that this legion is alive rather than that the
        /// group is alive.
        /// </summary>
        public List<Legion> GetOurLegionList()
        {
            if (null != OurGroup && IsAlive())
            {
                return GetNonBuildingLegion(OurGroup.LegionList);
            }

            return null;
        }

        private List<Legion> GetNonBuildingLegion(List<Legion> resList)
        {
            List<Legion> list = new List<Legion>();
            foreach (Legion le in resList)
            {
                if (le != null && le.IsAlive())
                {
                    if (le.teamType != ETeamType.eBuilding)
                    {
                        list.Add(le);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Returns a two-slot array indexed by EPlayerSide. The ePlayerA slot always describes
        /// OurGroup and the ePlayerB slot TargetGroup, whichever side this legion is on. Each
        /// dictionary maps eAttack to the live non-building legion with the highest force_ui, and
        /// eHealth to the one with the lowest mHealth. A slot stays null when its group is missing
        /// or dead. When speTeamType is not eNone, legions whose team of that type is dead are
        /// skipped.
        /// </summary>
        public Dictionary<LegionProperty, ILegion>[] GetMaxProperty(ETeamType speTeamType)
        {
            Dictionary<LegionProperty, ILegion>[] resultDics = new Dictionary<LegionProperty, ILegion>[2];

            Dictionary<LegionProperty, ILegion> dic = null;

            if (OurGroup != null && OurGroup.IsAlive())
            {
                dic = new Dictionary<LegionProperty, ILegion>();
                ILegion maxAttackLegion = null;
                ILegion maxHealthLegion = null;
                // Attack starts at -1, so any legion with force_ui of 0 or more can be picked.
                // Health starts at a large value, so the first legion below it is taken. Because
                // the comparisons are strict, a tie keeps the earlier legion in LegionList.
                int maxAttack = -1;
                float minHealth = 100000000;
                foreach (Legion le in OurGroup.LegionList)
                {
                    if (le != null && le.IsAlive() && le.teamType != ETeamType.eBuilding)
                    {
                        if (speTeamType != ETeamType.eNone && !le.TeamIsAlive(speTeamType))
                            continue;
                        Flag centerFlag = le.GetCenterFlag();
                        int curAttack = centerFlag.GetProperty().force_ui;
                        if (curAttack > maxAttack)
                        {
                            maxAttack = curAttack;
                            maxAttackLegion = le;
                        }
                        float curHealth = centerFlag.GetProperty().mHealth;
                        if (curHealth < minHealth)
                        {
                            minHealth = curHealth;
                            maxHealthLegion = le;
                        }
                    }
                }
                dic.Add(LegionProperty.eAttack, maxAttackLegion);
                dic.Add(LegionProperty.eHealth, maxHealthLegion);
                resultDics[(int)EPlayerSide.ePlayerA] = dic;
            }

            dic = resultDics[(int)EPlayerSide.ePlayerB];
            if (null != TargetGroup && TargetGroup.IsAlive())
            {
                dic = new Dictionary<LegionProperty, ILegion>();
                ILegion maxAttackLegion = null;
                ILegion maxHealthLegion = null;
                int maxAttack = -1;
                float minHealth = 9999999f;
                foreach (Legion le in TargetGroup.LegionList)
                {
                    if (le != null && le.IsAlive() && le.teamType != ETeamType.eBuilding)
                    {
                        if (speTeamType != ETeamType.eNone && !le.TeamIsAlive(speTeamType))
                            continue;
                        Flag centerFlag = le.GetCenterFlag();
                        int curAttack = centerFlag.GetProperty().force_ui;
                        if (curAttack > maxAttack)
                        {
                            maxAttack = curAttack;
                            maxAttackLegion = le;
                        }
                        float curHealth = centerFlag.GetProperty().mHealth;
                        if (curHealth < minHealth)
                        {
                            minHealth = curHealth;
                            maxHealthLegion = le;
                        }
                    }
                }
                dic.Add(LegionProperty.eAttack, maxAttackLegion);
                dic.Add(LegionProperty.eHealth, maxHealthLegion);
                resultDics[(int)EPlayerSide.ePlayerB] = dic;
            }

            return resultDics;
        }

        /// <summary>
        /// Measures from this legion's own position. A dead legion gets null instead of a list.
        /// </summary>
        public System.Collections.SortedList GetNearstLegionList()
        {
            if (IsAlive())
            {
                return GetNearstLegionList(GetPosition());
            }
            return null;
        }
        /// <summary>
        /// Builds a SortedList of live, non-building enemy legions keyed by squared distance from
        /// centerPos, so index 0 is the nearest. Two legions at exactly the same squared distance
        /// cannot share a key, so the later one in LegionList is left out. Returns null without a
        /// live TargetGroup or with an empty LegionList, and an empty list when every legion was
        /// filtered out.
        /// </summary>
        public System.Collections.SortedList GetNearstLegionList(Vector3 centerPos)
        {
            System.Collections.SortedList dic = null;
            if (null != TargetGroup && TargetGroup.IsAlive())
            {
                List< Legion> legionList = TargetGroup.LegionList;
                if (null != legionList && legionList.Count > 0)
                {
                    dic = new System.Collections.SortedList();
                    foreach (Legion le in legionList)
                    {
                        //建筑不纳入寻找范围
                        if(le==null || !le.IsAlive() || le.teamType == ETeamType.eBuilding)
                        {
                            continue;
                        }

                        Vector3 pos = le.GetPosition();
                        float dist = (pos - centerPos).sqrMagnitude;
                        if (!dic.ContainsKey(dist))
                        {
                            dic.Add(dist, le);
                        }
                    }
                }
            }

            return dic;
        }

        //返回当前攻击范围内的对象
        public GameObject ActorInAttackScope(int scope, ref List<ITargetActor> list)
        {
            // list is reset to null first and becomes a list only once a live hero is found, so
            // callers must handle null. scope is squared once (scope 10 gives 100) because
            // GetNearestActor compares squared distances.
            list = null;
            GameObject target = null;
            if (HeroTeam != null && HeroTeam.IsAlive())
            {
                List<Soldier> members = HeroTeam.GetMemberList();
                float scope2 = scope * scope;
                //建筑根本不寻找目标
                Team targetTeam = HeroTeam.GetCenterFlag().GetTargetTeam();
                // If the hero team's flag has no target team, or its target team is of kind 3, the
                // search ends with null.
                if(targetTeam == null || targetTeam.GetKind()==3)
                {
                    return null;
                }
                if (null != members && 0 < members.Count)
                {
                    // The first member of the hero team is treated as the hero, as in
                    // GetHeroActor.
                    Welvavex.Logic.Role.Imple.Actor hero = members[0];
                    if (null != hero && hero.IsAlive())
                    {
                        list = new List<ITargetActor>();
                        ITargetActor targetActor = hero.GetTargetActor();
                        // The hero's own live target is preferred as the search center. Otherwise
                        // the nearest live enemy legion (index 0 of the sorted list) is used.
                        // target stays null when neither exists, though list may already be an
                        // empty list.
                        if(targetActor!=null && targetActor.IsAlive())
                        {
                            target = targetActor.GetGameObject();
                            list = GetNearestActor(target.transform.position, scope2);
                        }
                        else
                        {
                            System.Collections.SortedList sortList = GetNearstLegionList();
                            Legion maxDistLe = null;
                            if (null != sortList && 0 < sortList.Count)
                            {
                                maxDistLe = sortList.GetByIndex(0) as Legion;
                                if (null != maxDistLe && maxDistLe.IsAlive())
                                {
                                    target = maxDistLe.GetGameObject();
                                    list = GetNearestActor(target.transform.position, scope2);
                                }
                            }
                        }
                    }
                }
            }
            return target;
        }

        /// <summary>
        /// Walks enemy legions from nearest to farthest and adds every live soldier of their live
        /// teams whose squared distance from centerPos is below scope2. Since keys ascend, the
        /// first legion at or beyond scope2 ends the walk. For example, with scope2 of 100 and
        /// legions at 36, 81 and 144, soldiers of the first two are checked and the third stops the
        /// loop. The cutoff uses legion positions, but inclusion uses each soldier's own position.
        /// </summary>
        public List<ITargetActor> GetNearestActor(Vector3 centerPos, float scope2)
        {
            System.Collections.SortedList sortList = GetNearstLegionList(centerPos);
            List<ITargetActor> result = new List<ITargetActor>();
            if (null != sortList && 0 < sortList.Count)
            {
                foreach (object distobj in sortList.GetKeyList())
                {
                    // SortedList hands keys back as boxed floats; they are unboxed back to float to
                    // look up the legion.
                    float dist = null == distobj ? 9999 : (float)distobj;
                    Legion tempLe = sortList[dist] as Legion;
                    if (dist >= scope2 || tempLe == null || !tempLe.IsAlive() || tempLe.teamType == ETeamType.eBuilding)
                        return result;
                    Team[] teams = tempLe.Teams;
                    // A legion with no teams array also ends the walk, returning what has been
                    // gathered so far.
                    if (null == teams || teams.Length <= 0)
                        return result;
                    foreach (Team team in teams)
                    {
                        // A dead or null team or soldier is skipped, so actors after it are still
                        // returned.
                        if (null == team || !team.IsAlive())
                            continue;
                        List<Soldier> soldierList = team.GetMemberList();
                        if (null != soldierList && 0 < soldierList.Count)
                        {
                            foreach (Soldier soldier in soldierList)
                            {
                                if (null == soldier || !soldier.IsAlive())
                                    continue;
                                Vector3 pos = soldier.GetPosition();
                                if (scope2 <= (pos - centerPos).sqrMagnitude)
                                    continue;
                                result.Add(soldier);
                            }
                        }
                    }
                }
            }
            return result;
        }

        public GameObject GetFlagGameObject()
        {
            if (null != centerFlag)
            {
                return centerFlag.GetGameObject();
            }
            return null;
        }

        /// <summary>
        /// The side comes from the group and defaults to ePlayerA before a group is assigned. It
        /// can differ from the playerSide field, which SetGroupInfo copies from the group and which
        /// LegionFlyNum, Defense, HelpBuilding and Selected read.
        /// </summary>
        public override EPlayerSide GetPlayerSide()
        {
            if (null != OurGroup)
            {
                return OurGroup.GetPlayerSide();
            }
            return EPlayerSide.ePlayerA;
        }

        /// <summary>
        /// Looks up the UI button registered for this legion id in the battle data. Returns null
        /// when the legion has no entry.
        /// </summary>
        public GameObject GetLegionUIBtn()
        {
            if (UData.BattleData.GetInstance().mLegionDataDic.ContainsKey(LegionId))
            {
                return UData.BattleData.GetInstance().mLegionDataDic[LegionId].BtnGO;
            }
            return null;
        }

        /// <summary>
        /// Returns the first member of a live hero team, or null.
        /// </summary>
        public ITargetActor GetHeroActor()
        {
            if (HeroTeam != null && HeroTeam.IsAlive())
            {
                List<Soldier> list = HeroTeam.GetMemberList();
                if (null != list && 0 < list.Count)
                {
                    return list[0];
                }
            }
            return null;
        }
        /// <summary>
        /// Sums each non-null team's total into a fresh ToTalProperty on every call, so results do
        /// not pile up across calls. With no Teams array the field is still reset, but null is
        /// returned.
        /// </summary>
        public override Property GetMyTotalPro()
        {
            ToTalProperty = new Property();
            if (null == Teams)
                return null;

            foreach (Team iTeam in Teams)
            {
                if (null != iTeam)
                    ToTalProperty.AddPro(iTeam.GetMyTotalPro());
            }

            return ToTalProperty;
        }

        /// <summary>
        /// Reads the live property of the legion flag. Logs a warning and returns null when there
        /// is no flag.
        /// </summary>
        public Property GetMyProperty()
        {
            if (null == centerFlag)
            {
                Logger.LogWarning(" CenterFlag is Null!! ");
                return null;
            }
            return centerFlag.GetProperty();
        }

        /// <summary>
        /// Returns the property of the first hero-team member, meaning the hero's own stats rather
        /// than the flag's.
        /// </summary>
        public Property GetHeroRealProperty()
        {
            if (null == HeroTeam || null == HeroTeam.GetMemberList() || 0 >= HeroTeam.GetMemberList().Count)
            {
                Logger.LogWarning(" HeroTeam is null ");
                return null;
            }

            return HeroTeam.GetMemberList()[0].GetProperty();
        }

        /// <summary>
        /// Every non-null team gets this legion as its owner and has its attack and fight-state
        /// callbacks routed here. This happens even for a kind outside 1 to 3, which fills no slot.
        /// Kinds 2 and 3 both fill slot 0 and set roleSuit from the team, and kind 1 fills slot 1.
        /// A later team of the same kind replaces the earlier one in its slot.
        /// </summary>
        public void AddTeam(Team team, int kind)
        {
            if (null == team)
                return;

            team.OurLegion = this;

            if(kind == 3)
            {
                AddLegionTeam(team);
                roleSuit = team.GetTeamRoleColor();
                teams[0] = team;
            }
            else if (kind == 2)
            {
                AddLegionTeam(team);
                roleSuit = team.GetTeamRoleColor();
                teams[0] = team;
            }
            else if (kind == 1)
            {
                AddMemberTeam(team);
                teams[1] = team;
            }

            // These callbacks are how damage numbers (TeamOnAttack) and flag refreshes
            // (FreshFightState) reach the legion.
            team.onTeamOnAttackCb = TeamOnAttack;
            team.needFreshFighStateCb = FreshFightState;
        }
        /// <summary>
        /// The hero-slot team sits 2 units behind the legion center on z. It also sets the legion's
        /// teamType from its own kind, and slot 0 of TeamIds records its id.
        /// </summary>
        public void AddLegionTeam(Team team)
        {
            HeroTeam = team;
            HeroId = team.GetTeamId();
            team.RelaInLegion = new Vector3(0, 0, -2f);
            TeamIds[0] = team.GetTeamId();
            LegionInLegionPos = team.RelaInLegion;
            teamType = (ETeamType)team.GetKind();
        }

        /// <summary>
        /// The member team sits at the legion center. It overwrites teamType with its own kind only
        /// when teamType is already something other than eNone, so an eNone value is left
        /// unchanged.
        /// </summary>
        public void AddMemberTeam(Team team)
        {
            MemberTeam = team;
            MemberId = team.GetTeamId();
            team.RelaInLegion = new Vector3(0, 0, 0);
            TeamIds[1] = team.GetTeamId();
            if (teamType != ETeamType.eNone)
            {
                teamType = (ETeamType)team.GetKind();
            }
            MemberInLegionPos = team.RelaInLegion;
        }
     
        /// <summary>
        /// Every non-null team must be alive and at full HP, and a dead team counts as not full. A
        /// null Teams array, or one with only null slots, counts as full.
        /// </summary>
        public bool IsFullHp()
        {
            bool result = true;
            if (null == Teams)
            {
                return true;
            }
            else
            {
                foreach (Team team in Teams)
                {
                    if (null != team)   
                    {
                        if (!team.IsAlive() || !team.IsHPFull())
                        {
                            result = false;
                            break;
                        }
                    }
                }
            }
            return result;
        }



        /// <summary>
        /// True in two cases. The first is a hero team with showType 2, in a group without
        /// buildings, while the battle goal is eKillBoss. The second is a building legion whose
        /// group has buildings.
        /// </summary>
        public bool IsBigLegion()
        {
			if (null != HeroTeam && 
				HeroTeam.showType == 2 && 
                OurGroup != null &&
                !OurGroup.HasBuilding &&
				UData.BattleData.GetInstance().goalType == EGoal.eKillBoss)
			{
				return true;
			}
            else if (teamType == ETeamType.eBuilding && OurGroup != null && OurGroup.HasBuilding)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Damage from every team is gathered, but a floating number is shown only when a hero or
        /// building team is hit. That number carries the whole pending total, which then resets.
        /// For example, member hits of 30 and 20 followed by a hero hit of 50 show one "-100".
        /// Inside this method the teamType parameter hides the property of the same name.
        /// </summary>
        public void TeamOnAttack(int damage, ETeamType teamType, bool isRestrain, EAttackResult atkRst = EAttackResult.eNormal)
        {
            curDamage += damage;
            if (teamType == ETeamType.eHero || teamType == ETeamType.eBuilding)
            {
                LegionFlyNum(false, curDamage, isRestrain, atkRst);
                curDamage = 0;
            }
        }

        /// <summary>
        /// Sends a hit event anchored at the flag's fly-number location, green when playerSide is
        /// ePlayerA and red otherwise. With ignoreZero set, damage of 0 or less sends nothing;
        /// without it, 0 is shown as "-0". A missing anchor sends nothing.
        /// </summary>
        void LegionFlyNum(bool ignoreZero, int damage, bool isRestrain, EAttackResult atkRst = EAttackResult.eNormal)
        {
            if (ignoreZero && damage <= 0)
            {
                return;
            }
            Event_LegionBeHit sendEvent = new Event_LegionBeHit();
            sendEvent.flagGo = GetCenterFlag().GetFlyNumLoc();
            if (null == sendEvent.flagGo)
            {
                ClearFlyNum();
                return;
            }

            sendEvent.fly_num = true;
            bool targetIsOur = EPlayerSide.ePlayerA == playerSide;
            string numStr = "-" + damage.ToString();
            sendEvent.fly_num_text = numStr;
            sendEvent.isRestrain = isRestrain;
            sendEvent.bloodColor = targetIsOur ? EFlyType.eTypeGreen : EFlyType.eTypeRed;
            sendEvent.atkRst = atkRst;
            IEventFactory.GetInstance().SendEvent(sendEvent);
        }

        void ClearFlyNum()
        {
        }

        #region FightState Fun
        /// <summary>
        /// Unconditional setter, used after ChangeFightState approves a change and by
        /// InitFightState and GetMoveDesType. It keeps the previous state in lastLegionFightState
        /// and, while the flag is alive, writes the state name into the flag's debug field.
        /// </summary>
        public void SetFightState(EFightState state)
        {
            lastLegionFightState = LegionFightState;
            LegionFightState = state;
            if (null != centerFlag)
            {
                if (centerFlag.IsAlive())
                {
                    centerFlag.roleCommonObj.roleMonoHandler.debugFlagState = state.ToString();
                }
            }
		}
		/// <summary>
		/// Stores the starting state so StartBattle can reuse it, then applies it without the level
		/// check.
		/// </summary>
		public void InitFightState(EFightState state)
        {
            mLegionInitFightState = state;
			SetFightState( mLegionInitFightState);
		}


        /// <summary>
        /// Compares levels from BattleTeamUtil.fightStateLevel. The change is applied only when the
        /// new state's level is less than or equal to the current one, so an equal level always
        /// succeeds and a higher level is refused with false.
        /// </summary>
        public bool ChangeFightState(EFightState state)
		{
            int newFightLevel = BattleTeamUtil.fightStateLevel[state];
            int curFightLevel = BattleTeamUtil.fightStateLevel[LegionFightState];

            if(newFightLevel<=curFightLevel)
            {
                SetFightState(state);

                return true;

            }
            return false;
        }
        #endregion

        /// <summary>
        /// The stored initial state is used unless speState names another, and a requested
        /// eAutoOffense is mapped to eOffense. The hate list is cleared for every request except
        /// eAutoOffense, so automatic offense keeps the enemies the flag already holds. The chosen
        /// state then selects Defense, Fight, StandBy or Forward, and each of these still passes
        /// ChangeFightState.
        /// </summary>
        public void StartBattle(Welvavex.Logic.BattleTeam.Imple.Group aOurGroup, Welvavex.Logic.BattleTeam.Imple.Group targetGroup, EFightState speState = EFightState.eNone)
        {
            EFightState state = mLegionInitFightState;
            if (speState != EFightState.eNone)
            {
                if (speState == EFightState.eAutoOffense)
                {
                    state = EFightState.eOffense;
                }
                else
                {
                    state = speState;
                }
            }
            DestroyArrowEffect();
            if(null!=centerFlag && speState!= EFightState.eAutoOffense)
            {
                centerFlag.ClearHateList();
            }
            switch (state)
            {
                case EFightState.eNone:
                case EFightState.eDefense:
                    Defense(aOurGroup, targetGroup, state);
                    break;
                case EFightState.eOffense:
                case EFightState.eRaid:
                case EFightState.eAutoOffense:
                    Fight(aOurGroup, targetGroup, state);
                    break;
                case EFightState.eStandBy:
                    StandBy(aOurGroup, targetGroup, state);
                    break;
                case EFightState.eForward:
                    Forward(aOurGroup, targetGroup, state);
                    break;
                // An unlisted state first resets LegionFightState to eDefense, so ChangeFightState
                // then compares the requested state against eDefense's level.
                default:
                    LegionFightState = EFightState.eDefense;
                    Defense(aOurGroup, targetGroup, state);
                    break;
            }
        }

        /// <summary>
        /// Teams call this through needFreshFighStateCb. It reruns the flag's Update so the flag
        /// re-evaluates with the current state.
        /// </summary>
        public void FreshFightState()
        {
            if (!IsAlive() || null == centerFlag)
            {
                Logger.LogWarning(" FreshFightState Legion is Null or dead!! ");
                return;
            }
            centerFlag.Update();
        }

        /// <summary>
        /// If ChangeFightState refuses or the legion is dead, nothing reaches the teams. Otherwise
        /// the flag is marked offensive and the overload below does the work.
        /// </summary>
        public void Fight(Welvavex.Logic.BattleTeam.Imple.Group aOurGroup, Welvavex.Logic.BattleTeam.Imple.Group targetGroup, EFightState aFightState)
        {
            if (!ChangeFightState(aFightState))
                return;
            if (!IsAlive())
            {
                return;
            }
            GetCenterFlag().ActionState = EFlagActionState.eOffense;
            Fight(aOurGroup, targetGroup);
        }
        /// <summary>
        /// Assumes centerFlag exists. Orders each live team to fight and puts the flag in the
        /// running stage with both groups and this legion. The current position becomes the
        /// defensive anchor and FlagInitPos only the first time, while the anchor is still
        /// Vector3.zero. A target chosen during preparation through SetTargetLegionId is then
        /// locked on; with -1 the flag's own Update picks a target.
        /// </summary>
        public void Fight(Welvavex.Logic.BattleTeam.Imple.Group aOurGroup, Welvavex.Logic.BattleTeam.Imple.Group targetGroup, int extension_para = -1)
        {
            OurGroup = aOurGroup;
            TargetGroup = targetGroup;
            centerFlag.SetNavMeshRadius(0);
            foreach (Team iTeam in Teams)
            {
                if (null != iTeam && iTeam.IsAlive())
                {
                    iTeam.MemberListFight(aOurGroup, targetGroup, extension_para);
                }
            }

            centerFlag.SetCurStage(EFlagState.eRunning);
            centerFlag.SetFlagInfo(OurGroup, TargetGroup);
            centerFlag.SetOurLegion(this);

            if (Vector3.zero == centerFlag.roleCommonParam.absoluteDefensePos)
            {
                centerFlag.roleCommonParam.absoluteDefensePos = GetPosition();
                FlagInitPos = GetPosition();
            }
            centerFlag.ActionState = EFlagActionState.eOffense;
            if (targetIdOnPrepare == -1)
            {
                centerFlag.Update();
            }
            else
            {
                Legion target = targetGroup.GetLegionById(targetIdOnPrepare);
                centerFlag.ReSetTarget(target);
            }
        }

        /// <summary>
        /// -1 means no prepared target, as Fight checks.
        /// </summary>
        public void SetTargetLegionId(int targetId)
        {
            targetIdOnPrepare = targetId;
        }

        public void SetFlagInfo(Welvavex.Logic.BattleTeam.Imple.Group aOurGroup, Welvavex.Logic.BattleTeam.Imple.Group aTargetGroup)
        {
            if (null != centerFlag)
            {
                centerFlag.SetFlagInfo(aOurGroup, aTargetGroup);
            }
        }

        public void SetOurFlagInfo(List<Team> teamList, List<Team> buildingTeamList, List<Legion> legionList)
        {
            if (null != centerFlag)
            {
                centerFlag.SetOurFlagInfo(teamList, buildingTeamList, legionList);
            }
        }

        public void SetEnemyFlagInfo(List<Team> teamList, List<Team> buildingTeamList, List<Legion> legionList)
        {
            if (null != centerFlag)
            {
                centerFlag.SetEnemyFlagInfo(teamList, buildingTeamList, legionList);
            }
        }

        /// <summary>
        /// For side B, the anchor is the current position, set only once. For any other side, the
        /// position is moved to the z of RoleUtil.rightBottom and converted to a grid node. The
        /// node one index lower in y in the same column becomes the anchor, replacing any earlier
        /// one.
        /// </summary>
        public void Defense(Welvavex.Logic.BattleTeam.Imple.Group aOurGroup, Welvavex.Logic.BattleTeam.Imple.Group targetGroup, EFightState aFightState)
        {
            if (!ChangeFightState(aFightState))
                return;
            if (!IsAlive())
            {
                return;
            }
            GetCenterFlag().ActionState = EFlagActionState.eDefense;
            if (playerSide == EPlayerSide.ePlayerB)
            {
                if (Vector3.zero == centerFlag.roleCommonParam.absoluteDefensePos)
                {
                    centerFlag.roleCommonParam.absoluteDefensePos = GetPosition();
                    FlagInitPos = GetPosition();
                }
            }
            else
            {
                Vector3 pos = GetPosition();
                pos = new Vector3(pos.x, pos.y, RoleUtil.rightBottom.z);
                GridPathNode node = GridPathMapMono.GetInstance().GetGridNodeByVector3(pos);
                int twoUp_x = node.x;
                int twoUp_z = node.y - 1;

                node = GridPathMapMono.GetInstance().GetNodeByIndex( twoUp_x,twoUp_z);
                pos = GridPathMapMono.GetInstance().GetVector3ByNode(node, pos.y);
                centerFlag.roleCommonParam.absoluteDefensePos = pos;
            }
            Defense(aOurGroup, targetGroup);
        }
        // 攻击出发点向前 撤离备战阵时 进入攻击时调用
        public void Forward(Welvavex.Logic.BattleTeam.Imple.Group aOurGroup, Welvavex.Logic.BattleTeam.Imple.Group targetGroup, EFightState aFightState)
        {
            // After the state check, the target is the grid node at row index 1 in the column
            // under the legion's x, taken at the z of RoleUtil.rightBottom. Registering
            // OnActorCallBack lets the flag report when it arrives.
            if (!ChangeFightState(aFightState))
                return;
            if (!IsAlive())
            {
                return;
            }
            GetCenterFlag().ActionState = EFlagActionState.eForward;
            Vector3 pos = GetPosition();
            pos = new Vector3(pos.x, pos.y, RoleUtil.rightBottom.z);
            GridPathNode node = GridPathMapMono.GetInstance().GetGridNodeByVector3(pos);
            int twoUp_x = node.x;
            int twoUp_z = 1;

            node = GridPathMapMono.GetInstance().GetNodeByIndex(twoUp_x, twoUp_z);
            pos = GridPathMapMono.GetInstance().GetVector3ByNode(node, pos.y);
            if (null != centerFlag)
            {
                centerFlag.callBackToTeamCb = OnActorCallBack;
            }
            Move2Pos(ref pos);
        }
        /// <summary>
        /// Hands both groups to the legion and flag and puts the flag in stand-by. Unlike Fight and
        /// Defense, it sends no orders to the teams.
        /// </summary>
        public void StandBy(Welvavex.Logic.BattleTeam.Imple.Group aOurGroup, Welvavex.Logic.BattleTeam.Imple.Group targetGroup, EFightState aFightState)
        {
            if (!ChangeFightState(aFightState))
                return;
            if (!IsAlive())
            {
                return;
            }
            OurGroup = aOurGroup;
            TargetGroup = targetGroup;
            TargetGroup = targetGroup;
            centerFlag.SetFlagInfo(OurGroup, TargetGroup);
            centerFlag.SetOurLegion(this);
            centerFlag.ActionState = EFlagActionState.eStandBy;
            centerFlag.Update();
        }
        /// <summary>
        /// Assumes centerFlag exists. Orders each live team to defend and sets the first-time
        /// anchor as Fight does. Collision detection on the flag is switched off after the flag's
        /// Update.
        /// </summary>
        public void Defense(Welvavex.Logic.BattleTeam.Imple.Group aOurGroup, Welvavex.Logic.BattleTeam.Imple.Group targetGroup)
        {
            OurGroup = aOurGroup;
            TargetGroup = targetGroup;
            TargetGroup = targetGroup;
            foreach (Team iTeam in Teams)
            {
                if (null != iTeam && iTeam.IsAlive())
                {
                    iTeam.MemberDefense(aOurGroup, targetGroup);
                }
            }
            centerFlag.SetCurStage(EFlagState.eRunning);
            centerFlag.SetFlagInfo(OurGroup, TargetGroup);

            if (Vector3.zero == centerFlag.roleCommonParam.absoluteDefensePos)
            {
                centerFlag.roleCommonParam.absoluteDefensePos = GetPosition();
                FlagInitPos = GetPosition();
            }
            centerFlag.SetOurLegion(this);
            centerFlag.ActionState = EFlagActionState.eDefense;
            centerFlag.Update();
            centerFlag.EnableCollisionDetection(false);
        }

        /// <summary>
        /// Also copies the group's side into playerSide, which several methods read directly, so
        /// aOurGroup must not be null.
        /// </summary>
        public void SetGroupInfo(Welvavex.Logic.BattleTeam.Imple.Group aOurGroup)
        {
            OurGroup = aOurGroup;
            playerSide = aOurGroup.GetPlayerSide();
            foreach (Team iTeam in Teams)
            {
                if (null != iTeam && iTeam.IsAlive())
                {
                    iTeam.SetGroupInfo(aOurGroup);
                }
            }
        }
        // AI 调用-> B兵阵帮建筑打A的兵阵
        public void HelpBuilding(Legion _targetLegion)
        {
            // Only side-B legions with a flag respond, and only when eGoHome passes the level
            // check against the current state.
            if (playerSide == EPlayerSide.ePlayerB && null != centerFlag)
            {
                if (!ChangeFightState(EFightState.eGoHome))
                {
                    return;
                }
                centerFlag.ReSetTarget(_targetLegion);
            }
        }
        //当前英雄被ai 暗杀时调用
        public void Gank(Legion targetLe)
        {
            // Clears remembered enemies so the forced target takes over. It is passed with 999 as
            // the second ReSetTarget argument, the same value a player-picked enemy gets in
            // MoveToPos_OnBattle.
            if (null == targetLe)
                return;
            if (null == centerFlag || !IsAlive())
            {
                return;
            }
            centerFlag.ClearHateList();
            centerFlag.ReSetTarget(targetLe, 999);
        }

        /// <summary>
        /// Stops and hides the flag first, then stops the live teams and ends the battle-sound
        /// timer. The early return on a null Teams array also skips LegionBattleSEEnd.
        /// </summary>
        public void Stop()
        {
            if (null != centerFlag)
            {
                centerFlag.Stop();

                if (null != centerFlag.GetGameObject())
                    centerFlag.GetGameObject().SetActive(false);
            }
            if (null == Teams)
            {
                return;
            }

            foreach (Team team in Teams)
            {
                if (null != team && team.IsAlive())
                {
                    team.Stop();
                }
            }
            LegionBattleSEEnd();
        }

        /// <summary>
        /// If the building's flag has a target team, the legion enters eGoHome and chases that
        /// team's legion. Otherwise it returns to defense at FlagInitPos. LegionFightState is
        /// written directly here, bypassing ChangeFightState and lastLegionFightState.
        /// </summary>
        public void GoHome(Team buildingTeam)
        {
            Logger.LogMsg("------GOHome----");
            if (null == buildingTeam || null == centerFlag)
            {
                return;
            }
            centerFlag.ActionState = EFlagActionState.eDefense;
            Team targetTeam = buildingTeam.GetCenterFlag().GetTargetTeam();
            if (null != targetTeam)
            {
                LegionFightState = EFightState.eGoHome;

                centerFlag.NewTarget(buildingTeam.GetCenterFlag().GetTargetTeam().OurLegion, true);
                centerFlag.Update();
            }
            else
            {
                buildingTeam.GetHomePosition(GetPosition(), GetCenterFlag().GetRadius());
                LegionFightState = EFightState.eDefense;
                centerFlag.roleCommonParam.absoluteDefensePos = FlagInitPos;
                centerFlag.Update();
            }
        }

        //当centerFlag 到达其目标时回调（+flag首次到达目标位置时停止 计算 针对移动的flag 目前）
        public void OnActorCallBack(string cmd, Welvavex.Logic.Role.Imple.Actor actor,int id)
        {
            // A dead legion ignores callbacks. For a live one, every command first releases the
            // pending create-selection asset.
            if (IsAlive())
            {
                DestroyCreateSelectedEffect();
                switch (cmd)
                {
                    // For each non-null team, the first live member's move speed is raised by the
                    // difference between its default and current speed. ResetPosition then
                    // re-centers the teams and resizes the flag, and it runs once per team.
                    case "Ready":
                        foreach (Team team in Teams)
                        {
                            if (null == team)
                                continue;
                            foreach (TeamMember member in team.GetMemberList())
                            {
                                if (null != member && member.IsAlive())
                                {
                                    member.GetProperty().IncreaseMoveSpeed(member.GetProperty().defaultMoveSpeed - member.GetProperty().moveSpeed);
                                    break;
                                }
                            }
                            ResetPosition();
                        }
                        break;
                    // If the flag was not already running, it only becomes runnable and notifies
                    // the group. If it was running, arrival starts combat: Defense at the reached
                    // point for a free move, or Fight for a move aimed at an enemy legion, as set
                    // by MoveToPos_OnBattle.
                    case "FlagReached":
                        if (GetCenterFlag().GetLastStage() != EFlagState.eRunning)
                        {
                            EnableCollisionDetection(false);
                            GetCenterFlag().SetCurStage(EFlagState.eRunnable);
                            if (null != legionCallBack)
                            {
                                legionCallBack(cmd,this,id);
                            }
                        }
                        else
                        {
                            Event_HeroArrivedTarget newEvent = new Event_HeroArrivedTarget();
                            newEvent._suit = roleSuit;
                            IEventFactory.GetInstance().SendEvent(newEvent);

                            GetCenterFlag().SetCurStage(EFlagState.eRunning);
                            if (null != Teams && 0 > Teams.Length)
                            {
                                actor.callBackToTeamCb = null;
                            }
                            if (isFreeMove)
                            {
                                LegionFightState = EFightState.eDefense;
                            }
                            else
                            {
                                LegionFightState = EFightState.eOffense;
                            }
                            switch (LegionFightState)
                            {
                                case EFightState.eDefense:
                                    GetCenterFlag().roleCommonParam.absoluteDefensePos = GetPosition();
                                    Defense(OurGroup, TargetGroup);
                                    break;
                                case EFightState.eOffense:
                                    Fight(OurGroup, TargetGroup, -1);
                                    break;
                                default:
                                    GetCenterFlag().roleCommonParam.absoluteDefensePos = GetPosition();
                                    Defense(OurGroup, TargetGroup);
                                    break;
                            }
                        }
                        // Both branches end by removing the arrow and clearing legionCallBack, so
                        // the group hears of at most one arrival per order.
                        DestroyArrowEffect();
                        legionCallBack = null;
                        break;
                    // Each remaining command ends by unhooking the reporting actor's callback so
                    // that it sends no further commands.
                    case "FixedPos":
                        {
                            EnableCollisionDetection(false);
                            GetCenterFlag().ExeCmd("FixedPos",null,true);
                            actor.callBackToTeamCb = null;
                        }
                        break;
                    case "LegionFlagReached":
                        EnableCollisionDetection(false);
                        DestroyArrowEffect();
                        actor.callBackToTeamCb = null;
                        break;
                    case "StartAttack":
                        GetCenterFlag().SetCurStage(EFlagState.eRunning);
                        DestroyArrowEffect();
                        actor.callBackToTeamCb = null;
                        break;
                    default:
                        break;
                }
            }
        }

        public void Unite()
        {
            if (null != centerFlag)
            {
                centerFlag.Unite();
            }
        }

        /// <summary>
        /// Snaps each live team except kind 3 to its RelaInLegion offset from the legion position:
        /// the hero 2 units behind on z, the member at the center. The team then regroups at once.
        /// </summary>
        public void Unite_Imme()
        {
            if (null != teams)
            {
                foreach (Team team in teams)
                {
                    if (null != team)
                    {
                        if (team.IsAlive() && team.GetKind() != 3)
                        {
                            GameObject goFlag = team.GetCenterFlag().GetGameObject();
                            if (null != goFlag)
                            {
                                goFlag.transform.position = team.RelaInLegion + GetPosition();
                                team.Unite_Imme();
                            }
                        }
                    }
                }
            }
        }
        #region Arrow 光效
        /// <summary>
        /// Stops the effect but keeps the reference, so FreshMoveArrowEffect later refreshes the
        /// same object instead of creating a new one.
        /// </summary>
        public void DestroyArrowEffect()
        {
            if (null != moveArrowGo)
            {
                MoveArrowEffectMgr.GetInstance().StopArrowEffect(moveArrowGo);
            }
        }
        //移动轨迹释放 和更新
        public void FreshMoveArrowEffect(RoleMoveTarget moveTarget)
        {
            if (null == moveArrowGo && null != GetCenterFlag())
            {
                //新建
                MoveArrowEffectMgr.GetInstance().StartOneArrowEffect(centerFlag.GetGameObject(), moveTarget, out moveArrowGo);
            }
            else
            {
                //刷新数据
                MoveArrowEffectMgr.GetInstance().ReFreshArrowEffect(moveTarget, moveArrowGo);
            }
        }

        /// <summary>
        /// Classifies the drop point first; GetMoveDesType may also shift targetPos next to a
        /// building and change the fight state. Dropping on an enemy legion clears free movement
        /// and locks that legion as target with 999. It also places the fight marker on the enemy
        /// and turns the arrow into an aim arrow that follows the target's flag. Any other result,
        /// a friendly legion included, becomes a free move to the possibly adjusted point. The
        /// group callback is stored last, for the arrival callback to fire.
        /// </summary>
        public void MoveToPos_OnBattle(ref RoleMoveTarget moveTarget, CallBackToGroup _callBackToGroup)
        {
            Legion targetLe=null;
            Vector3 targetPos = moveTarget.GetTargetWorldPos();
            EFlagMoveDesType desType = GetMoveDesType(ref targetPos, out targetLe);

            if (null != centerFlag)
            {
                centerFlag.callBackToTeamCb = OnActorCallBack;
            }

            FreshMoveArrowEffect(moveTarget);

            if (EFlagMoveDesType.eTargetLegion == desType)
            {
                if (isFreeMove)
                {
                    isFreeMove = false;
                }

                centerFlag.ClearHateList();
                centerFlag.ReSetTarget(targetLe, 999);

                GameObject targetLeObj = targetLe.GetCenterFlag().GetGameObject();
                float radius = targetLe.GetCenterFlag().GetRadius();
                CreateSelectedEffect_OnEnemyLe(radius, targetLeObj.transform.position, targetLeObj);
                moveTarget.targetGo = targetLe.GetCenterFlag().GetGameObject();
                moveTarget.screenTargetPos = Vector3.up;

                MoveArrowEffectMgr.GetInstance().ReFreshArrowEffect(moveTarget, moveArrowGo);
                MoveArrowEffectMgr.GetInstance().ChangeArrowMoveType(MoveArrowColorType.eAim, moveArrowGo);
            }
            else
            {
                if (!isFreeMove)
                {
                    isFreeMove = true;
                }

                if (null != centerFlag)
                {
                    centerFlag.ClearHateList();
                }

                MoveArrowEffectMgr.GetInstance().ChangeArrowMoveType(MoveArrowColorType.eFree, moveArrowGo);
                DestroyCreateSelectedEffect();
                Move2Pos(ref targetPos);
            }

            legionCallBack = _callBackToGroup;
        }

        /// <summary>
        /// Moves without classifying the point or showing arrows. During the prepare stage Move2Pos
        /// clamps the point to the formation area.
        /// </summary>
        public void MoveToPos_OnPrepare(ref Vector3 moveTarget, CallBackToGroup _callBackToGroup)
        {
            if (null != centerFlag)
            {
                centerFlag.callBackToTeamCb = OnActorCallBack;
            }

            Move2Pos(ref moveTarget);

            legionCallBack = _callBackToGroup;
        }

        public void ReSetLegionTarget(Legion aTargetLegion)
        {
            if (null != centerFlag)
            {
                centerFlag.ReSetTarget(aTargetLegion);
            }
        }
        #endregion
        #region Pos Fun
        /// <summary>
        /// Last enemy target point for which the fight effect was played, so FreshMoveTarget plays
        /// it once per new point.
        /// </summary>
        Vector3 lastTargetLePos = Vector3.zero;
        /// <summary>
        /// Recolors the arrow by destination kind. Aiming at an enemy plays the fight effect only
        /// when the point has changed since it was last stored. Ground moves store the point too,
        /// so a ground move followed by an aim at that same point plays nothing. Friendly-legion
        /// moves leave the stored point alone.
        /// </summary>
        public void FreshMoveTarget(RoleMoveTarget moveTarget,EFlagMoveDesType desType,ESoldierCarceer carceer = 0)
        {
            FreshMoveArrowEffect(moveTarget);
            if (EFlagMoveDesType.eTargetLegion == desType)
            {
                MoveArrowEffectMgr.GetInstance().ChangeArrowMoveType(MoveArrowColorType.eAim, moveArrowGo);

                if(!moveTarget.worldTargetPos.Equals(lastTargetLePos))
                {
                    lastTargetLePos = moveTarget.worldTargetPos;
                    EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/fx_battle_fight_effect.prefab", moveTarget.worldTargetPos);
                }
            }
            else if(EFlagMoveDesType.eOurLegion == desType)
            {
                MoveArrowEffectMgr.GetInstance().ChangeArrowMoveType(MoveArrowColorType.eOutofRang, moveArrowGo);
            }
            else
            {
                lastTargetLePos = moveTarget.worldTargetPos;
                MoveArrowEffectMgr.GetInstance().ChangeArrowMoveType(MoveArrowColorType.eFree, moveArrowGo);
            }
        }

        /// <summary>
        /// Returns eNone when there is no flag. Otherwise an enemy legion within 2.5 times its flag
        /// radius of the point wins; it switches this legion to offense at once and hooks
        /// OnActorCallBack. Failing that, the state becomes eDefense, and a friendly legion within
        /// the sum of both flag radii yields eOurLegion; anything else is eGround. A dead legion
        /// still gets eGround, with _targetLegion possibly set and its state unchanged.
        /// </summary>
        public virtual EFlagMoveDesType GetMoveDesType(ref Vector3 targetPos, out Legion _targetLegion)
        {
            countID++;
            EFlagMoveDesType desType = EFlagMoveDesType.eNone;
            _targetLegion = null;
            if (null != centerFlag)
            {
                desType = EFlagMoveDesType.eGround;
                _targetLegion = MoveTargetIsOnTargetLegion(ref targetPos);
                if (IsAlive())
                {
                    if (null != _targetLegion)
                    {
                        LegionFightState = EFightState.eOffense;

                        ZensaRix.Util.Logger.Assert(null != centerFlag, "Team :Move2Pos :centerFlag is null!!!");
                        centerFlag.SetCurStage(EFlagState.eRunning);
                        centerFlag.ActionState = EFlagActionState.eOffense;
                        SetFightState(EFightState.eOffense);

                        centerFlag.callBackToTeamCb = OnActorCallBack;
                        desType = EFlagMoveDesType.eTargetLegion;
                    }
                    else
                    {
                        LegionFightState = EFightState.eDefense;
                        _targetLegion = MoveTargetOnOurGroup(ref targetPos);
                        if (null != _targetLegion)
                        {
                            desType = EFlagMoveDesType.eOurLegion;
                        }
                        EnableCollisionDetection(false);
                    }
                }
            }
            return desType;
        }

        /// <summary>
        /// The point is clamped to the formation area only during the prepare stage. imme teleports
        /// the flag. Otherwise collision detection is switched off and the flag walks to the point.
        /// </summary>
        public override void Move2Pos(ref Vector3 targetPos,bool imme = false)
        {
            if (null != centerFlag && centerFlag.IsAlive())
            {
				if (StageBattleFactory.GetCurStageBattle().GetCurState() == StageBattleState.eStatePrepare)
				{
					this.ClampMovePos(ref targetPos, imme);
				}
                if (imme)
                {
                    centerFlag.SetGameObjectPos(targetPos);
                }
                else
                {
                    EnableCollisionDetection(false);
                    centerFlag.Move2Pos(targetPos);
                }
            }
        }

        /// <summary>
        /// Passes targetDirection straight to the flag's Move2Pos, without the prepare-stage clamp.
        /// </summary>
        public override void Move2Direction(ref Vector3 targetDirection)
        {
            if (centerFlag != null && centerFlag.IsAlive())
            {
                centerFlag.Move2Pos(targetDirection);
            }
        }

        /// <summary>
        /// Works on the offset from formCenterPos. It flattens y to formCenterPos's height and
        /// limits z to -60..60 and x to -75..75. For example, an offset of (90, 3, 70) becomes (75,
        /// 0, 60) before formCenterPos is added back.
        /// </summary>
        void ClampMovePos(ref Vector3 targetPos,bool imme)
        {
            if (null == centerFlag || !IsAlive())
                return;

            Vector3 tempPos = targetPos - formCenterPos;
            tempPos.y = 0;
            if (tempPos.z > zRang_f)
            {
                tempPos.z = zRang_f;
            }
            if (tempPos.z < zRang_b)
            {
                tempPos.z = zRang_b;
            }
            if (Mathf.Abs(tempPos.x) > xRang)
            {
                tempPos.x = tempPos.x > 0 ? xRang : -xRang;
            }
            targetPos = tempPos + formCenterPos;
        }

		static GameObject[] moveRang = null;
        public void DestroyMoveRang()
        {
            if (null != moveRang)
            {
				for (int i = moveRang.Length, j = 0; j < i; i--, j++) 
				{
					GameObject destroyObj = moveRang [j];
					moveRang [j] = null;
					GameObject.DestroyImmediate (destroyObj);
				}
            }
        }

        /// <summary>
        /// Enemy hits use a magnet of 2.5, so a legion with flag radius 4 catches points within 10
        /// units.
        /// </summary>
        public Legion MoveTargetIsOnTargetLegion(ref Vector3 targetPos)
        {
            return MoveOnOtherGroupLegion(TargetGroup, ref targetPos, 2.5f);
        }

        public Legion MoveTargetOnOurGroup(ref Vector3 targetPos)
        {
            return MoveOnOtherGroupLegion(OurGroup, ref targetPos);
        }

        /// <summary>
        /// Checks every other live legion in aGroup. With the default magnet of -1 the catch radius
        /// is the sum of both flag radii; otherwise it is the other flag's radius times magnet. The
        /// closest legion within its radius is returned, and equal distances keep the first one
        /// found. A caught building also moves targetPos onto the line from the building toward
        /// this legion, at the same distance, and later legions are measured against that moved
        /// point.
        /// </summary>
        public Legion MoveOnOtherGroupLegion(Welvavex.Logic.BattleTeam.Imple.Group aGroup, ref Vector3 targetPos, float magnet = -1f)
        {
            if (null == aGroup || null == aGroup.LegionList || 0 >= aGroup.LegionList.Count)
            {
                return null;
            }
            Legion targetLegion = null;
            SortedList sortList = new SortedList();
            foreach (Legion le in aGroup.LegionList)
            {
                if (le == null || le == this || !le.IsAlive())
                {

                }
                else
                {
                    // magnet is compared with -1 by a tolerance rather than with ==, so only the
                    // default value selects the summed radius.
                    float radius = Mathf.Abs(-1 - magnet) <= float.Epsilon ? le.GetCenterFlag().GetRadius() + GetCenterFlag().GetRadius() : le.GetCenterFlag().GetRadius() * magnet;
                    Vector3 otherPos = le.GetPosition();
                    float dist = Vector3.Distance(otherPos, targetPos);
                    if (dist <= radius)
                    {
                        if (le.teamType == ETeamType.eBuilding)
                        {
                            targetPos = (GetPosition() - otherPos).normalized * dist + otherPos;
                        }

                        if (!sortList.ContainsKey(dist))
                            sortList.Add(dist, le);
                    }
                }
            }
            if (null != sortList && 0 < sortList.Count)
            {
                targetLegion = (Legion)sortList.GetByIndex(0);
            }
            return targetLegion;
        }
        #endregion

        #region BattleState ChangeSoldier State Fun

        /// <summary>
        /// Speeds up the flag and every non-null team, dead or alive. Without teams, only a message
        /// is logged after the flag is sped up.
        /// </summary>
        public void SetAllSoldiersSpeedUp(float mul)
        {
            if (null != centerFlag)
            {
                centerFlag.SpeedUp(mul, false);
            }
            if (null == Teams || 0 >= Teams.Length)
            {
                Logger.LogMsg(" SetAllSoldiersSpeedUp! ");
            }
            else
            {
                for (int i = 0, j = Teams.Length; i < j; i++)
                {
                    if (null != Teams[i])
                    {
                        Teams[i].SetAllSoldiersSpeedUp(mul);
                    }
                }
            }
        }

        /// <summary>
        /// Restores the flag with SpeedUp(1, true) and resets only the live teams. Unlike the
        /// speed-up method, this one expects Teams to be non-null.
        /// </summary>
        public void ReSetAllSoldiersSpeed()
        {
            if (null != centerFlag)
            {
                centerFlag.SpeedUp(1f, true);
            }

            foreach (Team team in Teams)
            {
                if (null != team && team.IsAlive())
                {
                    team.ReSetAllSoldiersSpeed();
                }
            }
        }
        #endregion

        /// <summary>
        /// Detaches the OnGUI hook along with the flag's win handling, and Lose mirrors this.
        /// </summary>
        public override void Win()
        {
            if (null != centerFlag && centerFlag.IsAlive())
            {
                centerFlag.Win();
                centerFlag.roleCommonObj.roleMonoHandler.DetachOnGUI(OnGUI);
            }
            foreach (Team team in teams)
            {
                if (null != team && team.IsAlive())
                {
                    team.Win();
                }
            }
        }

        public override void Lose()
        {
            if (null != centerFlag && centerFlag.IsAlive())
            {
                centerFlag.Lose();
                centerFlag.roleCommonObj.roleMonoHandler.DetachOnGUI(OnGUI);
            }
            foreach (Team team in teams)
            {
                if (null != team && team.IsAlive())
                {
                    team.Lose();
                }
            }
        }

        /// <summary>
        /// Destroys each team and clears its slot, so later loops over teams find only nulls, then
        /// destroys the flag and the range circle. isAlive is cleared, but IsAlive recomputes it
        /// from the teams on its next call.
        /// </summary>
        public override void Destroy()
        {
            for (int i = 0; i < teams.Length; i++)
            {
                if (teams[i] != null)
                {
                    teams[i].Destroy();
                    teams[i] = null;
                }
            }
            if (null != centerFlag)
            {
                centerFlag.Destroy();
            }
            DestroyRangCircle();
            isAlive = false;
        }

        public override void EnableCollisionDetection(bool flag)
        {
            if (null != centerFlag && centerFlag.IsAlive())
            {
                centerFlag.EnableCollisionDetection(flag);
            }
            foreach (Team team in teams)
            {
                if (null != team && team.IsAlive())
                {
                    team.EnableCollisionDetection(flag);
                }
            }
        }

        /// <summary>
        /// Places both team flags at the legion position with zero formation offset, then sizes the
        /// legion flag as the sum of their radii, at least 7, times radiusScale. Radii 3 and 2 give
        /// max(5, 7) * 1.3 = 9.1, and radii 6 and 4 give 13.
        /// </summary>
        public void ResetPosition()
        {
            float radius = 0f;
            if (null != HeroTeam && null != HeroTeam.GetCenterFlag())
            {
                HeroTeam.GetCenterFlag().roleCommonParam.relaPosInForm = Vector3.zero;
                HeroTeam.GetCenterFlag().GetGameObject().transform.position = GetPosition();
                radius += HeroTeam.GetCenterFlag().GetRadius();
            }

            if (null != MemberTeam && null != MemberTeam.GetCenterFlag())
            {
                MemberTeam.GetCenterFlag().roleCommonParam.relaPosInForm = Vector3.zero;
                MemberTeam.GetCenterFlag().GetGameObject().transform.position = GetPosition();
                radius += MemberTeam.GetCenterFlag().GetRadius();
            }
            if (null != centerFlag)
            {
                centerFlag.SetRadius(Mathf.Max(radius, 7f) * radiusScale);
            }
        }

        //check当前兵团是否超过边界
        public void ClampCenterPos()
        {
            // Assumes centerFlag exists. The legion center goes to NGUIMath.ConstrainRect as a
            // zero-size rectangle inside the area spanned by RoleUtil.leftTop and
            // RoleUtil.rightBottom, and the result is used as an offset. A zero offset leaves
            // everything in place; otherwise the flag is shifted and both teams are put back at
            // their RelaInLegion offsets.
            Vector2 pos = new Vector2(centerFlag.GetPosition().x, centerFlag.GetPosition().z);
            Vector2 lower = new Vector2(centerFlag.GetPosition().x, centerFlag.GetPosition().z);
            Vector2 upper = new Vector2(RoleUtil.leftTop.x, RoleUtil.rightBottom.z);
            Vector2 upper2 = new Vector2(RoleUtil.rightBottom.x, RoleUtil.leftTop.z);
            Vector2 newPos = NGUIMath.ConstrainRect(pos, lower, upper, upper2);

            if (MathUtil.FloatEqual(0, newPos.x) && MathUtil.FloatEqual(0, newPos.y))
            {
                return;
            }

            centerFlag.GetGameObject().transform.position = new Vector3(centerFlag.GetPosition().x + newPos.x, centerFlag.GetPosition().y, centerFlag.GetPosition().z + newPos.y);
            if (null != heroTeam && null != heroTeam.GetCenterFlag())
            {
                heroTeam.GetGameObject().transform.position = centerFlag.GetPosition() + heroTeam.RelaInLegion;
            }
            if (null != memberTeam && null != memberTeam.GetCenterFlag())
            {
                memberTeam.GetGameObject().transform.position = centerFlag.GetPosition() + memberTeam.RelaInLegion;
            }
        }

        #region    FightSET
        /// <summary>
        /// Requires the flag to have a target flag. Plays the attack sound at once and increments
        /// legionSERecord. Any running timer is replaced by a new repeating 2500 timer that replays
        /// the sound, so one legion never runs two sound timers.
        /// </summary>
        public void LegionBattleBegion()
        {
            if (null == centerFlag.GetTargetFlag())
            {
                Logger.LogWarning(" Not Found CenterFlag! ");
                return;
            }

            PlayLegionBattleSE();

            legionSERecord++;
            if (TimerFactory.GetInstance().IsRunning(AnimId))
            {
                TimerFactory.GetInstance().Stop(AnimId);
                TimerFactory.GetInstance().Remove(AnimId);
            }
            TimerFactory.GetInstance().Create(2500, PlayLegionBattleSE, out AnimId, true, false);
            TimerFactory.GetInstance().Start(AnimId);
        }

        /// <summary>
        /// Stops and removes the timer and decrements legionSERecord. It is reached from Stop,
        /// TeamAllDead, the flag's end callback and PlayLegionBattleSE.
        /// </summary>
        public void LegionBattleSEEnd()
        {
            TimerFactory.GetInstance().Stop(AnimId);
            TimerFactory.GetInstance().Remove(AnimId);
            legionSERecord--;
        }

        int AnimId;
        int legionSERecord = 0;
        /// <summary>
        /// Buildings play no sound. Once the member team is gone, the repeating timer is ended from
        /// inside its own callback. The clip depends on the member team's career, and a career not
        /// listed leaves the name empty.
        /// </summary>
        public void PlayLegionBattleSE()
        {
            if (teamType == ETeamType.eBuilding)
                return;

            if (null == memberTeam || !memberTeam.IsAlive())
            {
                if (TimerFactory.GetInstance().IsRunning(AnimId))
                {
                    LegionBattleSEEnd();
                }
                return;
            }
            string seName = string.Empty;
            if (memberTeam.soldierCarceer == ESoldierCarceer.eShiled)
            {
                seName = "SE_attack_arrow.ogg";
            }
            if (memberTeam.soldierCarceer == ESoldierCarceer.eArchor)
            {
                seName = "SE_attack_magic.ogg";
            }
            if (memberTeam.soldierCarceer == ESoldierCarceer.eMaster || memberTeam.soldierCarceer == ESoldierCarceer.eWarrior)
            {
                seName = "SE_attack_sword.ogg";
            }
            EffectPlayCenter.GetInstance().PlaySeSound(seName);
        }

        #endregion

        #region Group Flag Info
        /// <summary>
        /// Gathers the owning legions of live building teams and gives them to the flag as friendly
        /// legions. Nothing is sent when none are alive.
        /// </summary>
        public void SetBuildingLegion(List<Team> buildingList)
        {
            if (null == buildingList || 0 >= buildingList.Count)
            {
                return;
            }
            List<Legion> buildingLegionList = new List<Legion>();
            foreach (Team b_team in buildingList)
            {
                if (null == b_team || !b_team.IsAlive())
                {
                }
                else
                {
                    buildingLegionList.Add(b_team.OurLegion);
                }
            }
            if (0 >= buildingLegionList.Count)
            {
                return;
            }
            SetOurFlagInfo(null, null, buildingLegionList);
        }
        #endregion

        /// <summary>
        /// Creates the legion-type flag and wires the battle-sound callbacks to it. Birth and
        /// center heights are fixed at 10.73, and formCenterPos, the origin ClampMovePos measures
        /// from, is aCenterPos moved 20 units along z. The flag starts with collision off, takes
        /// its initial fight state from aOurTeam, and sets isAlive. IsAlive and the battle methods
        /// need the flag this creates.
        /// </summary>
        public override void SetCenterFlag(Team aOurTeam, int aRoleType, Vector3 posInForm, Vector3 aCenterPos,Vector3 birthPos, bool bNeedActivate)
        {
            centerFlag = Flag.CreateInstance(aOurTeam, aRoleType, EFlagType.eLegion);
            Logger.Assert(null != centerFlag, "Flag is Null!");
            centerFlag.onLegionBattleSEBeginCb = LegionBattleBegion;
            centerFlag.onLegionBattleSEEndCb = LegionBattleSEEnd;
            posInForm.y = 0;
            birthPos.y = 10.73f;
            Vector3 centerPos = posInForm + aCenterPos;
            centerPos.y = 10.73f;
            //至少保存该兵阵不会小于20
            formCenterPos = aCenterPos + new UnityEngine.Vector3(0, 0, 20f);
            centerFlag.SetInfo(aOurTeam, aRoleType, posInForm, birthPos, -1);
            centerFlag.SetInitPos(centerPos);
            centerFlag.SetPlayerSide(playerSide);
            centerFlag.SetOurLegion(this);
            centerFlag.EnableCollisionDetection(false);
            if (bNeedActivate)
            {
                centerFlag.Activate(true);
            }
            InitFightState(aOurTeam.TeamFightState);

            centerFlag.roleCommonObj.roleMonoHandler.AttachOnGUI(OnGUI);
            isAlive = true;

            RemoveSign();
            AddSign("LegionFlag");
        }

        #region 班师回朝
        //通过刷新内部信息显示头像(E 阵型战斗 或H班师回朝时显示 其他情况隐藏)
        public void ReSetLegionHeadIcon(bool needTeamAlive = false)
        {
            // Looks for the "Cube/hero" and "Cube/army" children and activates the flag object as
            // a side effect. The hero icon wins when a hero team exists (and is alive, if
            // needTeamAlive is set). Otherwise the army icon shows for the member team, and with
            // neither team both icons are hidden.
            if (null == centerFlag)
            {
                return;
            }
            GameObject goMe = centerFlag.GetGameObject();
            if (null == goMe)
            { 
                return; 
            }
            Transform single_hero = goMe.transform.FindChild("Cube/hero");
            Transform army_hero = goMe.transform.FindChild("Cube/army");

            if (!goMe.activeInHierarchy)
            {
                goMe.SetActive(true);
            }
            if (null != HeroTeam)
            {
                if (!needTeamAlive || HeroTeam.IsAlive())
                {
                    if (null != army_hero)
                    {
                        army_hero.gameObject.SetActive(false);
                    }
                    if (null == single_hero)
                    {
                        return;
                    }
                    FreshFlagInfo(single_hero, HeroTeam.GetTeamRoleType());
                    return;
                }
            }
            if (null != MemberTeam)
            {
                if (!needTeamAlive || MemberTeam.IsAlive())
                {
                    if (null != single_hero)
                    {
                        single_hero.gameObject.SetActive(false);
                    }
                    if (null == army_hero)
                    {
                        return;
                    }
                    FreshFlagInfo(army_hero, MemberTeam.GetTeamRoleType());
                    return;
                }
            }
            if (null != single_hero)
            {
                single_hero.gameObject.SetActive(false);
            }
            if (null != army_hero)
            {
                army_hero.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Activates the icon and, when it carries a LegionFlagInfoMono, fills it with the role
        /// info looked up by roleType.
        /// </summary>
        public void FreshFlagInfo(Transform aTran, int roleType)
        {
            if (!aTran.gameObject.activeInHierarchy)
            {
                aTran.gameObject.SetActive(true);
            }
            LegionFlagInfoMono flagInfo = aTran.GetComponent(typeof(LegionFlagInfoMono)) as LegionFlagInfoMono;
            if (null != flagInfo)
            {
                ZensaRix.Db.role_info.role_info_data data = UData.Formula_cs.GetRoleInfo(roleType);
                flagInfo.FreshFlagInfo(data);
            }
        }
        #endregion

        public void TeamScale()
        {
            foreach (Team team in teams)
            {
                if (null != team && team.IsAlive())
                {
                    team.TeamScale();
                }
            }
        }

        /// <summary>
        /// Scores a pick by returning the squared distance from hitPos to the flag, with height
        /// ignored, when that distance falls inside the flag radius times scopeVar. Otherwise it
        /// returns 9999 as a miss. Dead legions always miss, and so do legions whose hero team is
        /// kind 3 unless includeBuilding is set.
        /// </summary>
        public float SelectedTeam(Vector3 hitPos, bool includeBuilding = false,float hitDistance=0)
        {
            if (null == teams || false == IsAlive() || null == centerFlag)
            {
                return 9999;
            }
            //如果英雄是建筑且不需要条件下也不选择
            if (false == includeBuilding && null != HeroTeam && 3 == HeroTeam.GetKind())
            {
                return 9999;
            }
            //系数
            float scopeVar = 2;
            float farLimite = 400;
            float closeLimite = 200;
            float fullLimite = 70;
            // A hitDistance over 400 gives 3, exactly -1 gives 0.5, 70 or less gives 1, and values
            // between 70 and 200 scale linearly; 200 to 400 keep 2. For example, distance 100
            // gives 100 * 0.0038 + 0.74 = 1.12, so with flag radius 5 a squared distance up to
            // 5.6^2 = 31.36 is accepted.
            if (farLimite < hitDistance)
            {
                scopeVar = 3;
            }
            else if (Mathf.Approximately(-1, hitDistance))
            {
                scopeVar = 0.5f;
            }
            else if (fullLimite >= hitDistance)
            {
                scopeVar = 1;
            }
            else if (!Mathf.Approximately(0, hitDistance) && closeLimite > hitDistance)
            {
                scopeVar = hitDistance * 0.0038f + 0.74f;
            }

            Vector3 pos = centerFlag.GetPosition();
            float radius = GetCenterFlag().GetRadius() * scopeVar;
            radius *= radius;
            hitPos.y = pos.y;

            float hitDist = (hitPos - pos).sqrMagnitude;
            if (hitDist <= radius)
            {
                return hitDist;
            }
            return 9999f;
        }

        //兵团是否存活

        public bool TeamIsAlive(ETeamType eType)
        {
            // eBuilding checks the legion as a whole, while eHero and eSoldier check the matching
            // team. Any other type logs a warning and returns false.
            bool result = false;
            switch (eType)
            {
                case ETeamType.eBuilding:
                    if (teamType == ETeamType.eBuilding && IsAlive())
                    {
                        result = true;
                    }
                    break;
                case ETeamType.eHero:
                    if (null != heroTeam && heroTeam.IsAlive())
                        result = true;
                    break;
                case ETeamType.eSoldier:
                    if (null != memberTeam && memberTeam.IsAlive())
                        result = true;
                    break;
                default:
                    Logger.LogWarning(" Wrong ETeamType :" + eType);
                    break;
            }
            return result;
        }

        #region select effect

        public GameObject GetSelectedEffect()
        {
            return selectedEffect;
        }
        /// <summary>
        /// Destroys the ring effect and releases its asset. The arrow is stopped through a
        /// zero-delay timer rather than directly.
        /// </summary>
        public void DestroySelectedEffect()
        {
            if (null != selectedEffect)
            {
                GameObject.DestroyImmediate(selectedEffect);
            }
            if (null != selectedEffectAsset)
            {
                selectedEffectAsset.Release();
                selectedEffectAsset = null;
            }

            if (null != moveArrowGo)
            {
                int timerId = -1;
                TimerFactory.GetInstance().CreateAndStart(0, () =>
                {
                    DestroyArrowEffect();
                },out timerId, false, false);
                
            }
        }
        AssetRef selectedEffectAsset;
        GameObject selectedEffect;
        AssetRef createSelectedEffectAsset;
        /// <summary>
        /// Always sends an enemy-selection event. A side-B legion plays its hero's animation and
        /// shows the gank effect, while other sides show the ring under the flag when showEffect is
        /// set.
        /// </summary>
        public void Selected(bool showEffect = true)
        {
                IEventFactory.GetInstance().SendEvent(new Event_SelectEnemy());

                if (playerSide == EPlayerSide.ePlayerB)
                {
                    if (null != GetHeroActor() && null != GetHeroActor().GetGameObject())
                    {
                        Animation anim = GetHeroActor().GetGameObject().animation;
                        if (null != anim)
                        {
                            anim.Play();
                        }
                        BeGankEffect();
                    }
                }
                else
                {
                    if (showEffect)
                    {
                        SelectedEffect();
                    }
                }
        }

        /// <summary>
        /// Spawns the ring as a child of the flag at height 10.929999, scaled to half the flag
        /// radius on x and z. It is stored in the field that DestroySelectedEffect reads.
        /// </summary>
        void SelectedEffect()
        {
            if (null != GetCenterFlag() && IsAlive())
            {
                Vector3 centerPos = GetPosition();
                centerPos.y = 10.929999f;
                GameObject selectedEffect = Nest.GetInstance().SpawnImmediate("Effect/RingSelected.prefab", true, true, false, 3) as GameObject;
                if (null == selectedEffect)
                {
                    return;
                }
                selectedEffect.transform.parent = GetCenterFlag().GetGameObject().transform;
                float radius = GetCenterFlag().GetRadius();
                selectedEffect.transform.localPosition = Vector3.zero;
                selectedEffect.transform.position = centerPos;
                selectedEffect.transform.localScale = new Vector3(radius * 0.5f, 1.0f, radius * 0.5f);
                this.selectedEffect = selectedEffect;
            }
        }

        /// <summary>
        /// Static, so all legions share one gank effect. Spawning a new one despawns the previous
        /// one wherever it was.
        /// </summary>
        static GameObject gankEffect;

        void BeGankEffect()
        {
            if (null == GetCenterFlag() || !IsAlive() || null == GetHeroActor() || null == GetHeroActor().GetGameObject())
            {
                return;
            }
            if (null != gankEffect)
            {
                Nest.GetInstance().Despawn(gankEffect);
            }
            gankEffect = Nest.GetInstance().SpawnImmediate("Effect/FX_Attack_Effect.prefab", true, true, false, 1) as GameObject;
            if (null == gankEffect)
            {
                return;
            }
            gankEffect.AddComponent<AutoDespawnGankEffect>();
            // Attaches to the hero's "attack_point" child when present, and to the hero object
            // itself otherwise.
            Transform attackPoint = GetHeroActor().GetGameObject().transform.FindChild("attack_point");
            if (null == attackPoint)
            {
                attackPoint = GetHeroActor().GetGameObject().transform;
            }
            gankEffect.transform.parent = attackPoint;
            gankEffect.transform.localScale = Vector3.one;
            gankEffect.transform.localPosition = Vector3.zero;

        }

        /// <summary>
        /// Spawns the fight marker 0.2 units above the target position and parents it to the
        /// target, so it follows that legion. The radius argument is not used for sizing.
        /// </summary>
        void CreateSelectedEffect_OnEnemyLe(float radius, Vector3 effectPos, GameObject targetGo)
        {
            GameObject effect = null;
            if (null != GetCenterFlag() && IsAlive())
            {
                effectPos.y += 0.2f;
                effect = Nest.GetInstance().SpawnImmediate("Effect/fx_battle_fight_effect_02.prefab", true, true, true, 1) as GameObject;
                if (null == effect)
                {
                    Logger.LogWarning("Create Selected Effect is Null!");
                    return;
                }
                Transform effectTrans = effect.transform;
                effectTrans.position = effectPos;
                effectTrans.rotation = Quaternion.identity;
            }
            if (null != targetGo && null != effect)
            {
                effect.transform.parent = targetGo.transform;
            }
        }

        /// <summary>
        /// Releases the asset reference if there is one and clears it, so a second call does
        /// nothing.
        /// </summary>
        void DestroyCreateSelectedEffect()
        {
            if (null != createSelectedEffectAsset)
            {
                createSelectedEffectAsset.Release();
                createSelectedEffectAsset = null;
            }
        }
        #endregion

		AssetRef assetRef;

        #region 范围检测和拖拽显示
		private GameObject rangCircle;

        /// <summary>
        /// Rebuilds the range circle under the flag from the prefab for this side.
        /// DestroyRangCircle runs first and clears assetRef, so the prefab is loaded on every call.
        /// The scale is (flag radius * 0.5 + max_attack_scope) * 0.5, so radius 10 and scope 20
        /// give 12.5 on x and z.
        /// </summary>
        public void ShowRangCircle()
        {
            if (!IsAlive())
                return;

            DestroyRangCircle();
			if (null == assetRef)
			{
				if (playerSide == EPlayerSide.ePlayerA) 
				{
					assetRef = IResFact.Inst().LoadAssetImmediately ("Buildings/Prefab/TowerEffectRang.prefab", true);
				} 
				else 
				{
					assetRef = IResFact.Inst().LoadAssetImmediately ("Buildings/Prefab/TowerEffectRang_enemy.prefab", true);
				}
			}

            rangCircle = GameObject.Instantiate(assetRef.Asset) as GameObject;
            rangCircle.transform.parent = GetCenterFlag().GetGameObject().transform;
            rangCircle.transform.localPosition = Vector3.zero;
            float radiusScale = ((GetCenterFlag().GetRadius() * 0.5f + GetCenterFlag().GetProperty().max_attack_scope) * 0.5f);
            rangCircle.transform.localScale = new Vector3(radiusScale, 1, radiusScale);
        }

        /// <summary>
        /// Destroys the circle and releases the loaded prefab. Clearing assetRef makes the next
        /// ShowRangCircle load it again.
        /// </summary>
        public void DestroyRangCircle()
        {
            if (null != rangCircle)
            {
                GameObject.Destroy(rangCircle);
            }

			if(null != assetRef)
			{
				assetRef.Release();
			}

			assetRef = null;
        }
        #endregion

        GameObject cameraRoot = null;

        /// <summary>
        /// Only stores the camera root; the condition below has an empty body.
        /// </summary>
        public void OnMoveCamera(GameObject aCameraRoot)
        {
            this.cameraRoot = aCameraRoot;

            if (null != centerFlag && IsAlive() &&
                null != centerFlag.GetGameObject() && teamType != ETeamType.eBuilding && null != this.cameraRoot)
            {
            }
        }

        /// <summary>
        /// s is a screen-space point, counted as outside when x or y falls beyond the range 0 to
        /// the camera's pixel size.
        /// </summary>
        bool IsOutOfCamView(Camera cam,Vector3 s)
        {
            bool ret = false;
            if (s.x < 0 || s.x > cam.pixelWidth || s.y < 0 || s.y > cam.pixelHeight)
            {
                ret = true;
            }
            return ret;
        }

        public void OnGUI()
        {
        }

        //重写Alive检查 （也检测了兵阵的flagSta）
        public override bool IsAlive()
        {
            // Alive means that at least one of the hero or member teams is alive, and the flag
            // exists and reports UseEnable. Each call rewrites the isAlive field from the teams
            // alone, so earlier writes by Destroy or TeamAllDead do not last.
            isAlive = true;
            if (null == HeroTeam || !HeroTeam.IsAlive())
            {
                if (null == MemberTeam || !MemberTeam.IsAlive())
                {
                    isAlive = false;
                }
            }
            return isAlive && UseEnable();
        }

        public bool UseEnable()
        {
            return null != centerFlag && centerFlag.UseEnable();
        }

        public void OnTeamOnAttack(Legion newTargetLegion)
        {

        }

        /// <summary>
        /// Stops the arrow whenever any team dies. The legion counts as wholly dead once the hero
        /// team is missing or dead, even if the member team still lives.
        /// </summary>
        public void OnTeamDie(int roleType)
        {
            if (null != moveArrowGo)
            {
                MoveArrowEffectMgr.GetInstance().StopArrowEffect(moveArrowGo);
            }
            bool isDead = false;
            if (null == HeroTeam || !HeroTeam.IsAlive())
            {
                isDead = true;
            }
            if (isDead)
            {
                TeamAllDead();
            }
        }

        /// <summary>
        /// Kills the flag, detaches OnGUI and reports LegionId through the legion-dead callback.
        /// The sound timer is ended only when that callback is set.
        /// </summary>
        void TeamAllDead()
        {
            ClearFlyNum();
            DestroyCreateSelectedEffect();
            if (null != centerFlag)
            {
                centerFlag.roleCommonObj.roleMonoHandler.DetachOnGUI(OnGUI);
                centerFlag.Die();
            }
            isAlive = false;


            if (null != _onLegionDead)
            {
                _onLegionDead(LegionId);
                LegionBattleSEEnd();
            }
        }

        /// <summary>
        /// Refreshes the head icon to a surviving team. While the hero team's flag is still usable
        /// nothing more happens. Otherwise the flag starts dying, every remaining soldier is
        /// killed, and a death event for this legion is sent.
        /// </summary>
        public void OnTeamDieing()
        {
            //check heroTeam and memberTeam
            if(null==centerFlag)
            {
                return;
            }

            if(teamType == ETeamType.eBuilding)
            {
                DestroyRangCircle();
            }

            ReSetLegionHeadIcon(true);
            if (null != HeroTeam && null != HeroTeam.GetCenterFlag() && HeroTeam.GetCenterFlag().UseEnable())
            {
                // do nothing
            }
            else
            {
                centerFlag.Dieing();
                KillAll();
                IEventFactory.GetInstance().SendEvent(new Event_DeadOnBattle(GetPlayerSide(), LegionId, EFlagType.eLegion, -1));
            }
        }

        /// <summary>
        /// Passes imme to each live team's KillAll.
        /// </summary>
        public void KillAll(bool imme = false)
        {
            if (null != HeroTeam)
            {
                if (HeroTeam.IsAlive())
                {
                    HeroTeam.KillAll(imme);
                }
            }
            if (null != MemberTeam)
            {
                if (MemberTeam.IsAlive())
                {
                    MemberTeam.KillAll(imme);
                }
            }
        }

        #region WatchTower 隐藏和显示legion兵阵

        /// <summary>
        /// Hides or shows the flag (HiddenFlag skips dead legions) and both teams.
        /// </summary>
        public void Hide(bool hidden)
        {
            HiddenFlag(hidden);
            if (null != heroTeam)
            {
                heroTeam.Hide(hidden);
            }
            if (null != memberTeam)
            {
                memberTeam.Hide(hidden);
            }
        }
        #endregion
        #region Hide Member
        /// <summary>
        /// Moves the member team's flag to the legion position before hiding or showing it, so the
        /// soldiers reappear at the legion.
        /// </summary>
        public void HideMember(bool hide)
        {
            if (null == MemberTeam)
            {
                return;
            }
            if (null != MemberTeam.GetCenterFlag() && null != centerFlag)
            {
                MemberTeam.GetCenterFlag().SetActorPosition(GetPosition());
            }

            MemberTeam.Hide(hide);
        }

        /// <summary>
        /// Collects the soldiers that each team returns from HideBut with the same arguments, hero
        /// team first.
        /// </summary>
        public List<Soldier> HideBut(bool hide, ERoleFilter filter)
        {
            List<Soldier> hideButList = new List<Soldier>();
            if (null != heroTeam)
            {
                List<Soldier> result = heroTeam.HideBut(hide, filter);
                hideButList.AddRange(result);
            }
            if (null != memberTeam)
            {
                List<Soldier> result = memberTeam.HideBut(hide, filter);
                hideButList.AddRange(result);
            }
            return hideButList;
        }
        #endregion
        #region Nav

        /// <summary>
        /// Strips the nav mesh from each live soldier in each live team.
        /// </summary>
        public void RemoveMemberNavMesh()
        {
            if (null == Teams || 0 >= Teams.Length)
            {
                Logger.LogWarning("Not Found Teams for Legion ! leigonId:" + GetID());
                return;
            }
            List<Soldier> members = null;
            for (int i = 0, j = Teams.Length; i < j; i++)
            {
                if (null == Teams[i] || !Teams[i].IsAlive())
                {
                    continue;
                }
                members = Teams[i].GetMemberList();
                for (int k = 0, l = members.Count; k < l; k++)
                {
                    if (null == members[k] || !members[k].IsAlive())
                    {
                        continue;
                    }
                    members[k].RemoveNavMesh();
                }
            }
        }
        #endregion
        /// <summary>
        /// Effects go to the hero team's flag. A dead legion, or one without a flag or hero team,
        /// ignores them.
        /// </summary>
        public void AddAffect(AffectData data, SkillCommonData commonData)
        {
            if (null == centerFlag || !IsAlive() || null == data)
            {
                return;
            }
            if (null == heroTeam)
            {
                return;
            }
            heroTeam.GetCenterFlag().AddAffect(data, commonData);
        }

        /// <summary>
        /// Reads this legion's energy from the per-side dictionary in the battle data. Returns 0
        /// for a dead legion or one with no entry.
        /// </summary>
        public float GetRealEnergy()
        {
            if (null == centerFlag || !IsAlive())
            {
                return 0;
            }
            if (!UData.BattleData.GetInstance().EnergyDotDic[playerSide].ContainsKey(GetLegiondId()))
            {
                return 0;
            }
            return UData.BattleData.GetInstance().EnergyDotDic[playerSide][GetLegiondId()];
        }

        public bool IsStateMatch(SkillCommonData state)
        {
            // A dead or flagless legion matches no state.
            if (null == centerFlag || !IsAlive())
            {
                return false;
            }
            // A legion without a hero team matches no state.
            return null != heroTeam && heroTeam.GetCenterFlag().IsStateMatch(state);
        }


        /// <summary>
        /// Adds count to the running total for id, starting from 0, so recording 2 and then 3 for
        /// the same id leaves 5.
        /// </summary>
        public void RecordTriggerCount(int id, int count)
        {
            if (!triggerNumDic.ContainsKey(id))
                triggerNumDic.Add(id, 0);

            triggerNumDic[id] += count;
        }

        public int GetTriggerCount(int id)
        {
            if (!triggerNumDic.ContainsKey(id))
                return 0;

            return triggerNumDic[id];
        }

        ~Legion()
        {
        }
    }
}
