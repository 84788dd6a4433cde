/*
 * Runs one side of a battle as a set of legions built from formation table data; each legion
 * groups one or more teams, and each team holds soldiers. Loaders fetch a GroupData from the
 * formation factory, and LoadGroupFromGroupData_Imme turns each TeamData into a Team through
 * CreateTeam. CreateTeam also creates or joins a Legion and files it into LegionList, LegionDic,
 * TeamList and the role or building lists. Orders such as Fight, Offense, Defense and Stop are
 * passed to every live legion. Legions report their deaths to OnNotifyTeamDie, which asks
 * Judge_GroupAllDead whether to request the next wave or fire the all-dead callback. Selection
 * helpers let side A pick and swap legions while the battle is being prepared.
 */
using ZensaRix.Event;
using ZensaRix.Util;
using Welvavex.Logic.BattleTeam.Mgr;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.UData;
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Logic.Player;
using Welvavex.Logic.Role;
using Welvavex.Logic.Skill;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Util;
using Welvavex.Logic.Formation.Mgr;
using Welvavex.Logic.Formation;
using Welvavex.Logic.BattleTeam.BattleAssist;
using ZensaRix.Time;
using Welvavex.Logic.Role.CoDef;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.BattleTeam.Imple
{
    public class Group : TeamBase
    {
        /// <summary>
        /// Signature of the callback that receives this group's side when the side is judged out of
        /// the battle.
        /// </summary>
        public delegate void NotifyGroupAllDead(EPlayerSide side);
        /// <summary>
        /// Set by AttachOnGroupAllDie. OnNotifyTeamDie calls it at most once while isAlive is true,
        /// because it clears isAlive just before the call.
        /// </summary>
        public NotifyGroupAllDead NotifyGroupAllDeadCb;

        /// <summary>
        /// Changed only by OnBattleEnd and the public setter. Once it reads eEnd, OnNotifyTeamDie
        /// ignores every later legion death.
        /// </summary>
        private EBattleState battleState;
        public EBattleState mBattleState { get { return battleState; } set { battleState = value; } }

        /// <summary>
        /// Holds the latest stage state from the stage event. It starts at eNone, so a load that
        /// runs before any event takes the ReSetShadow branch rather than SetShadowToSolCareer.
        /// </summary>
        StageBattleState stageState = StageBattleState.eNone;
        public StageBattleState StageState
        {
            get { return stageState; }
        }


        public bool isLoadFromDB;
        /// <summary>
        /// Snapped to the path grid by SetBirthPos. Teams spawn relative to it, soldierPosInLegion
        /// and heroPosInLegion are derived from it, and Group2GroupData saves positions relative to
        /// it. It is the origin until SetBirthPos is called.
        /// </summary>
        Vector3 originalBirthPos = new Vector3();

        /// <summary>
        /// Holds every team this side has created, buildings and roles alike. It stays null until
        /// the first CreateTeam, and LoadPlayerInfo uses that null to tell whether it has already
        /// loaded.
        /// </summary>
        List<Team> teamList;
        public List<Team> TeamList
        {
            get { return teamList; }
            set { teamList = value; }
        }

        /// <summary>
        /// Holds kind 3 teams only. HasBuilding, HideBuilding, GoHome, KillAll and
        /// Judge_GroupAllDead read it.
        /// </summary>
        List<Team> buildingTeamList;
        public List<Team> BuildingTeamList
        {
            get { return buildingTeamList; }
            set { buildingTeamList = value; }
        }

        /// <summary>
        /// Holds every non-building team in creation order. IsReadyForFight on an attacking side
        /// checks that it is not empty.
        /// </summary>
        List<Team> roleTeamlist;
        public List<Team> RoleTeamList
        {
            get { return roleTeamlist; }
            set { roleTeamlist = value; }
        }

        /// <summary>
        /// Holds non-building teams keyed by team id. When two teams share an id, the first one
        /// added keeps the entry.
        /// </summary>
        Dictionary<int, Team> roleTeamDic;
        public Dictionary<int, Team> RoleTeamDic
        {
            get { return roleTeamDic; }
            set { roleTeamDic = value; }
        }

        /// <summary>
        /// Runs in step with autoTeamList and prepareSoliderCounters. AutoLoadAllTimerFunc uses one
        /// index into all three, so all three must be in the same order.
        /// </summary>
        List<Team> teamToGenerates = new List<Team>();
        Dictionary<int, Team> teamDic = new Dictionary<int, Team>();
        /// <summary>
        /// The last legion given to SetBossLegion with showType 2. IsBossLegionDead reads it, and
        /// Destroy clears it.
        /// </summary>
        Legion bossLegion;
        /// <summary>
        /// Index of the next member for the single-team timer AutoLoadTimerFunc.
        /// PrepareSoldierEnd() resets it to 0.
        /// </summary>
        int prepareSoliderCounter;
        /// <summary>
        /// One entry per team being built over time. Each entry holds the index of the next formPos
        /// member to place, or -1 once that team is complete.
        /// </summary>
        List<int> prepareSoliderCounters = new List<int>();
        List<MemberData> autoMemList;
        List<TeamData> autoTeamList;
        /// <summary>
        /// Stays -1 until LoadGroupFromGroupData_Run creates a timer. Destroy stops whatever id it
        /// holds.
        /// </summary>
        int autoLoadTimerId = -1;
        public bool isOneByOne;

        /// <summary>
        /// Records the last order given to the whole side. Fight, Offense, AutoOffense, Defense,
        /// GoHome, StandBy and Forward set it before they touch any legion.
        /// </summary>
        EFightState groupFightState;
        public EFightState GroupFightState { get { return groupFightState; } set { groupFightState = value; } }

        /// <summary>
        /// Legions in creation order. CreateTeam appends new legions, and GetCenterLegionGo and
        /// CalculateNewCenter use positions in this list as indices.
        /// </summary>
        List<Legion> legionList = new List<Legion>();
        public List<Legion> LegionList { get { return legionList; } set { legionList = value; } }

        /// <summary>
        /// Legions keyed by legion id. AddLegion and building creation overwrite an existing entry
        /// with the same id instead of adding a second one.
        /// </summary>
        Dictionary<int, Legion> legionDic = new Dictionary<int, Legion>();
        public Dictionary<int, Legion> LegionDic { get { return legionDic; } set { legionDic = value; } }

        /// <summary>
        /// Maps a wave number to that wave's teams. A loader copies the whole map from GroupData,
        /// and GetNextWave and HasNextWave walk it by curWave.
        /// </summary>
        Dictionary<int, List<TeamData>> teamData_Wave = new Dictionary<int, List<TeamData>>();
        public Dictionary<int, List<TeamData>> TeamData_Wave { get { return teamData_Wave; } set { teamData_Wave = value; } }

        /// <summary>
        /// The side's offence or defence stance. CreateTeam copies it onto every team and uses it
        /// to pick the fight state of side A teams. IsReadyForFight reads it too.
        /// </summary>
        EGroupState groupState;
        public EGroupState GroupState { get { return groupState; } set { groupState = value; } }

        /// <summary>
        /// Formation id from the last load. LoadNextWave, AddRoleTeams, LoadNeutralInfo and
        /// Group2GroupData reuse it.
        /// </summary>
        int curFormId = -1;

        List<Vector3> posTable = new List<Vector3>();

        Vector3 posPress;

        /// <summary>
        /// Filled by Legion.HoldActor through HoldActor. HidderHolder toggles these objects and
        /// empties the list when it shows them again.
        /// </summary>
        List<GameObject> holder = new List<GameObject>();

        /// <summary>
        /// The team AutoLoadTimerFunc is filling one member per tick. That method replaces it with
        /// the next team from autoTeamList once it is full.
        /// </summary>
        Team teamToGenerate;
        /// <summary>
        /// Holds each PrepareSoldier started by BeginPrepareSoldier. EndPrepareSoldier ends every
        /// entry and empties the list.
        /// </summary>
        List<PrepareSoldier> prepareSoldierList = new List<PrepareSoldier>();
        ERoleType aRoleTypeToGenerate;
        ESuit aRoleColorToGenerate;

        /// <summary>
        /// Receives teams loaded with is_foreignAid set, and teams passed to AddForeignAid.
        /// </summary>
        List<Team> foreignAid = new List<Team>();
        /// <summary>
        /// Extra distance of 3 units that ReSetNewPos adds to every sideways push.
        /// </summary>
        float bufferDis = 3f;
        public int CurWave { get { return curWave; } set { curWave = value; } }
        int curWave;
        /// <summary>
        /// The fixed z at which AutoLoadAllTimerFunc spawns new members before they walk to their
        /// slot. SetCurFormId switches it between -40 and 120.
        /// </summary>
        float curASideBirthPosZ = -40f;
        /// <summary>
        /// Unit vector from the birth position toward the battle centre; heroPosInLegion below is
        /// its exact opposite. If the birth position equals the centre, Unity's normalized returns
        /// the zero vector, so no bias applies.
        /// </summary>
        Vector3 soldierPosInLegion { get { return (BattleTeamUtil.BattleCenter - originalBirthPos).normalized; } }
        Vector3 heroPosInLegion { get { return (originalBirthPos - BattleTeamUtil.BattleCenter).normalized; } } //中间往外

        /// <summary>
        /// Cached result of GetCenterLegionGo. It is kept while that legion lives, and
        /// NeedToUpdateMainLegion reports when a new one has to be chosen.
        /// </summary>
        Legion curMainLegion;
        /// <summary>
        /// Set by Stop and by the all-dead path in OnNotifyTeamDie. Once it is set,
        /// AddReinforceTeams returns null and Judge_GroupAllDead stops asking for new waves.
        /// </summary>
        public bool battleEnd;
        /// <summary>
        /// Side A's current pick. SelectTeam sets it, DeleteSelectedEffect clears it, and
        /// ExchangeLegion, MoveToPos, LegionScale and SetPrepareTargetId act on it.
        /// </summary>
        Legion legionSelected;
        /// <summary>
        /// Records the legions MoveOutSide has already moved, so its recursion skips a legion it
        /// has already pushed.
        /// </summary>
        List<Legion> moveOutSideRec = new List<Legion>();

        /// <summary>
        /// playerSide is assigned here as well as passed to the base constructor. The stage-state
        /// subscription made here lasts until Destroy removes it.
        /// </summary>
        public Group(EPlayerSide side) : base(side)
        {
            playerSide = side;
            battleEnd = false;
            RegisterStageStateEvent();
        }

        /// <summary>
        /// The finalizer does nothing; event, timer and legion cleanup happen only in Destroy.
        /// </summary>
        ~Group()
        {
        }

        /// <summary>
        /// Timers, flag and prepared soldiers are stopped before the lists are cleared. The team
        /// lists are cleared only when LegionList exists.
        /// </summary>
        public override void Destroy()
        {

            UnregisterStageStateEvent();
            EndPrepareSoldier();
            if (centerFlag != null)
                centerFlag.Destroy();
            TimerFactory.GetInstance().Stop(autoLoadTimerId);

            // BattleResult is shared by both sides. Only this side's member total is zeroed, which
            // undoes the increments made while its members were created.
            if (playerSide == EPlayerSide.ePlayerA)
                BattleResult.totalA = 0;
            else
                BattleResult.totalB = 0;

            if (LegionList != null)
            {
                foreach (var item in LegionList)
                {
                    if (item != null)
                        item.Destroy();
                }
                if (TeamList != null)
                {
                    foreach (var item in TeamList)
                    {
                        if (item != null)
                            item.Destroy();
                    }
                    TeamList.Clear();
                }
                if (RoleTeamList != null)
                    RoleTeamList.Clear();
                if (RoleTeamDic != null)
                    RoleTeamDic.Clear();
                if (BuildingTeamList != null)
                    BuildingTeamList.Clear();
                if (LegionList != null)
                    LegionList.Clear();
                if (LegionDic != null)
                    LegionDic.Clear();
                // With isAlive false, OnNotifyTeamDie can no longer fire the defeat callback for
                // this group.
                isAlive = false;
                bossLegion = null;
            }
        }
       
        /// <summary>
        /// 注册战斗状态切换事件
        /// </summary>
        private void RegisterStageStateEvent()
        {
            // The handler is bound to this instance, so each Group holds its own subscription.
            // Destroy removes the same delegate through UnregisterStageStateEvent.
            IEventFactory.GetInstance().RegisterEvent((int)EEventTypeId.eStageBattleStateChange, OnStageStateChange);
        }

        private void UnregisterStageStateEvent()
        {
            IEventFactory.GetInstance().UnregisterEvent((int)EEventTypeId.eStageBattleStateChange, OnStageStateChange);
        }

        /// <summary>
        /// Only the latest stage state is stored. Loading reads it to decide whether shadows show.
        /// </summary>
        private void OnStageStateChange(EventDataBase data)
        {
            if (data == null)
            {
                Logger.LogWarning(" OnStageStateChange : data is Null!");
                return;
            }
			// The cast assumes only Event_StageBattleStateChange data is sent under this event id.
			// Any other type here throws InvalidCastException.
			Event_StageBattleStateChange eda = (Event_StageBattleStateChange)data;
            switch (eda.State)
            {
                case StageBattleState.eFirstStory:
                    break;
                case StageBattleState.ePreStory:
                    break;
                case StageBattleState.eStatePrepare:
                    break;
                case StageBattleState.eStateBattle:
                    break;
                case StageBattleState.eStateEnd:
                    break;
                case StageBattleState.eAftStory:
                    break;
                case StageBattleState.eNone:
                default:
                    break;
            }
            // Every value is stored, including eNone and values without a case above.
            // LoadGroupFromGroupData_Imme compares it with eStatePrepare.
            stageState = eda.State;
        }

        /// <summary>
        /// AttachUIBarrageEndCB assigns this event and replaces any handler already attached.
        /// </summary>
        public event NotifyUIBarrageEndCB NotifyUIBarrageEnd;

        /// <summary>
        /// id就是playerSide
        /// </summary>
        /// <returns></returns>
        public override int GetID()
        {
            return (int)playerSide;
        }

        /// <summary>
        /// Collects skill targets team by team. Each team that passes the skill's range test
        /// appends its own actors to the shared list, so the list grows across teams and is not
        /// cleared here.
        /// </summary>
        public void RequireSkillTarget(PlayerSkill skill, ref List<ITargetActor> targetActorList)
        {
            if (TeamList == null)
                return;

            foreach (Team team in TeamList)
            {
                if (!skill.IsInAffectRangeForSkillReceiver(team))
                    continue;

                team.RequireSkillTarget(skill, ref targetActorList);
            }
        }

        //投放技能目标选择
        public void RequireSkillTargetActor(SkillBase skill, ref List<ITargetActor> targetActorList, Vector3 pos)
        {
        }

        public void RequireSkillTargetTeam(SkillBase skill, ref List<TeamBase> targetTeamList, Vector3 pos)
        {
        }

        /// <summary>
        /// Sums each legion's total into a fresh Property and stores it in ToTalProperty.
        /// ToTalProperty is replaced with an empty Property even on the path where LegionDic is
        /// null and the method returns null.
        /// </summary>
        public override Property GetMyTotalPro()
        {
            ToTalProperty = new Property();
            if (LegionDic == null)
                return null;

            foreach (var leg in LegionDic.Values)
            {
                ToTalProperty.AddPro(leg.GetMyTotalPro());
            }
            return ToTalProperty;
        }

        //创建一个队伍
        Team CreateTeam(TeamData _td, Vector3 groupCenterPos, Vector3 birthPos, bool bNeedActivate)
        {
            // Builds a Team from table data and files it into a legion. A building always gets a
            // new legion, which overwrites any LegionDic entry with the same id. Role teams with a
            // positive LegionId share one legion per id. Role teams with LegionId 0 or less each
            // get a private legion that stays out of LegionDic. The team is then wired to its
            // legion's callbacks and appended to TeamList and to the role or building lists.
            Team team = Team.CreateInstance(playerSide);
            team.SetTeamId(_td.Team_id);
			team.SetTeamRoleType(_td.TeamRoleType);
			team.SetTeamRoleColor(_td.teamRoleColor);
            team.SetKind(_td.kind);
            team.SetTeamGrade(_td.grade);
            team.SetCardId(_td.card_id);
            team.SetCardLevel(_td.level);
            team.LegionId = _td.LegionId;
            team.Quality = _td.quality;
            team.Star = _td.Star;
            team.soldierCarceer = _td.soldierCarceer;
            
            team.TotalMemberCount = _td.member_num;
            team.Grade = _td.grade;
            team.GroupState = GroupState;
			team.TeamFightState = _td.mFightState;
            team.showType = _td.showType;
            // MemCount comes from the number of formation slots, while TotalMemberCount above
            // comes from member_num. The two are separate table fields.
            team.MemCount = _td.formPos.Count;
            // Side A teams take their fight state from the group's offence or defence stance,
            // overriding the table value.
            if (playerSide == EPlayerSide.ePlayerA)
            {
                team.TeamFightState = GroupState == EGroupState.eOffense ? EFightState.eOffense : EFightState.eDefense;
            }

            Vector3 centerRelaPos = _td.RelaInGroup;  //军团中心在组阵上的坐标，这里是B组阵的坐标相对于多个军团中心的坐标

            Legion legion = null;
            Vector3 relaInLegion = Vector3.zero;    //这个英雄在军团里相对军团中心的偏移，英雄探到军团前边，兵探到军团后面
            if (team.GetKind() == (int)ETeamType.eBuilding) //建筑团
            {
                // A building legion is registered with BattleData and gets its own centre flag
                // before it goes into LegionDic.
                legion = new Legion(team, team.GetKind());
                legion.AddTeam(team, team.GetKind());
                BattleData.GetInstance().OnCreateLegion(_td.LegionId);
                legion.onLegionDeadCb = OnNotifyTeamDie;
                legion.SetCenterFlag(team, _td.TeamRoleType, centerRelaPos, groupCenterPos, birthPos, bNeedActivate);
                if (LegionDic.ContainsKey(team.LegionId))
                    LegionDic[team.LegionId] = legion;
                else
                    LegionDic.Add(team.LegionId, legion);
            }
            else
            {
                if (team.LegionId > 0)
                {
                    // Kind 2 teams, the heroes, are biased outward from the battle centre and
                    // other members inward, so heroes stand in front of their soldiers. These are
                    // unit vectors: birth (0,0,-40) with centre at origin gives hero (0,0,-1).
                    relaInLegion = team.GetKind() == (int)ETeamType.eHero ? heroPosInLegion : soldierPosInLegion;
                    // Joining an existing legion skips SetCenterFlag and the member settings. So
                    // the first team created with a given id fixes that legion's flag and its
                    // MemberRoleId and MemberTeamMemberCount.
                    if (LegionDic.ContainsKey(team.LegionId))
                    {
                        LegionDic[team.LegionId].AddTeam(team, team.GetKind());
                        legion = LegionDic[team.LegionId];
                    }
                    else
                    {
                        legion = new Legion(team, team.GetKind());
                        legion.MemberRoleId = _td.MemberRoleId;
                        legion.MemberTeamMemberCount = _td.MemberTeamMemberCount;
                        legion.AddTeam(team, team.GetKind());
                        
                        legion.onLegionDeadCb = OnNotifyTeamDie;
                        legion.SetCenterFlag(team, _td.TeamRoleType, centerRelaPos, groupCenterPos, birthPos, bNeedActivate);
                        if (!LegionDic.ContainsKey(team.LegionId))
                        {
                            LegionDic.Add(team.LegionId, legion);
                        }
                        BattleData.GetInstance().OnCreateLegion(_td.LegionId);
                    }
                }
                else
                {
                    // A LegionId of 0 or less gives a private legion that never enters LegionDic
                    // or BattleData. GetLegionById, ClearLegionById and IsLegionAlive cannot find
                    // it, though LegionList still holds it.
                    legion = new Legion(team, team.GetKind());
                    legion.MemberRoleId = _td.MemberRoleId;
                    legion.MemberTeamMemberCount = _td.MemberTeamMemberCount;
                    legion.AddTeam(team, team.GetKind());
                    
                    legion.onLegionDeadCb = OnNotifyTeamDie;
                    legion.SetCenterFlag(team, _td.TeamRoleType, centerRelaPos, groupCenterPos, birthPos, bNeedActivate);
                }
                // Any non-building team makes the side count as having living roles again, so AI
                // checks see it before the first death check.
                isAllRoleDead = false;
            }

            // The Contains check keeps a joined legion from being listed twice; the field and the
            // LegionList property are the same list.
            if (!legionList.Contains(legion))
                LegionList.Add(legion);
            legion.OurGroup = this;
            legion.ReSetLegionHeadIcon(false);
            // SetBossLegion keeps the legion only when its showType is 2, so ordinary legions
            // leave bossLegion as it was.
            SetBossLegion(legion);
            // Team death, dying and attack notices go to the legion. The legion's own
            // onLegionDeadCb was set to OnNotifyTeamDie above, which closes the loop back to this
            // group.
            team.AttachNotifyTeamDieCb(legion.OnTeamDie);
            team.AttachNotifyDieing(legion.OnTeamDieing);

            team.AttachNotifyTeamOnAttack(legion.OnTeamOnAttack);
            // The team flag is placed using the previous RelaInLegion before the new offset is
            // stored on the next line. Swapping these two lines changes where the flag spawns.
            team.SetCenterFlag(team, _td.TeamRoleType, team.RelaInLegion, legion.GetPosition(), birthPos, bNeedActivate);
            team.RelaInLegion = relaInLegion;

            // A fight state saved per legion in BattleData overrides whatever was set above.
            Dictionary<int, EFightState> fsDic = playerSide == EPlayerSide.ePlayerA ? BattleData.GetInstance().LegionFightState_A : BattleData.GetInstance().LegionFightState_B;
            if (fsDic.ContainsKey(team.LegionId))
            {
                team.ChangeFightState(fsDic[team.LegionId]);
            }

            // TeamList is created on first use and stays null until a team exists. LoadPlayerInfo
            // relies on that null.
            if (TeamList == null)
                TeamList = new List<Team>();
            TeamList.Add(team);

            // Kind 3 teams go to BuildingTeamList. Every other kind counts as a role team and is
            // also indexed by team id in RoleTeamDic.
            if (_td.kind == 3)
            {
                if (BuildingTeamList == null)
                    BuildingTeamList = new List<Team>();
                BuildingTeamList.Add(team);
            }
            else
            {
                if (RoleTeamList == null)
                    RoleTeamList = new List<Team>();
                RoleTeamList.Add(team);
                if (RoleTeamDic == null)
                    RoleTeamDic = new Dictionary<int, Team>();
                if (!RoleTeamDic.ContainsKey(team.GetTeamId()))
                    RoleTeamDic.Add(team.GetTeamId(), team);
            }

            // Any creation sets isAlive true, so a side already judged dead becomes live again
            // once a new team is created.
            isAlive = true;
            return team;
        }

        /// <summary>
        /// Picks the legion that acts as this side's focus. The current one is kept while it lives
        /// unless getNext is set. Otherwise the pick is the non-building legion with the most other
        /// legions within 40 units. Ties go to the larger x.
        /// </summary>
        public GameObject GetCenterLegionGo(Group enemyGroup, int type, bool getNext, out float minDis)
        {
            minDis = 99999f;
            if (!getNext && curMainLegion != null && curMainLegion.IsAlive())
                return curMainLegion.GetGameObject();
            // Without legions or an enemy group there is nothing to choose from. minDis is then
            // left at 99999.
            if (LegionList == null || LegionList.Count <= 0 || enemyGroup == null)
                return null;
            GameObject retObject = null;
            Legion tarLegion = null;
            Legion eLegion = null;
            // The enemy's first building legion, when it has one, is the fallback anchor used
            // further down when no cluster is found.
            if (enemyGroup.BuildingTeamList != null && enemyGroup.BuildingTeamList.Count > 0)
                eLegion = enemyGroup.BuildingTeamList[0].OurLegion;

            List<Legion> lenions = new List<Legion>();
            // counts[i] holds how many neighbours within 40 units legion i has so far. maxIndex
            // and maxCount track the best legion seen.
            int[] counts = new int[LegionList.Count];
            int maxIndex = -1, maxCount = 0;
            float distance = 40f, newDis = 0f;
            // Each outer index adds its legion to lenions before the inner scan. So a pair i,n is
            // counted only when n comes after i, and both legions get +1 once per pair.
            for (int i = 0, count = LegionList.Count; i < count; i++)
            {
                lenions.Add(LegionList[i]);
                // A building legion is added to lenions before the continue, so it is never
                // counted as anyone's neighbour. It is kept aside as tarLegion.
                if (LegionList[i].teamType == ETeamType.eBuilding) //检测建筑的军团
                {
                    tarLegion = LegionList[i];
                    continue;
                }
                for (int n = 0; n < count; n++)
                {
                    if (lenions.Contains(LegionList[n]))
                        continue;
                    newDis = Vector3.Distance(LegionList[i].GetPosition(), LegionList[n].GetPosition());
                    //新加入了一个在距离阈值范围内的军团
                    if (newDis <= distance)
                    {
                        // Example with three role legions on a line at x 0, 30 and 100: only the
                        // pair at 0 and 30 is within 40. Both reach count 1, and the tie goes to x
                        // 30, so that legion becomes the main legion. The pair 30 and 100 is 70
                        // apart and adds nothing.
                        CalculateNewCenter(ref i, ref maxIndex, ref maxCount, ++counts[i]);
                        CalculateNewCenter(ref n, ref maxIndex, ref maxCount, ++counts[n]);
                    }
                }
            }
            // No legion had a neighbour within range. So the live legion nearest the enemy's first
            // building, or the enemy birth position, is taken by squared distance. minDis is
            // therefore returned squared and only on this path.
            if (maxIndex == -1) //如果没有获得一个中心点，则就在塔的附近找到一个最近的军团
            {
                Vector3 targetPos = eLegion == null ? enemyGroup.originalBirthPos : eLegion.GetPosition();
                foreach (var legion in LegionList)
                {
                    if (legion.teamType == ETeamType.eBuilding)
                        continue;
                    if (legion == null || !legion.IsAlive())
                        continue;

                    float disSqr = (legion.GetPosition() - targetPos).sqrMagnitude;
                    if (minDis > disSqr)
                    {
                        curMainLegion = legion;
                        minDis = disSqr;
                    }
                }
            }
            else
                curMainLegion = LegionList[maxIndex];

            // When no role legion qualifies, the side's own building legion stands in. If there is
            // none of either, curMainLegion stays null and the next line throws.
            if (curMainLegion == null) //没有找到符合条件的军团，则直接返回防守塔
            {
                if (tarLegion != null)
                    curMainLegion = tarLegion;
            }
            retObject = curMainLegion.GetCenterFlag().GetGameObject();
            return retObject;
        }

        /// <summary>
        /// Registers a legion built elsewhere. It replaces any LegionDic entry with the same id,
        /// adds the legion to LegionList once, and then tells the legion about this group. If
        /// either collection is missing, it only logs a warning.
        /// </summary>
        public void AddLegion(Legion le)
        {
            if (le == null)
            {
                Logger.LogWarning("AddLegion Legion is Null!");
                return;
            }
            if (LegionDic == null)
            {
                Logger.LogWarning(" AddLegion is Null! ");
                return;
            }
            if (LegionList == null)
            {
                Logger.LogWarning("AddLegion LegionList is Null!");
                return;
            }
            if (LegionDic.ContainsKey(le.GetLegiondId()))
            {
                LegionDic[le.GetLegiondId()] = le;
            }
            else
            {
                LegionDic.Add(le.GetLegiondId(), le);
            }
            if (!LegionList.Contains(le))
            {
                LegionList.Add(le);
            }
            le.SetGroupInfo(this);
        }

        /// <summary>
        /// For a live side, makes the hero team of each non-building legion switch to its
        /// soldier-career shadow. Loads call this during eStatePrepare.
        /// </summary>
        private void SetShadowToSolCareer()
        {
            if (LegionDic == null)
                return;
            if (!IsAlive())
                return;
            foreach (var item in LegionDic)
            {
                if (item.Value == null)
                    continue;
                if (item.Value.HeroTeam == null)
                    continue;
                if (item.Value.teamType == ETeamType.eBuilding)
                    continue;
                item.Value.HeroTeam.SetShadowToSolCareer();
            }
        }
        /// <summary>
        /// Counterpart of SetShadowToSolCareer with the same filters. Loads call it outside the
        /// prepare stage.
        /// </summary>
        private void ReSetShadow()
        {
            if (LegionDic == null)
                return;
            if (!IsAlive())
                return;
            foreach (var item in LegionDic)
            {
                if (item.Value == null)
                    continue;
                if (item.Value.HeroTeam == null)
                    continue;
                if (item.Value.teamType == ETeamType.eBuilding)
                    continue;
                item.Value.HeroTeam.ReSetShadow();
            }
        }
        /// <summary>
        /// Drops the legion from LegionDic and LegionList when it is there, then points its
        /// TargetGroup at this group and refreshes its fight state. A legion that is not listed
        /// still gets those last two calls.
        /// </summary>
        public void RemoveLegion(Legion le)
        {
            if (le == null)
            {
                Logger.LogWarning("AddLegion Legion is Null!");
                return;
            }
            if (LegionDic == null)
            {
                Logger.LogWarning(" AddLegion is Null! ");
                return;
            }
            if (LegionList == null)
            {
                Logger.LogWarning("AddLegion LegionList is Null!");
                return;
            }
            if (LegionDic.ContainsKey(le.GetLegiondId()))
            {
                LegionDic.Remove(le.GetLegiondId());
            }
            if (LegionList.Contains(le))
            {
                LegionList.Remove(le);
            }
            le.TargetGroup = this;
            le.FreshFightState();
        }

        /// <summary>
        /// Raises the best centre when curCount beats the current max. On a tie it moves to the
        /// legion further along +x, so the result does not depend on list order alone.
        /// </summary>
        void CalculateNewCenter(ref int index, ref int maxIndex, ref int maxCount, int curCount)
        {
            if (curCount > maxCount)
            {
                maxCount = curCount;
                maxIndex = index;

            }
            else if (curCount == maxCount)
            {
                //周围军团数量相同，达到左右平衡
                if (LegionList[index].GetPosition().x > LegionList[maxIndex].GetPosition().x)
                {
                    maxCount = curCount;
                    maxIndex = index;
                }
            }
        }

        /// <summary>
        /// True when no main legion is cached or the cached one has died. In that case
        /// GetCenterLegionGo chooses again even without getNext.
        /// </summary>
        public bool NeedToUpdateMainLegion()
        {
            if (curMainLegion != null && curMainLegion.IsAlive())
                return false;

            return true;
        }
        /// <summary>
        /// Returns null both when LegionDic is null and when the id is unknown.
        /// </summary>
        public Legion GetLegionById(int aLegionId)
        {
            return legionDic == null ? null : legionDic.ContainsKey(aLegionId) ? legionDic[aLegionId] : null;
        }

        public void ResetMainTeam()
        {
        }

        /// <summary>
        /// The position is snapped to the path grid before it is stored, so GetBirthPos can differ
        /// from the value passed in.
        /// </summary>
        public void SetBirthPos(Vector3 pos)
        {
            GridPathMapMono.GetInstance().PutOnGrid(ref pos);
            originalBirthPos = pos;
        }

        public Vector3 GetBirthPos()
        {
            return originalBirthPos;
        }

        /// <summary>
        /// The form that matches the local user's current formation spawns at z -40. Any other form
        /// spawns at z 120.
        /// </summary>
        public void SetCurFormId(int aFormId)
        {
            curFormId = aFormId;
            if (curFormId == (int)LocalUserData.GetInstance().curFormationtype)
                curASideBirthPosZ = -40;
            else
                curASideBirthPosZ = 120f;
        }

        //检查组是否上阵，即是否有角色
        public bool IsReadyForFight()
        {
            // A defending side checks TeamList, so buildings alone make it ready. An attacking
            // side needs at least one role team.
            if (GroupState == EGroupState.eDefense)
                return TeamList != null && TeamList.Count > 0;
            else
                return RoleTeamList != null && RoleTeamList.Count > 0;
        }


        public void ShowLegionRangById(int legionId)
        {
            // LegionDic is read only while the side is alive. An unknown id does nothing.
            if (IsAlive() && LegionDic.ContainsKey(legionId))
            {
                Legion leg = LegionDic[legionId];
                leg.ShowRangCircle();
            }
        }
        /// <summary>
        /// Shows range circles either on every building legion or on every other legion, whether
        /// alive or not. LegionList must not be null.
        /// </summary>
        public void ShowLegionRangByTeamType(ETeamType teamType)
        {
            if (teamType == ETeamType.eBuilding)
            {
                foreach (var item in LegionList)
                {
                    if (item.teamType == ETeamType.eBuilding)
                        item.ShowRangCircle();
                }
            }
            else
            {
                foreach (var item in LegionList)
                {
                    if (item.teamType != ETeamType.eBuilding)
                    {
                        item.ShowRangCircle();
                    }
                }
            }
        }
        
        public void OnMoveCameraCb(GameObject cameraRoot)
        {
        }

        /// <summary>
        /// Replaces this side's legions with the first wave of the given formation. Existing
        /// legions are destroyed first. TeamList is not cleared here.
        /// </summary>
        public void LoadFormInfo(EFormInfoType infoType, EPlayerSide side, int id, ELevelType stageType)
        {
            // When LegionList is null only the field is replaced. In the other branch LegionDic is
            // cleared too and must already exist.
            if (LegionList == null)
                legionList = new List<Legion>();
            else
            {
                foreach (var item in LegionList)
                    item.Destroy();
                LegionList.Clear();
                LegionDic.Clear();
            }

            // A null GroupData leaves this side with no legions after the clearing above.
            GroupData gd = IFormationFactory.GetFormationInstance().LoadFormInfo(infoType, side, id, stageType);
            if (gd != null)
            {
                List<TeamData> tdList = null;
                TeamData_Wave = gd.TeamData_Wave;
                curWave = 0;
                // Only the first wave spawns here. Later waves come from LoadNextWave, which
                // continues from the curWave left here.
                tdList = GetNextWave();
                if (tdList == null)
                    return;

                curFormId = gd.GFormId;
                List<Team> teams;
                LoadGroupFromGroupData_Imme(tdList, out teams, gd.GFormId, originalBirthPos);
            }
        }

        /// <summary>
        /// 加载敌方队伍信息，生成组阵数据
        /// </summary>
        public void LoadPlayerInfo(ELevelType stageType, int battleTeamId, bool is_foreignAid = false)
        {
            // A non-null TeamList means some team was already created, so a second call only logs
            // and returns.
            if (TeamList != null)
            {
                Logger.LogMsg(" Team is Load Already !! !!");
                return;
            }

            GroupData gd = IFormationFactory.GetFormationInstance().LoadEnemyBattleTeamData(stageType, playerSide, battleTeamId);
            if (gd != null)
            {
                List<TeamData> tdList = null;
                TeamData_Wave = gd.TeamData_Wave;
                curWave = 0;
                tdList = GetNextWave();
                if (tdList == null)
                    return;
                curFormId = gd.GFormId;
                List<Team> teams;
                LoadGroupFromGroupData_Imme(tdList, out teams, gd.GFormId, originalBirthPos);
            }
        }

        /// <summary>
        /// Waves are keyed from 1. curWave is advanced before the lookup, so loaders reset it to 0
        /// first. A missing key still uses up the number.
        /// </summary>
        public List<TeamData> GetNextWave()
        {
            // Example: right after a load has taken wave 1, curWave is 1, so the next call asks
            // for key 2.
            curWave++;
            if (TeamData_Wave != null && TeamData_Wave.ContainsKey(curWave))
                return TeamData_Wave[curWave];
            else
                return null;
        }
        /// <summary>
        /// Looks one ahead without advancing curWave. A key present with a null list counts as no
        /// wave.
        /// </summary>
        public bool HasNextWave()
        {
            int nextWave = curWave + 1;
            if (TeamData_Wave == null || !TeamData_Wave.ContainsKey(nextWave) || TeamData_Wave[nextWave] == null)
                return false;
            return true;
        }
        /// <summary>
        /// Spawns the next wave relative to the original birth position. It raises one appear event
        /// per distinct new legion. When the effect ends, OnLoadEffectCb sends the whole side to
        /// fight targetGroup. It returns false when no wave remains and also locks skills for the
        /// cool-down.
        /// </summary>
        public bool LoadNextWave(Group targetGroup)
        {
            List<TeamData> tds = GetNextWave();
            if (tds == null || tds.Count <= 0)
                return false;
            // tempList holds the legions already announced. A legion shared by several teams in
            // the wave therefore adds one EnemyAppearParam, all carried by a single
            // Event_NewEnemyAppear.
            List<Team> ou_Teams = new List<Team>();
            LoadGroupFromGroupData_Imme(tds, out ou_Teams, curFormId, originalBirthPos);
            if (ou_Teams == null || ou_Teams.Count <= 0)
            {
                Logger.Assert(false, "LoadNextWave Failed!");
                return false;
            }
            Event_NewEnemyAppear eNE = new Event_NewEnemyAppear();
            Legion legion = null;
            List<Legion> tempList = new List<Legion>();
            List<EnemyAppearParam> eaps = new List<EnemyAppearParam>();
            for (int i = 0, count = ou_Teams.Count; i < count; i++)
            {
                if (ou_Teams[i] == null || ou_Teams[i].OurLegion == null || tempList.Contains(ou_Teams[i].OurLegion))
                    continue;

                tempList.Add(ou_Teams[i].OurLegion);
                legion = ou_Teams[i].OurLegion;
                eaps.Add(new EnemyAppearParam(playerSide, ou_Teams[i].OurLegion.GetCenterFlag(), ou_Teams[i].showType, ou_Teams[i].GetTeamRoleType()));
                SetBossLegion(legion);
            }
            eNE.showTypeList = eaps;
            // targetGroup travels in dataHolder so that OnLoadEffectCb gets it back when the
            // appear effect ends.
            eNE.dataHolder = targetGroup;
            eNE.EndCb = OnLoadEffectCb;
            IEventFactory.GetInstance().SendEvent(eNE);
            // Skills stay disabled until the cool-down timer fires OnCoolDownCb.
            SkillOverHeat();
            return true;
        }
        //技能过热处理
        public void SkillOverHeat()
        {
            // enableUseSkill is cleared before the timer starts. If the group is already dead,
            // CoolDownTimerStart creates no timer and skills stay disabled.
            enableUseSkill = false;
            CoolDownTimerStart();
        }
        public void CoolDownTimerStart()
        {
            if (!this.IsAlive())
                return;
            int timerId = -1;
            // coolDownTime and enableUseSkill come from the base type. The id returned by
            // CreateAndStart is kept only in a local.
            TimerFactory.GetInstance().CreateAndStart(coolDownTime, OnCoolDownCb, out timerId, false, false, true);
        }
        public void OnCoolDownCb()
        {
            // A group that died during the cool-down leaves skills disabled.
            if (!this.IsAlive())
                return;
            enableUseSkill = true;
        }

        public void SetBossLegion(Legion aBossLegion)
        {
            if (aBossLegion == null)
                return;
            // showType 2 marks the boss. The same value makes AddForcDic2BattleData record a boss
            // legion id in BattleData.
            if (aBossLegion.showType == 2)
            {
                bossLegion = aBossLegion;
            }
        }

        /// <summary>
        /// obj is the dataHolder set in LoadNextWave and must be a Group.
        /// </summary>
        void OnLoadEffectCb(object obj)
        {
            Group g = (Group)obj;
            Legion leg;
            // Head icons are reset on every live legion, earlier waves included. Then the
            // show-head event goes out and the whole side is sent to fight g.
            for (int i = 0, count = LegionList.Count; i < count; i++)
            {
                leg = LegionList[i];
                if (leg != null && leg.IsAlive())
                    leg.ReSetLegionHeadIcon(false);
            }
			IEventFactory.GetInstance().SendEvent(new EventDataBase((int)EEventTypeId.eEventShowLegionHead));
            Fight(g);
        }

        [System.Obsolete]
        public void LoadBuilding(int formId, bool is_foreignAid = false)
        {
            // Runs only once, because a non-null BuildingTeamList means buildings are already
            // loaded.
            if (BuildingTeamList != null)
            {
                Logger.LogMsg(" building is Load Already !! !!");
                return;
            }

            GroupData gd = IFormationFactory.GetFormationInstance().LoadBattleBuildingTeamData(playerSide, formId);

            if (gd != null)
            {
                List<Team> battleTeams;
                LoadGroupFromGroupData_Imme(gd.BuildingTeamList, out battleTeams, gd.GFormId, originalBirthPos, is_foreignAid);
            }

            ReFreshTeamList();
        }

        public void LoadRoles(int formId, bool is_foreignAid = false)
        {
            // Unlike LoadBuilding, an existing but empty RoleTeamList lets the load run again.
            if (RoleTeamList != null && RoleTeamList.Count > 0)
            {
                Logger.LogMsg(" role is Load Already !! !!");
                return;
            }

            GroupData gd = IFormationFactory.GetFormationInstance().LoadBattleRoleTeamData(playerSide, formId);

            if (gd != null)
            {
                curFormId = formId;
                // The two DumpLastTimeInterval calls bracket the build so the timing log shows how
                // long it took.
                SysUtil.DumpLastTimeInterval("----------Formation 3-----------");
                List<Team> battleTeams;
                LoadGroupFromGroupData_Imme(gd.RoleTeamList, out battleTeams, gd.GFormId, originalBirthPos, is_foreignAid);
                SysUtil.DumpLastTimeInterval("----------Formation 4-----------");
            }

            ReFreshTeamList();
        }
        public void LoadNeutralInfo(ELevelType stageType, Vector3 aBirthPos)
        {
            // Neutral teams are built at the given birth position rather than originalBirthPos,
            // and use the current form id.
            List<TeamData> neutralTds = IFormationFactory.GetFormationInstance().LoadNeutralInfo(stageType);
            if (neutralTds == null || neutralTds.Count <= 0)
            {
                Logger.LogMsg(" NeutralInfo TeamData is Null! ");
                return;
            }
            List<Team> battleTeams;
            LoadGroupFromGroupData_Imme(neutralTds, out battleTeams, curFormId, aBirthPos);
            ReFreshTeamList();
        }

        public Legion AddReinforceTeams(TeamData[] td, Group targetGroup, Vector3 posInForm, Vector3 birthPos)
        {
            // After Stop or defeat, battleEnd blocks reinforcements and the caller gets null.
            if (battleEnd)
            {
                return null;
            }
            Legion le = AddRoleTeams(td, targetGroup, posInForm, birthPos);
            if (le != null)
            {
                // Reinforcements start with collision off and offence as their initial fight
                // state.
                le.EnableCollisionDetection(false);
                le.mLegionInitFightState = EFightState.eOffense;
            }
            return le;
        }
        /// <summary>
        /// The returned legion is the last one in LegionList. That holds only if the final team
        /// data creates a new legion and does not join an existing one. Both position arguments go
        /// unused; teams are placed from originalBirthPos.
        /// </summary>
        public Legion AddRoleTeams(TeamData[] td, Group targetGroup, Vector3 posInForm, Vector3 birthPos)
        {
            if (td != null)
            {
                List<Team> battleTeams = null;
                // The array is copied into a list because the build method takes a List of
                // TeamData.
                List<TeamData> tss = new List<TeamData>();
                for (int i = 0; i < td.Length; i++)
                {
                    tss.Add(td[i]);
                }

                LoadGroupFromGroupData_Imme(tss, out battleTeams, curFormId, originalBirthPos);

                return LegionList[LegionList.Count - 1];
            }
            return null;
        }
        /// <summary>
        /// Holds back own legions that lie within the reach of centerGo and in front of a point
        /// pushed 10 units along forward. Held objects go into holder, and HidderHolder later hides
        /// or shows them.
        /// </summary>
        public void HoldActor(GameObject centerGo, Vector3 forward, Vector3 anotherPos)
        {
            if (!this.IsAlive())
                return;
            Vector3 commonGoPos = centerGo.transform.position;
            anotherPos += forward * 10f;
            // The reach is the squared gap to the shifted point plus 15. Example: a gap of 10
            // gives 115, about 10.7 units.
            float maxDisSqr = (commonGoPos - anotherPos).sqrMagnitude + 15f;
            foreach (var leg in LegionDic.Values)
            {
                Vector3 temp = leg.GetPosition();
                //角色作已经过了另一个组指定目标
                if ((leg.GetPosition() - commonGoPos).sqrMagnitude > maxDisSqr)
                    continue;

                //等效为二维平面
                temp.y = anotherPos.y;
                Vector3 dir = (anotherPos - temp).normalized; //目标点到角色

                //拦截目标点前方的军团
                float dot = Vector3.Dot(dir, forward);

                if (dot > 0)
                {
                    leg.HoldActor(centerGo, forward, maxDisSqr, holder, false);
                }
            }
        }
        public void HideBuilding(bool hide)
        {
            if (!HasBuilding)
            {
                Logger.LogWarning(" HideBuilding! ");
                return;
            }
            for (int i = 0, count = BuildingTeamList.Count; i < count; i++)
            {
                if (BuildingTeamList[i] == null)
                    continue;
                BuildingTeamList[i].Hide(hide);
            }
        }
        public void HidderHolder(bool hidden)
        {
            if (!this.IsAlive())
                return;
            foreach (var holedObj in holder)
            {
                if (holedObj == null)
                    continue;
                holedObj.SetActive(!hidden);
            }
            if (!hidden)
                holder.Clear();
        }
        public void HidderAllFlag(bool hidden)
        {
            if (!this.IsAlive())
                return;
            foreach (var leg in LegionList)
            {
                if (leg == null || !leg.IsAlive())
                    continue;
                leg.HiddenFlag(hidden);
            }
        }
        /// <summary>
        /// Destroys every non-building legion and drops null entries, keeping building legions in
        /// place. The index advances only past buildings, because RemoveAt shifts the next item in.
        /// </summary>
        public void ClearAllRoleTeam()
        {
            if (LegionList == null || LegionList.Count <= 0)
                return;
            //清空角色团
            int index = 0;
            // Example: [building, role, null, role] ends as [building]. Index 0 is a building, so
            // the index moves to 1. The role there is removed, then the null that slid into slot
            // 1, then the last role.
            while (LegionList != null && index < LegionList.Count)
            {
                if (LegionList[index] != null && LegionList[index].teamType == ETeamType.eBuilding)
                    index++;
                else if (LegionList[index] == null)
                {
                    LegionList.RemoveAt(index);
                }
                else
                {
                    if (LegionDic != null && LegionDic.ContainsKey(LegionList[index].LegionId))
                        LegionDic.Remove(LegionList[index].LegionId);
                    LegionList[index].Destroy();
                    LegionList.RemoveAt(index);
                }
            }

            if (RoleTeamList != null)
                RoleTeamList.Clear();
            if (RoleTeamDic != null)
                RoleTeamDic.Clear();
            if (TeamList != null)
            {
                if (!HasBuilding)
                    TeamList.Clear();
                else
                {
                    // Only the last kind 3 team is kept in TeamList. HasBuilding comes from
                    // BuildingTeamList, so it must agree with TeamList here or tarIndex stays -1.
                    int tarIndex = -1;
                    for (int i = 0, count = TeamList.Count; i < count; i++)
                    {
                        if (TeamList[i] != null && TeamList[i].GetKind() == 3)
                            tarIndex = i;
                    }
                    Team buildingTeam = TeamList[tarIndex];
                    TeamList.Clear();
                    TeamList.Add(buildingTeam);
                }
            }
        }
        /// <summary>
        /// Removes a legion and its teams from every list and dictionary. It returns false if the
        /// id is unknown. RoleTeamList and RoleTeamDic must exist before this is called.
        /// </summary>
        public bool ClearLegionById(int legionId)
        {
            if (!LegionDic.ContainsKey(legionId))
                return false;
            Legion le = LegionDic[legionId];
            if (le != null)
            {
                // Every team of the legion is taken out of TeamList and RoleTeamList by reference
                // and out of RoleTeamDic by team id, all before the legion is destroyed.
                Team[] ts = le.Teams;
                if (ts != null)
                {
                    for (int i = 0, count = ts.Length; i < count; i++)
                    {
                        TeamList.Remove(ts[i]);
                        RoleTeamList.Remove(ts[i]);
                        RoleTeamDic.Remove(ts[i].GetTeamId());
                    }
                }
                le.Destroy();
            }
            // This runs even when the entry was null; List.Remove(null) then drops the first null
            // in LegionList.
            LegionList.Remove(le);
            LegionDic.Remove(legionId);
            return true;
        }

        void ReFreshTeamList()
        {
        }
        
        /// <summary>
        /// 从配置表读出的数据生成一个组阵
        /// </summary>
        /// <param name="aTeamList"></param>
        void LoadGroupFromGroupData_Run(List<TeamData> aTeamList, out List<Team> outTeamList, int _formId, bool is_foreignAid = false)
        {
            // Timed variant of the build. It creates every team at once, then starts a timer
            // created with 100 as its first argument. Each AutoLoadAllTimerFunc call then places
            // one more member per team until every counter reads -1.
            outTeamList = new List<Team>();
            if (aTeamList != null)
            {
                autoTeamList = aTeamList;
                int teamCount = autoTeamList.Count;
                Vector3 teamPos = Vector3.zero;
                for (int i = 0; i < teamCount; i++)
                {
                    // Counters are appended, not reset, so they line up with teamToGenerates and
                    // autoTeamList only when all three lists start empty.
                    prepareSoliderCounters.Add(0);
                    TeamData _td = autoTeamList[i];

                    Team retTeam = CreateTeam(_td, originalBirthPos, teamPos, true);
                    
                    AddForcDic2BattleData(retTeam, _td.member_num);

					if (is_foreignAid)
					{
						if (foreignAid == null)
							foreignAid = new List<Team>();
						foreignAid.Add(retTeam);
					}		
                    retTeam.SetTeamRoleType(_td.TeamRoleType);
                    retTeam.SetTeamRoleColor(_td.teamRoleColor);
                    retTeam.SetTeamId(_td.Team_id);
                    retTeam.SetRadius(_td.radius);

                    outTeamList.Add(retTeam);
                    teamToGenerates.Add(retTeam);
                }

                ITimer timer = TimerFactory.GetInstance();

                timer.Create(100, AutoLoadAllTimerFunc, out autoLoadTimerId, true, false, false);
                timer.Start(autoLoadTimerId);
            }
        }

        /// <summary>
        /// Builds one batch of teams at once from table data. Any legion id already present is
        /// first torn down, so reloading a wave replaces that legion instead of stacking a second
        /// copy. Team data with EnableUse false is skipped.
        /// </summary>
        void LoadGroupFromGroupData_Imme(List<TeamData> aTeamList, out List<Team> outTeamList, int _formId, Vector3 aBirthPos, bool is_foreignAid = false)
        {
            outTeamList = new List<Team>();
            if (aTeamList != null)
            {
                List<TeamData> tds = aTeamList;
                //清除一波兵
                for (int i = 0, count = tds.Count; i < count; i++)
                {
                    if (tds[i] == null)
                        continue;
                    if (LegionDic.ContainsKey(tds[i].LegionId))
                    {
                        ClearLegionById(tds[i].LegionId);
                    }
                }            

                foreach (var _td in tds) //solider team
                {
                    if (!TeamData.EnableUse(_td))
                        continue;
					// RelaInGroup arrives as grid indices measured from the grid's centre column,
					// so half the grid width is added to x on both sides. For the side born past
					// the battle centre, z is also mirrored against the grid height and clamped at
					// 0. Example: Height 200 and z 30 give z 170.
					if (aBirthPos.z > BattleTeamUtil.BattleCenter.z)
					{
						_td.RelaInGroup.x += GridPathMapMono.GetInstance().Width / 2;
					} 
					else
					{
						_td.RelaInGroup.x += GridPathMapMono.GetInstance().Width / 2;
						_td.RelaInGroup.z = Mathf.Max(0,GridPathMapMono.GetInstance().Height - _td.RelaInGroup.z);
					}
					// The index is snapped to a grid node and turned back into a world position.
					// Then the birth position is subtracted so RelaInGroup ends up relative to
					// aBirthPos. This edits the TeamData in place, so running the same TeamData
					// through twice shifts it again.
					GridPathNode node =  GridPathMapMono.GetInstance().GetNodeByIndex((int)_td.RelaInGroup.x,(int)_td.RelaInGroup.z);
					_td.RelaInGroup= GridPathMapMono.GetInstance().GetVector3ByNode(node, 0f);

					Vector3 tempPos = _td.RelaInGroup;
					_td.RelaInGroup = tempPos - aBirthPos;
					
                    // The group centre is aBirthPos. The team's birth point is the snapped world
                    // position, because adding aBirthPos undoes the subtraction above.
                    Team retTeam = CreateTeam(_td, aBirthPos, _td.RelaInGroup + aBirthPos, true);
                    retTeam.SetRadius(_td.radius);

                    if (is_foreignAid)
                    {
                        if (foreignAid == null)
                            foreignAid = new List<Team>();
                        foreignAid.Add(retTeam);
                    }

                    outTeamList.Add(retTeam);
                    MemberData memData = null;
                    List<MemberData> mds = _td.formPos;
                    // Members are numbered from 1 by their order in formPos, and each member's
                    // alive flag comes from its table entry.
                    for (int i = 0, count = mds.Count; i < count; i++)
                    {
                        memData = mds[i];
                        Vector3 offset = new Vector3(); //兵加载位置
                        ETeamType teamType = (ETeamType)retTeam.GetKind();
                        if (teamType == ETeamType.eSoldier)
                        {
                            offset = retTeam.GetOffset(memData.memPos);
                        }
                        else
                        {
                            offset = Vector3.zero;
                        }

                        // Soldiers get their formation offset plus the legion centre plus the
                        // team's forward or back bias (RelaInLegion). Heroes and buildings sit on
                        // the centre with no offset.
                        Vector3 memberPos = offset + retTeam.OurLegion.GetPosition() + retTeam.RelaInLegion;
                        // The spawn height is fixed at 9.4 for every member and does not follow
                        // the terrain.
                        memberPos.y = 9.4f;
                        Soldier soldier = retTeam.AddMember(retTeam, retTeam.GetTeamRoleType(), offset, memberPos, memData.isAlive, (i + 1));
                        // Each soldier gets this group's CalCulateDamageWeak as its damage
                        // reducer.
                        soldier.calculateDamageWeak = CalCulateDamageWeak;
                        // The radius is recomputed after each member, so it follows the team size
                        // as the team grows.
                        retTeam.SetRadius();

                        // Each member created adds one to that side's BattleResult total. Destroy
                        // resets the total to 0.
                        if (playerSide == EPlayerSide.ePlayerA)
                            BattleResult.totalA++;
                        else
                            BattleResult.totalB++;
                    }

                    // Strength is recorded once all members exist. It uses the table's member_num,
                    // not the number of members built in the loop.
                    AddForcDic2BattleData(retTeam, _td.member_num);

                    if (retTeam.OurLegion != null)
                        retTeam.OurLegion.ClampCenterPos();

                    // Each team turns to face the battle centre once its members are placed.
                    retTeam.LookForward(BattleTeamUtil.BattleCenter);
                }
                //保证只有在战斗准备阶段才显示形象
                if (StageState == StageBattleState.eStatePrepare)
                    SetShadowToSolCareer();
                else
                    ReSetShadow();
            }
        }

        /// <summary>
        /// Records a team's strength in BattleData for this side. showType 2 also records its
        /// legion as the boss, and kind 3 records it as the building legion. A null team is
        /// ignored.
        /// </summary>
        public void AddForcDic2BattleData(Team td, int memberCount)
        {
            if (td != null)
            {
                BattleData.GetInstance().SetTeamForce(playerSide, td, memberCount);

                if (td.showType == 2)
                {
                    BattleData.GetInstance().SetBossLegionId(playerSide, td.LegionId);
                }
                if (td.GetKind () == 3)
                {
                    BattleData.GetInstance ().SetBuildingLegionId (playerSide, td.LegionId);
                }
            }
        }
        /// <summary>
        /// Saves the current layout back to table form, relative to originalBirthPos with y
        /// dropped. Building teams are not added to the result.
        /// </summary>
        public GroupData Group2GroupData()
        {
            // Returns null until some team has been created.
            if (teamList == null)
                return null;
            GroupData fd = new GroupData(this.playerSide);
            fd.TeamList = new List<TeamData>();
            fd.GFormId = curFormId;
            TeamData td;
            MemberData memData;
            foreach (var team in TeamList)
            {
                td = new TeamData();
                td.LegionId = team.LegionId;
                td.team_id = team.GetTeamId();
                td.TeamRoleType = team.GetTeamRoleType();
                td.teamRoleColor = team.GetTeamRoleColor();
                td.card_id = team.GetCardId();
                td.quality = team.Quality;
                td.Star = team.Star;
                td.grade = team.Grade;
                td.kind = team.GetKind();
                // The legion's initial fight state is saved, not its current one.
                td.mFightState = team.OurLegion.mLegionInitFightState;
                // The radius is saved in units of the flag's spacing. Example: a radius of 12 with
                // spacing 3 is saved as 4.
                td.radius= team.GetCenterFlag().GetRadius()/team.GetCenterFlag().GetSpace();
                td.formId = curFormId;

                // This first value is replaced below by the position of the legion's first team,
                // or of this team when that slot is null. So all teams of one legion are saved at
                // the same relative point.
                Vector3 relaPos = team.OurLegion.GetPosition() - originalBirthPos;
                if (team.OurLegion.Teams[0] != null)
                {
                    relaPos = team.OurLegion.Teams[0].GetPosition() - originalBirthPos;
                }
                else
                {
                    relaPos = team.GetPosition() - originalBirthPos;
                }
                relaPos.y = 0f;
                td.RelaInGroup = relaPos;
                td.formPos = new List<MemberData>();
                td.flagBirthPos = team.GetCenterFlag().GetBirthPosition();
                //mem list
                float hpRate = -1f, maxHp = -1, aliveRate = 0;
                if (team.GetKind() == (int)ETeamType.eBuilding)
                {
                    // Buildings and soldiers each work out an HP and alive rate, but neither is
                    // written into td.
                    hpRate = team.GetMyTotalPro().mHealth / team.GetMyTotalPro().maxHp;
                }
                else
                {
                    foreach (Soldier attacker in team.GetMemberList())
                    {
                        memData = new MemberData();
                        memData.memPos = attacker.GetRelativePosition();
                        relaPos = attacker.GetPosition() - team.GetCenterFlag().GetPosition();
                        relaPos.y = 0;
                        relaPos /= team.GetCenterFlag().GetSpace();
                        td.formPos.Add(memData);
                        if (attacker.IsAlive())
                            aliveRate++;
                    }
                    maxHp = team.GetMyTotalPro().maxHp;
                    hpRate = team.GetMyTotalPro().mHealth;
                    hpRate /= maxHp;
                    // If a team has no members this divides 0 by 0 and gives NaN.
                    aliveRate /= team.GetMemberList().Count;
                    if (hpRate > 1f)
                        hpRate = 1f;
                    if (aliveRate > 1f)
                        aliveRate = 1f;
                    fd.TeamList.Add(td);
                }
            }
            return fd;
        }
        /// <summary>
        /// Replaces any earlier callback rather than adding to it.
        /// </summary>
        public void AttachOnGroupAllDie(NotifyGroupAllDead cb)
        {
            NotifyGroupAllDeadCb = cb;
        }

        /// <summary>
        /// Each tick adds the next member to every team that still has members to place. A counter
        /// of -1 marks a finished team. The timer is stopped and removed once every team reads -1.
        /// </summary>
        public void AutoLoadAllTimerFunc()
        {
            if (autoTeamList != null)
            {
                int index = 0;
                bool leftTeams = true;
                foreach (var team in autoTeamList)
                {
                    // A finished team still advances index, so index keeps pointing at the
                    // matching slot in teamToGenerates and prepareSoliderCounters.
                    if (prepareSoliderCounters[index] < 0)
                    {
                        index++;
                        continue;
                    }
                    // leftTeams starts true and any team still placing members clears it. It ends
                    // true only on a tick where every counter is -1, so the timer stops one tick
                    // after the last member is placed.
                    leftTeams = false;
                    // Example: a team with three formPos entries places members 0, 1 and 2 over
                    // three ticks. After the third, its counter reaches 3, equals the count, and
                    // is set to -1.
                    MemberData memData = team.formPos[prepareSoliderCounters[index]];
                    //维持阵型不混乱
                    Vector3 offset = teamToGenerates[index].GetOffset(memData.memPos);
                    Vector3 memberPos = teamToGenerates[index].GetCenterFlag().GetPosition();
                    memberPos.y = 9.4f;
                    // New members start at a fixed z, chosen in SetCurFormId, and walk to their
                    // slot.
                    memberPos.z = curASideBirthPosZ;
                    // Kind 3 members are placed with collision off but are not sped up or sent in
                    // with Enter.
                    if (teamToGenerates[index].GetKind() != 3)
                    {
                        // The member number passed is the team's index plus 1, the same for every
                        // member of that team.
                        Soldier soldier = teamToGenerates[index].AddMember(teamToGenerates[index], team.TeamRoleType, offset, memberPos, true, index + 1);
                        soldier.SetOurTeam(teamToGenerates[index]);
                        soldier.EnableCollisionDetection(false);

                        if (teamToGenerates[index].GetCenterFlag().GetCurStage() != EFlagState.eRunning)
                        {
                            // Soldiers whose flag is not yet running get a random speed-up from
                            // 2.0 to 3.0. Random.Range with ints excludes 31, so 20 to 30 times
                            // 0.1.
                            float speed = UnityEngine.Random.Range(20, 31) * 0.1f;
                            soldier.SpeedUp(speed, true);
                        }
                        soldier.Enter();
                    }
                    else
                    {
                        Soldier building = teamToGenerates[index].AddMember(teamToGenerates[index], team.TeamRoleType, offset, memberPos, true, index + 1);
                        building.SetOurTeam(teamToGenerates[index]);
                        building.EnableCollisionDetection(false);
                    }
                    teamToGenerates[index].SetRadius();

                    // This always counts toward side A, whatever playerSide is.
                    BattleResult.totalA++;
                    prepareSoliderCounters[index]++;

                    if (prepareSoliderCounters[index] >= team.formPos.Count)
                        PrepareSoldierEnd(index);
                    index++;
                }
                if (leftTeams)
                {
                    TimerFactory.GetInstance().Stop(autoLoadTimerId);
                    TimerFactory.GetInstance().Remove(autoLoadTimerId);
                }
            }
        }

        /// <summary>
        /// Single-team variant. After the last member it pops the next TeamData from autoTeamList
        /// and restarts the same timer for it.
        /// </summary>
        public void AutoLoadTimerFunc()
        {
            if (autoMemList != null)
            {
                // The counter is read and then incremented, so the member number passed below runs
                // from 1 upward.
                MemberData memData = autoMemList[prepareSoliderCounter++];
                Vector3 offset = teamToGenerate.GetOffset(memData.memPos);
                Vector3 memberPos = teamToGenerate.GetCenterFlag().GetPosition();
                // Members of this variant start at z -30 and get a fixed speed-up of 3.
                memberPos.z = -30f;
                Soldier soldier = teamToGenerate.AddMember(teamToGenerate, teamToGenerate.GetTeamRoleType(), offset, memberPos, true, prepareSoliderCounter);
                soldier.EnableCollisionDetection(false);
                soldier.SpeedUp(3f, true);
                soldier.Enter();
                BattleResult.totalA++;

                if (teamToGenerate.GetKind() == 3)
                    teamToGenerate.SetRadius();
                if (prepareSoliderCounter >= autoMemList.Count)
                {
                    PrepareSoldierEnd();
                    if (autoTeamList != null && autoTeamList.Count > 0)
                    {
                        TimerFactory.GetInstance().Stop(autoLoadTimerId);
                        TeamData _td = autoTeamList[0];
                        memberPos = teamToGenerate.GetCenterFlag().GetPosition();
                        // The next team is created with the previous team's flag position as its
                        // birth point and a zero group centre.
                        teamToGenerate = CreateTeam(_td, Vector3.zero, memberPos, true);
                        teamToGenerate.SetRadius(_td.radius);
                        autoMemList = _td.formPos;
                        autoMemList = _td.formPos;
                        // RemoveAt(0) makes autoTeamList a queue: its head is used up each time a
                        // team completes.
                        autoTeamList.RemoveAt(0);
                        TimerFactory.GetInstance().Start(autoLoadTimerId);
                    }
                    else
                    {
                        TimerFactory.GetInstance().Stop(autoLoadTimerId);
                        TimerFactory.GetInstance().Remove(autoLoadTimerId);
                    }
                }
            }
        }

        public Team BeginPrepareSoldier(Vector3 cpos, Vector3 bpos, int num, TeamData _td, PrepareSoldierEndCB cb = null)
        {
            // Creates the team with a zero group centre and its birth at cpos. It then hands the
            // team to a PrepareSoldier with num, both positions and the optional end callback.
            // EndPrepareSoldier ends it later.
            Vector3 teamPos = Vector3.zero;
            Vector3 centerRelPos = teamPos + cpos;
            Team retTeam = CreateTeam(_td, teamPos, centerRelPos, true);

            PrepareSoldier prepare = new PrepareSoldier(cpos, bpos, this, num, retTeam, cb);
            prepareSoldierList.Add(prepare);
            return retTeam;
        }

        public void EndPrepareSoldier()
        {
            PrepareSoldier prepare;
            // Pending preparations are ended in list order, and the list is cleared afterwards.
            for (int i = 0; i < prepareSoldierList.Count; i++)
            {
                prepare = prepareSoldierList[i];
                prepare.End();
                prepare = null;
            }
            prepareSoldierList.Clear();
        }
        /// <summary>
        /// Marks team i as finished with -1. It then settles collision: non-building teams off and
        /// buildings on.
        /// </summary>
        public void PrepareSoldierEnd(int i)
        {
            prepareSoliderCounters[i] = -1;

            Team targetTeam = teamToGenerates[i];
            if (targetTeam != null)
            {
                targetTeam.SetRadius();
            }
            // Only when there is more than one team do the other teams get their flag owner set
            // again and their collision settled. A lone team skips this.
            if (TeamList != null && TeamList.Count > 1)
            {
                foreach (var tgtm in TeamList)
                {
                    if (targetTeam != tgtm)
                    {
                        tgtm.GetCenterFlag().SetOurTeam(tgtm);
                        if (tgtm.GetKind() != 3)
                            tgtm.EnableCollisionDetection(false);
                        else
                            tgtm.EnableCollisionDetection(true);
                    }
                }
            }
            // The finished team itself is settled only while its flag is not running.
            if (targetTeam.GetCenterFlag().GetCurStage() != EFlagState.eRunning)
            {
                if (targetTeam.GetKind() != 3)
                    targetTeam.EnableCollisionDetection(false);
                else
                {
                    targetTeam.SetRadius();
                    targetTeam.EnableCollisionDetection(true);
                }
            }
            // i is always below the list size here, so this FixAllPos branch runs only if
            // teamToGenerates shrank.
            if (teamToGenerates != null && i >= teamToGenerates.Count)
            {
                FixAllPos();
            }

            posTable.Clear();
        }
        public void PrepareSoldierEnd()
        {
            // Resets the single-team counter for the next team and links every other team's flag
            // back to its team. Collision is not changed here.
            prepareSoliderCounter = 0;
            if (teamToGenerate != null)
            {
                teamToGenerate.SetRadius();
            }
            if (TeamList != null && TeamList.Count > 1)
            {
                foreach (var tgtm in TeamList)
                {
                    if (teamToGenerate != tgtm)
                    {
                        tgtm.GetCenterFlag().SetOurTeam(tgtm);
                    }
                }
            }
        }
        public void SetOutTeam()
        {
            // Needs TeamList. Every team gets SetOutTeam, whether dead or alive.
            foreach (Team t in TeamList)
            {
                t.SetOutTeam();
            }
        }
        public void ChangeLegionFightState(int legionId, EFightState fightState)
        {
            // An unknown id fails an assert and returns. A dead or null legion is ignored.
            if (!LegionDic.ContainsKey(legionId))
            {
                Logger.Assert(false, "legionId >>> " + legionId + " is not exist In this Group:" + playerSide);
                return;
            }
            Legion le = LegionDic[legionId];
            if (le == null || !le.IsAlive())
                return;
            le.InitFightState(fightState);
        }

        public override void Move2Pos(ref Vector3 targetPos, bool imme = false)
        {
            // Passes targetPos to each live legion's Move2Direction, the same call that
            // Move2Direction below makes.
            foreach (Legion le in LegionList)
            {
                if (le == null || !le.IsAlive())
                    continue;
                le.Move2Direction(ref targetPos);
            }
        }

        /// <summary>
        /// Swaps the places of the selected legion and the one picked at worldPos. SelectTeam
        /// changes legionSelected, so the first one is held in ge1 first.
        /// </summary>
        public bool ExchangeLegion(Vector3 worldPos)
        {
            if (legionSelected == null || !legionSelected.IsAlive())
            {
                return false;
            }
            Legion ge1 = legionSelected, le2 = null;
            GameObject goTemp = null;
            SelectTeam(worldPos, ref goTemp, null);
            // A miss, a dead pick or the same legion again ends with no move. legionSelected then
            // holds the new pick, or the old one if SelectTeam found nothing.
            if (legionSelected == null || !legionSelected.IsAlive() || ge1 == legionSelected)
                return false;
            le2 = legionSelected;
            Vector3 posTemp = ge1.GetPosition();
            Vector3 posTemp2 = le2.GetPosition();
            // Each legion walks to the other's old position. OnTeamCallBack runs FixAllPos when a
            // flag reports FlagReached.
            legionSelected.MoveToPos_OnPrepare(ref posTemp, OnTeamCallBack);
            ge1.MoveToPos_OnPrepare(ref posTemp2, OnTeamCallBack);
            return true;
        }
        public void MoveToPos(RoleMoveTarget moveTarget, bool rightNow)
        {
            if (legionSelected != null && legionSelected.IsAlive())
            {
                // With rightNow the selection is placed at once and every position is fixed
                // immediately. Otherwise the move goes through the battle path, with
                // OnTeamCallBack as its completion handler.
                if (rightNow)
                {
                    Vector3 pos = moveTarget.GetTargetWorldPos();
                    legionSelected.Move2Pos(ref pos, rightNow);
                    FixAllPos();
                }
                else
                {
                    legionSelected.MoveToPos_OnBattle(ref moveTarget, OnTeamCallBack);
                }
            }
        }

        public void FreshSelectedLegionTarget(RoleMoveTarget moveTarget, EFlagMoveDesType desType, ESoldierCarceer carceer = 0)
        {
            if (legionSelected == null || !legionSelected.IsAlive())
            {
                Logger.LogMsg(" No Selected Legion! ");
                return;
            }
            legionSelected.FreshMoveTarget(moveTarget, desType, carceer);
        }
        /// <summary>
        /// 停靠
        /// </summary>
        /// <param name="targetDirection"></param>
        public override void Move2Direction(ref Vector3 targetDirection)
        {
            foreach (Legion le in LegionList)
            {

                if (le == null || !le.IsAlive())
                    continue;
                le.Move2Direction(ref targetDirection);
            }
        }

        public void Fight(Group targetGroup)
        {
            // GroupFightState changes even when LegionList is null. Live legions lose collision,
            // start battle with no preset state, and drop their member nav mesh.
            GroupFightState = EFightState.eOffense;

            if (LegionList == null)
                return;
            Legion le;
            int count = LegionList.Count;
            for (int i = 0; i < count; i++)
            {
                le = LegionList[i];
                if (le != null && le.IsAlive())
                {
                    le.EnableCollisionDetection(false);
                    le.StartBattle(this, targetGroup, EFightState.eNone);
                    le.RemoveMemberNavMesh();
                }
            }
        }

        /// <summary>
        /// Sends every live legion into offence. Targets come from the assist chooser using side A
        /// ids. An unknown target legion is skipped and the loop goes on with the rest.
        /// </summary>
        public void Offense(Group targetGroup)
        {
            Logger.LogMsg("Offense");
            GroupFightState = EFightState.eOffense;
            if (LegionList == null)
                return;
            int legionId = -1;
            Legion ge = null;
            foreach (var legion in LegionList)
            {
                if (legion == null)
                    continue;
                if (!legion.IsAlive())
                    continue;
                legion.SetFightState(EFightState.eOffense);
                legion.StartBattle(this, targetGroup, EFightState.eOffense);
                legionId = AssistMgr.GetInstance().chooseTarget.GetTargetId(legion.GetID(), EPlayerSide.ePlayerA);
                if (legionId == -1)
                    continue;
                ge = targetGroup.GetLegionById(legionId);
                if (ge == null)
                    continue;
                legion.ReSetLegionTarget(ge);
            }
        }
        public void AutoOffense(Group targetGroup)
        {
            // Works like Offense without the assist target lookup; legions start in eAutoOffense.
            Logger.LogMsg(" AutoOffense ");
            GroupFightState = EFightState.eOffense;
            if (LegionList == null)
                return;
            foreach (var legion in LegionList)
            {
                if (legion == null)
                    continue;
                if (!legion.IsAlive())
                    continue;
                legion.SetFightState(EFightState.eOffense);
                legion.StartBattle(this, targetGroup, EFightState.eAutoOffense);
            }
        }
        public void Defense(Group targetGroup)
        {
            // Sets the group, and each live legion, to defence against targetGroup.
            Logger.LogMsg("Defense!");
            GroupFightState = EFightState.eDefense;
            if (LegionList == null)
                return;
            foreach (var legion in LegionList)
            {
                if (legion == null)
                    continue;
                if (!legion.IsAlive())
                    continue;
                legion.SetFightState(EFightState.eDefense);
                legion.StartBattle(this, targetGroup, EFightState.eDefense);
            }
        }
        public void GoHome()
        {
            GroupFightState = EFightState.eGoHome;
            // Needs at least one building: each live legion heads to the first building team.
            // Without one, only GroupFightState changes.
            if (LegionList != null && BuildingTeamList != null && BuildingTeamList.Count > 0)
            {
                foreach (var legion in LegionList)
                {
                    if (legion == null)
                        continue;
                    if (!legion.IsAlive())
                        continue;
                    legion.GoHome(BuildingTeamList[0]);
                }
            }
        }
        public void StandBy(Group targetGroup)
        {
            // Each live legion is set to and started in eStandBy against targetGroup.
            GroupFightState = EFightState.eStandBy;
            if (LegionList != null)
            {
                foreach (var legion in LegionList)
                {
                    if (legion == null)
                        continue;
                    if (!legion.IsAlive())
                        continue;
                    legion.SetFightState(EFightState.eStandBy);
                    legion.StartBattle(this, targetGroup, EFightState.eStandBy);
                }
            }
        }
        /// <summary>
        /// The group state is recorded as eDefense, while the legions themselves get eForward.
        /// </summary>
        public void Forward(Group targetGroup)
        {
            GroupFightState = EFightState.eDefense;
            if (LegionList == null)
                return;
            foreach (var legion in LegionList)
            {
                if (legion == null)
                    continue;
                if (!legion.IsAlive())
                    continue;
                legion.SetFightState(EFightState.eForward);
                legion.StartBattle(this, targetGroup, EFightState.eForward);
            }
        }
        /// <summary>
        /// 围杀
        /// </summary>
        /// <param name="targetLegionId">Target legion id.</param>
        public void Gank(int targetLegionId, Group targetGroup)
        {
            // Every live legion of this side closes in on the one target legion. An unknown id
            // does nothing, and LegionList must exist.
            if (targetGroup == null)
                return;
            Legion legion = targetGroup.GetLegionById(targetLegionId);
            if (legion == null)
                return;
            for (int i = 0, count = LegionList.Count; i < count; i++)
            {
                if (LegionList[i] == null || !LegionList[i].IsAlive())
                    continue;
                LegionList[i].Gank(legion);
            }
        }
        public void Stop()
        {
            // battleEnd is set only when LegionList exists, because a null list returns before
            // that line.
            if (LegionList == null)
                return;
            foreach (Legion le in LegionList)
            {
                if (le == null)
                    continue;
                if (!le.IsAlive())
                    continue;

                le.Stop();
            }
            if (centerFlag != null)
                centerFlag.Stop();
            battleEnd = true;
        }
        /// <summary>
        /// Unite, Win and Lose below are passed only to live, non-null legions.
        /// </summary>
        public void Unite()
        {
            if (LegionList != null)
            {
                foreach (Legion le in LegionList)
                {
                    if (le == null || !le.IsAlive())
                        continue;
                    le.Unite();
                }
            }
        }
        public override void Win()
        {
            if (LegionList != null)
            {
                foreach (Legion le in LegionList)
                {
                    if (le == null || !le.IsAlive())
                        continue;
                    le.Win();
                }
            }
        }
        public override void Lose()
        {
            if (LegionList != null)
            {
                foreach (Legion le in LegionList)
                {
                    if (le == null || !le.IsAlive())
                        continue;
                    le.Lose();
                }
            }
        }
        /// <summary>
        /// Setting eEnd makes OnNotifyTeamDie ignore every later death.
        /// </summary>
        void OnBattleEnd()
        {
            battleState = EBattleState.eEnd;
        }

        public override void EnableCollisionDetection(bool flag)
        {
            // Applies to the side's own centre flag when there is one, and to every non-null
            // legion, dead or alive. LegionList must exist.
            if (centerFlag != null)
                centerFlag.EnableCollisionDetection(flag);

            foreach (Legion le in LegionList)
            {
                if (le != null)
                    le.EnableCollisionDetection(flag);
            }
        }

        /// <summary>
        /// Only a defending side can report true, and only if its last building in TeamList still
        /// lives. A side with no teams records an empty result.
        /// </summary>
        public override bool GetReportResult()
        {
            bool b = false;

            if (TeamList != null)
            {
                foreach (Team t in TeamList)
                {
                    if (t != null)
                    {
                        // Each team reports its own result whatever its kind, before the building
                        // check.
                        t.GetReportResult();
                        if (t.GetKind() == 3 && GroupState == EGroupState.eDefense)
                        {
                            if (t.IsAlive())
                                b = true;
                            else
                                b = false;
                        }
                    }
                }
            }
            else
            {
                BattleResult.Add(GetPlayerSide(), EBrainType.eMax, new BattleResultInfo(0, 0));
            }

            return b;
        }

        public void Tactic1()
        {
        }

        //战术二
        public void Tactic2(Vector3 hitPos, NotifyUIBarrageEndCB cb)
        {
        }

        public void BarrageEnd()
        {
        }
        public void AttachUIBarrageEndCB(NotifyUIBarrageEndCB cb)
        {
            NotifyUIBarrageEnd = cb;
        }

        public void AddForeignAid(Team t)
        {
            if (foreignAid != null)
            {
                foreignAid.Add(t);
            }
        }
        public void ClearForeignAid()
        {
            if (foreignAid != null)
            {
                foreignAid.Clear();
            }
        }

        public void Tactic3(Group targetGroup)
        {
            if (foreignAid != null)
            {
            }
        }

        public void Tactic3AddTeam()
        {
        }
        public Legion GetLegionSelected()
        {
            return legionSelected;
        }
        /// <summary>
        /// Only side A can select. The live, selectable legion with the smallest SelectedTeam
        /// distance wins. The previous selection's effects are cleared first.
        /// </summary>
        public bool SelectTeam(Vector3 hitPos, ref GameObject selectedTeamFlagGo, Group targetGroup, float hitDistance = 0f)
        {
            if (playerSide != EPlayerSide.ePlayerA)
            {
                return false;
            }

            float minDis = 9999f;
            Legion resLegion = null;
            if (LegionList != null)
            {
                foreach (var le in LegionList)
                {
                    if (le != null && le.IsAlive())
                    {
                        if (!CanSelected(le))
                            continue;
                        // SelectedTeam returns a distance score, and only a score below 9999 can
                        // win.
                        float newDis = le.SelectedTeam(hitPos, false, hitDistance);
                        if (newDis < minDis)
                        {
                            minDis = newDis;
                            resLegion = le;
                        }
                    }
                }
            }
            if (resLegion != null)
            {
                // Clearing the old effects also sets legionSelected to null and sends a
                // counter-attack hide event before the new pick is stored.
                DeleteSelectedEffect();
                legionSelected = resLegion;
                legionSelected.Selected(true);
                selectedTeamFlagGo = legionSelected.GetCenterFlag().GetGameObject();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Enemy picks use a hit distance of 401, against 1 for own legions, and may return the
        /// selected legion. Own picks skip the current selection.
        /// </summary>
        public bool GetOneLegion(ref Vector3 hitPos, ref int legionId, bool isEnemy = false)
        {
            bool ret = false;
            legionId = -1;
            float minDis = 9999f;
            Legion resLegion = null;
            if (LegionList == null)
                return ret;

            float hitDistance = isEnemy ? 401 : 1;
            foreach (var le in LegionList)
            {
                if (le == null || !le.IsAlive())
                    continue;

                if (!isEnemy && le == legionSelected)
                    continue;
                if (!CanSelected(le))
                    continue;
                float newDis = le.SelectedTeam(hitPos, true, hitDistance);
                if (newDis < minDis)
                {
                    minDis = newDis;
                    resLegion = le;
                    legionId = le.GetID();
                }
            }
            ret = resLegion != null;
            if (ret)
            {
                // Selected is called with isEnemy, and hitPos is overwritten with the chosen
                // legion's position for the caller.
                resLegion.Selected(isEnemy);
                hitPos = resLegion.GetPosition();
            }
            return ret;
        }
        public int GetSelectedLegionId()
        {
            // Returns -1 when nothing is selected. A selection that has died still returns its id.
            int legionId = -1;
            if (legionSelected == null)
                return legionId;
            legionId = legionSelected.GetID();
            return legionId;
        }
        /// <summary>
        /// Selection needs a live legion whose hero team allows dragging. Listeners of the
        /// CanSelectedLegion event then fill in canSelected, so the answer rests with them.
        /// </summary>
        private bool CanSelected(Legion le)
        {
            if (le == null || !le.IsAlive())
                return false;
            if (!le.GetHeroTeam().EnableDrag())
                return false;
            CanSelectedLegion eda = new CanSelectedLegion();
            eda.suit = le.RoleSuit;
            eda.leNum = le.LegionId;
            eda.playerSide = le.GetPlayerSide();
            // card_id is filled in only when the legion has a first team.
            if (le.Teams.Length > 0 && le.Teams[0] != null)
            {
                eda.card_id = le.Teams[0].GetCardId();
            }
            IEventFactory.GetInstance().SendEvent(eda);
            return eda.canSelected;
        }
        /// <summary>
        /// The selected legion is destroyed and removed from LegionDic. It stays in LegionList and
        /// remains set as legionSelected.
        /// </summary>
        public void ClearSelectTeam()
        {
            if (legionSelected != null && legionSelected.IsAlive())
            {
                if (LegionDic.ContainsKey(legionSelected.LegionId))
                    LegionDic.Remove(legionSelected.LegionId);
                legionSelected.Destroy();
            }
        }
        public bool HitAnthorTeam(Vector3 hitPos)
        {
            // With a selection, any other legion scoring below 9999 counts as a hit, dead or
            // alive, and nothing new is selected. Without a selection it falls back to SelectTeam.
            float minDis = 9999f;
            Legion resLegion = null;
            if (LegionList != null)
            {
                if (legionSelected != null)
                {
                    foreach (var le in LegionList)
                    {
                        if (legionSelected != le)
                        {
                            float newDis = le.SelectedTeam(hitPos, false);
                            if (newDis < minDis)
                            {
                                minDis = newDis;
                                resLegion = le;
                            }
                        }
                    }
                    if (resLegion != null)
                    {
                        Logger.LogWarning(" Selected Enemy Legion! ");
                        return true;
                    }
                }
                else
                {
                    GameObject goTemp = null;
                    return SelectTeam(hitPos, ref goTemp, null);
                }
            }
            return false;
        }

        public void SetPrepareTargetId(int targetId)
        {
            // Needs a selection; otherwise it only logs.
            if (legionSelected == null)
            {
                Logger.LogMsg(" SetPrepareTargetis legionSelected is null! ");
                return;
            }
            legionSelected.SetTargetLegionId(targetId);
        }

        public void DeleteSelectedEffect()
        {
            // The TeamList check guards a loop over LegionList. The whole reset, selection
            // included, runs only once some team exists.
            if (TeamList != null)
            {
                foreach (Legion le in LegionList)
                {
                    if (le.GetSelectedEffect() != null)
                    {
                        le.DestroySelectedEffect();
                    }
                }
                if (legionSelected != null)
                {
                    legionSelected = null;
                }

                Event_CounterAttack e = new Event_CounterAttack();
                e.isShow = false;
                IEventFactory.GetInstance().SendEvent(e);
            }
        }

        public void LegionScale()
        {
            if (legionSelected != null)
            {
                legionSelected.TeamScale();
            }
        }

        public bool CanIEmbattleSoldierHere(Vector3 hitpos)
        {
            // Refuses a point within SoldierSlot.team_dis of any legion centre, dead ones
            // included. Example: with team_dis at 10, a point 8 units from a legion returns false.
            if (TeamList != null)
            {
                foreach (var leg in LegionList)
                {
                    float dis = Vector3.Distance(hitpos, leg.GetPosition());
                    if (dis <= SoldierSlot.team_dis)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 加速全员
        /// </summary>
        /// <param name="have_skill"></param>
        public void ChangeAllSoldiersSpeed(bool have_skill = false)
        {
        }

        public void MoveSpeedUp(float mul)
        {
            // Buildings are left out. Every other legion gets the multiplier, alive or not.
            if (LegionList == null || LegionList.Count <= 0)
            {
                Logger.LogMsg(" MoveSpeedUp legion list none! ");
                return;
            }
            for (int i = 0, count = LegionList.Count; i < count; i++)
            {
                if (LegionList[i] == null || LegionList[i].teamType == ETeamType.eBuilding)
                    continue;
                LegionList[i].SetAllSoldiersSpeedUp(mul);
            }
        }

        //战斗中不能修正军团距离,可能会打断避障
        public void FixAllPos()
        {
            // Skips buildings, dead legions and any legion whose flag is moving. The rest lose
            // collision and run the FixedPos command on their flag.
            if (LegionList != null)
            {
                foreach (var leg in LegionList)
                {
                    if (leg != null && leg.IsAlive() && leg.teamType != ETeamType.eBuilding
                        && leg.GetCenterFlag().GetCurStage() != EFlagState.eMoving)
                    {
                        leg.EnableCollisionDetection(false);
                        leg.GetCenterFlag().ExeCmd("FixedPos", null, true);
                    }
                }
            }
        }

        [System.Obsolete]
        public void AwayFromTower()
        {
            // Pushes each live legion that overlaps the first building legion out to the sum of
            // both radii, along the line from the tower's start position. Example: a tower of
            // radius 10 and a legion of radius 5 sitting 8 units away give 64 against 225 squared,
            // so the legion moves to 15 units out.
            if (LegionList == null)
                return;
            Legion tower = null;
            foreach (Legion le in LegionList)
            {
                if (le.teamType == ETeamType.eBuilding)
                {
                    tower = le;
                    break;
                }
            }
            List<Legion> outSidedLes = new List<Legion>();
            if (tower == null)
                return;
            //first check tower
            tower.GetCenterFlag().GetGameObject().transform.position = tower.GetCenterFlag().GetInitPos();
            Vector3 dis1 = Vector3.zero, dis2 = Vector3.zero, dis3, dis4;
            float distance = tower.GetCenterFlag().GetRadius();
            Vector3 centerPos = tower.GetCenterFlag().GetInitPos();
            foreach (var le in LegionList)
            {
                if (le == null || !le.IsAlive())
                    continue;
                if (le == tower)
                    continue;
                //第一步：检查即将添加到的军团是否和第一个有重合。
                float radius2 = le.GetCenterFlag().GetRadius() + distance;
                float radius2Sqr = radius2 * radius2;
                float dim = (le.GetCenterFlag().GetGameObject().transform.position - centerPos).sqrMagnitude;
                if (dim <= radius2Sqr)
                {
                    dis2 = radius2 * (le.GetCenterFlag().GetPosition() - centerPos).normalized;
                    Vector3 outSide2 = centerPos + dis2;
                    le.Move2Pos(ref outSide2, true);
                    outSidedLes.Add(le);
                    //calculate relationship with other group;
                    foreach (var tarLe in LegionList)
                    {
                        if (outSidedLes.Contains(tarLe))
                            continue;
                        if (tarLe == tower)
                            continue;
                        GameObject go = tarLe.GetCenterFlag().GetGameObject();
                        Vector3 pos1 = go.transform.position;
                        float dDot1 = Vector3.Dot(pos1 - centerPos, le.GetCenterFlag().GetPosition() - centerPos);

                        //pos1 need to move outside
                        if (dDot1 > 0)
                        {
                            //result pos3 --> outside2
                            float dis3M = Vector3.Distance(pos1, outSide2);
                            if (dis3M <= tarLe.GetCenterFlag().GetRadius() + le.GetCenterFlag().GetRadius())
                            {
                                dis4 = (pos1 - outSide2).normalized * dis3M + outSide2;
                                tarLe.Move2Pos(ref dis4, true);
                            }
                        }
                    }
                }
            }
        }

        [System.Obsolete]
        private void MoveOutSide(Legion t, ref Vector3 newPos, Vector3 _centerPos)
        {
            // Moves t to newPos, then recurses on each other live role legion that now overlaps
            // it. Each one is placed with GetDifferentVector3 and recorded in moveOutSideRec, so
            // none is moved twice.
            if (t == null || !t.IsAlive())
                return;
            moveOutSideRec.Add(t);
            t.Move2Pos(ref newPos, true);
            if (LegionList != null)
            {
                float distance = t.GetCenterFlag().GetRadius();
                Vector3 p1 = t.GetCenterFlag().GetPosition();
                foreach (var le in LegionList)
                {
                    if (le == null || !le.IsAlive())
                        continue;
                    if (le.teamType == ETeamType.eBuilding)
                        continue;
                    if (le == t)
                        continue;
                    if (moveOutSideRec.Contains(le))
                        continue;
                    float disTemp = le.GetCenterFlag().GetRadius();
                    Vector3 p2 = le.GetCenterFlag().GetPosition();
                    float dis = distance + disTemp;
                    float disSqr = dis * dis;
                    if ((p1 - p2).sqrMagnitude < disSqr)
                    {
                        Vector3 pTemp = GetDifferentVector3(p1, p2, _centerPos, dis);
                        MoveOutSide(le, ref pTemp, _centerPos);
                    }
                }
            }
        }
        /// <summary>
        /// Returns a point at radius from v1 toward v2. When the two nearly coincide, within 1 unit
        /// squared, it moves one unit away from the centre instead. If all three nearly coincide it
        /// moves one unit along +z.
        /// </summary>
        public Vector3 GetDifferentVector3(Vector3 v1, Vector3 v2, Vector3 center, float radius)
        {
            Vector3 dif = v2 - v1;
            Vector3 vc1 = v1 - center;
            Vector3 vc2 = v2 - center;
            if (dif.sqrMagnitude <= 1f)
            {
                if (vc1.sqrMagnitude <= 1f && vc2.sqrMagnitude <= 1)
                {
                    Vector3 randVetor = Vector3.forward.normalized;
                    randVetor += v1;
                    randVetor.y = v1.y;
                    return randVetor;
                }
                else
                {
                    vc1 = vc1.normalized;
                    vc1 += v1;
                    vc1.y = v1.y;
                    return vc1;
                }
            }
            // Example: v1 (0,0,0), v2 (3,0,4) and radius 10 give (6,0,8).
            dif = dif.normalized;
            dif *= radius;
            dif += v1;
            dif.y = v1.y;
            return dif;
        }

        /// <summary>
        /// Moves targetPos sideways from pos, perpendicular to the line from the centre. It goes to
        /// whichever side the target leans, by dis plus the 3-unit buffer, and straight toward the
        /// target when exactly level.
        /// </summary>
        private void ReSetNewPos(Vector3 _center, Vector3 pos, ref Vector3 targetPos, float dis)
        {
            Vector3 dirTarget = (targetPos - pos).normalized;
            Vector3 dirCenter = (pos - _center).normalized;
            Vector3 forWard = Vector3.Cross(Vector3.up, dirCenter);
            Vector3 leftWard = Vector3.Cross(dirCenter, Vector3.up);
            Vector3 leftOrRight = Vector3.zero;
            float angle = Vector3.Dot(forWard, dirTarget);
            // Example: centre at the origin and pos (0,0,10) give forWard (1,0,0). A target at
            // (4,0,10) leans that way, so with dis 2 the result is (5,0,10).
            dis += bufferDis;
            if (angle > 0)
            {
                leftOrRight = forWard.normalized * dis;
            }
            else if (angle < 0)
            {
                leftOrRight = leftWard.normalized * dis;
            }
            else
            {
                leftOrRight = dirTarget.normalized * dis;
            }
            targetPos = pos + leftOrRight;
        }
        public TeamBase GetTeamById(int _teamId)
        {
            if (teamDic != null && teamDic.ContainsKey(_teamId))
            {
                return teamDic[_teamId];
            }
            return null;
        }
        /// <summary>
        /// When several teams share the card id, the last one found is returned.
        /// </summary>
        public TeamBase GetTeamByCardId(int card_id)
        {
            if (roleTeamDic == null)
            {
                Logger.LogMsg("roleTeamDic null!!!");
                return null;
            }

            TeamBase tb = null;
            foreach (KeyValuePair<int, Team> item in roleTeamDic)
            {
                Team tm = item.Value;

                if (tm == null || tm.GetCardId() != card_id)
                    continue;

                tb = tm;
            }

            return tb;
        }
        public bool IsLegionAlive(int legionId)
        {
            // False for unknown ids and for null entries. LegionDic must exist.
            bool ret = false;
            if (LegionDic.ContainsKey(legionId) && LegionDic[legionId] != null)
                ret = LegionDic[legionId].IsAlive();
            return ret;
        }

        /// <summary>
        /// Cuts damage by towerDefense per cent, so 20 turns 100 into 80. It does nothing for zero
        /// or negative damage, or once all roles are dead.
        /// </summary>
        public void CalCulateDamageWeak(ref float damage, float towerDefense)
        {
            if (0 >= damage)
                return;

            // This flag starts true and is cleared by CreateTeam or by a judge that finds a living
            // role. So no reduction applies before either has happened. A towerDefense of 100
            // brings damage to 0.
            if (IsAllSoldierDead())
                return;

            damage *= (1 - towerDefense * 0.01f);
        }

        //AI使用
        bool isAllRoleDead = true;
        public bool IsAllSoldierDead()
        {
            return isAllRoleDead;
        }
        /// <summary>
        /// False when no boss legion was ever set, so a side without a boss never reports it dead.
        /// </summary>
        public bool IsBossLegionDead()
        {
            return bossLegion != null && !bossLegion.IsAlive();
        }
        public bool HasBuilding
        {
            get { return BuildingTeamList != null && BuildingTeamList.Count > 0; }
        }
        /// <summary>
        /// Latched true the first time Judge_GroupAllDead sees a building and not reset in this
        /// class. A side that once had buildings is judged on them from then on.
        /// </summary>
        bool hasBuilding;
        /// <summary>
        /// Decides whether this side is out of the battle. It also triggers the next wave instead
        /// of reporting defeat. It resets isAllRoleDead on every call, and IsAllSoldierDead reads
        /// that flag.
        /// </summary>
        bool Judge_GroupAllDead()
        {
            EGoal tp = BattleData.GetInstance().goalType;
            isAllRoleDead = true;
			bool ret = true;
            //不要覆盖
			if (!hasBuilding && BuildingTeamList != null && BuildingTeamList.Count > 0)
				hasBuilding = true;
			
			if (hasBuilding)
			{
				// ret stays true unless some building is alive. With no building ever seen it
				// stays true, and the roles alone decide.
				foreach (var item in BuildingTeamList)
				{
					if (item.IsAlive())
						ret = false;
				}                        
			}

			if (LegionList != null)
			{
                int rolecount = 0;
				foreach (var leg in LegionList)
				{
					// Building legions are not counted as roles.
					if (leg.teamType == ETeamType.eBuilding)
						continue;
					if (leg.IsAlive())
					{
						isAllRoleDead = false;
                        rolecount++;
					}
				}

                // In eDott stages a new wave is requested only when no living role legion is left.
                // In other stages it is requested when one or none is left. Example: outside
                // eDott, rolecount 1 with a wave pending sends the event and returns false.
                int rolearmyCount = BattleData.GetInstance().stageType == ELevelType.eDott ? 0 : 1;
                if (rolecount <= rolearmyCount && !battleEnd && HasNextWave())
                {
                    Event_LoadNextWaveEnemy eea = new Event_LoadNextWaveEnemy();
                    eea.curWave = CurWave+1;
                    IEventFactory.GetInstance().SendEvent(eea);
                    // Waiting for the next wave counts as not dead, so OnNotifyTeamDie does not
                    // fire the defeat callback.
                    isAllRoleDead = false;
                    return false;
                }
                if (rolecount <= 0)
                {
                    // With no living role on side B, this notice event goes out whether or not the
                    // side ends up judged dead.
                    if (this.playerSide == EPlayerSide.ePlayerB)
                    {
                        IEventFactory.GetInstance().SendEvent(new EventDataBase((int)EEventTypeId.eEventNoticeCoDoBucketPlayerMpCom));
                    }
                }
			}
			else
			{
				// A null LegionList counts as all roles dead.
				isAllRoleDead = true;
			}

			// In eDott goals side A loses when either its roles or its buildings are all gone.
			// Everywhere else both must be gone.
			if (tp == EGoal.eDott && playerSide == EPlayerSide.ePlayerA)
			{
				if (isAllRoleDead || ret)
					return true;
			}
			// Example outside eDott: one building still standing leaves ret false, so the side is
			// not dead even with every role gone.
			return ret && isAllRoleDead;
        }
        
        /// <summary>
        /// Called by each legion on death. Once battleState is eEnd, or isAlive is already false,
        /// the defeat callback cannot fire a second time.
        /// </summary>
        void OnNotifyTeamDie(int legionId)
        {
            if (battleState == EBattleState.eEnd)
                return;
            bool allTeamDead = Judge_GroupAllDead();

            //发送本方方团全部死亡通知
            //如果存在下一个编队波次波次,则不会死亡
            if (allTeamDead && isAlive)
            {
                battleEnd = true;
                isAlive = false;
                // NotifyGroupAllDeadCb is invoked without a null check, so AttachOnGroupAllDie
                // must have been called before any legion can die.
                NotifyGroupAllDeadCb(playerSide);
            }
        }

        void OnTeamCallBack(string cmd, Legion le, int id)
        {
            Logger.LogWarning(" -------------- OnTeamCallBack Cmd! ");
            // Only FlagReached is acted on. Whatever the command, the legion's legionCallBack is
            // cleared afterwards, so each handler runs once.
            switch (cmd)
            {
                case "FlagReached":
                    FixAllPos();
                    break;
                default:
                    break;
            }

            if (le != null)
                le.legionCallBack = null;
        }

        /// <summary>
        /// Building legions are skipped in the first pass. They die only when withBuilding is set,
        /// and never immediately.
        /// </summary>
        public void KillAll(bool withBuilding = false, bool imme = false)
        {
            if (LegionList != null)
            {
                foreach (var le in LegionList)
                {
                    if (le.teamType == ETeamType.eBuilding)
                        continue;
                    le.KillAll(imme);
                }
            }
            if (withBuilding && BuildingTeamList != null)
            {
                for (int i = 0, count = BuildingTeamList.Count; i < count; i++)
                {
                    if (BuildingTeamList[i] != null)
                        BuildingTeamList[i].KillAll(false);
                }
            }
        }
        public void HiddenAllLegion(bool hidden)
        {
            if (LegionList == null)
            {
                Logger.LogWarning(" Group  HiddenAllLegion Legionlist is Null! EPlayerSide:" + playerSide);
                return;
            }
            // Hides or shows every legion, building legions included.
            for (int i = 0, count = LegionList.Count; i < count; i++)
            {
                LegionList[i].Hide(hidden);
            }
        }

        /// <summary>
        /// Gathers the soldiers that each legion returns from its own HideBut into one list.
        /// Returns null when legionList is null.
        /// </summary>
        public List<Soldier> HideBut(bool hide, ERoleFilter filter)
        {
            if (legionList == null)
                return null;
            List<Soldier> acList = new List<Soldier>();
            for (int i = 0, count = legionList.Count; i < count; i++)
			{
                List<Soldier> ssTemp = legionList[i].HideBut(hide, filter);
                acList.AddRange(ssTemp);
            }
            return acList;
        }

        public void ScaleAllHeroLegion(float scale)
        {
            // Only hero teams of non-building legions are scaled. LegionList must exist.
            for (int i = 0, count = LegionList.Count; i < count; i++)
            {
                if (LegionList[i] == null || LegionList[i].HeroTeam == null || LegionList[i].teamType == ETeamType.eBuilding)
                    continue;
                LegionList[i].HeroTeam.ScaleTeam(scale);
            }
        }

        public void HideLegionArmy(bool hide)
        {
            if (LegionList == null || LegionList.Count <= 0)
            {
                Logger.LogWarning(" HideLegionArmy  LegionList is Null or empty! ");
                return;
            }
            // Members of every non-building legion are hidden or shown; buildings stay as they
            // are.
            for (int i = 0, count = LegionList.Count; i < count; i++)
            {
                if (LegionList[i] == null || LegionList[i].teamType == ETeamType.eBuilding)
                    continue;
                LegionList[i].HideMember(hide);
            }
        }
    }
}
