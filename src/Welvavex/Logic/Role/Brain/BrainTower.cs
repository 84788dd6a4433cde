/*
 * Tower AI works at three levels: soldier brains (BrainTower, BrainMasterTower), flag brains
 * (BrainTowerFlag, BrainFlagMasterTower) and legion brains (BrainTowerLegion and its subclasses).
 * Each one builds action chains through actionChainMgr and handles string commands in
 * ExecCmd_Real. Plain tower legions target the nearest live legion that is not a building.
 * BrainTowerMasterLegion instead scores in-range legions by how many occupied grid nodes sit
 * around them, and keeps the best cluster. The master variants pass targets down through
 * GetCenterData(eTarget): the master legion publishes a List<Legion>, BrainFlagMasterTower expands
 * it into live soldier teams published as a List<Team>, and BrainMasterTower strikes the first
 * member of each team. Each reader checks the exact list type its source returns, so these classes
 * only work together as a set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.Brain;
using Welvavex.Logic.BattleTeam;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.Role.Brain
{
    /// <summary>
    /// A soldier-level tower brain that takes its target team and its stats from its team's center
    /// flag instead of choosing them itself.
    /// </summary>
    public class BrainTower : BrainBase
    {
        /// <summary>
        /// Starts as eAll and is only read and written through TowerFunciton; no method in this
        /// class branches on it.
        /// </summary>
        private EBuildingFunction towerFunciton = EBuildingFunction.eAll;

        public BrainTower():base()
        {
        }

        public EBuildingFunction TowerFunciton{
            get{
                return towerFunciton;
            }
            set{
                towerFunciton = value;
            }
        }

        /// <summary>
        /// Reports eSoldier, while BrainTowerLegion reports eLegion; BrainTowerFlag does not
        /// override this.
        /// </summary>
        public override EFlagType IsFlag()
        {
            return EFlagType.eSoldier;
        }

        /// <summary>
        /// Only "Dead" is handled: it builds the die chain and starts it with the chain's own loop
        /// setting. Any other command sets handled to false and nothing runs, because this override
        /// never calls base.ExecCmd_Real.
        /// </summary>
        public override void ExecCmd_Real(string cmd, BrainCmdParameter param)
        {
            List<ActionBase> actionChain = null;
            bool needLoop = false;

            bool handled = true;
            switch (cmd)
            {
                case "Dead"		:	BuildActionChainDie(out actionChain, out needLoop); break;
                default: handled = false; break;
            }

            if (handled)
            {
                if (actionChain != null)
                {
                    actionChainMgr.StartActionChain(actionChain, needLoop);
                }
            }
        }

        /// <summary>
        /// Defense and TowerTrace build the same five-step chain, each in its own new list, so
        /// editing one builder does not change the other. Both chains end on a second eJumpLabel
        /// and pass needLoop true to StartActionChain.
        /// </summary>
        protected virtual void BuildActionChainDefense(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
            needLoop = true;
        }

        protected virtual void BuildActionChainTowerTrace(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
            needLoop = true;
        }

        /// <summary>
        ///  Tower Victory OPreation! Tower Team Do nothing!
        /// </summary>
        protected virtual void BuildActionChainVictory(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eIdle, 0));
            needLoop = false;
        }

        /// <summary>
        /// The target team is cleared first, so a missing actor or center flag leaves the caller
        /// with null and no stale team. Otherwise both the flag and the team are read from the
        /// center flag's current choice.
        /// </summary>
        public override void RequireTargetTeam(out ITargetFlag targetFlag)
        {
            targetFlag = null;
            SetTargetTeam(null);
            if (roleCommonObj.thisActor != null && roleCommonObj.thisActor.GetCenterFlag() != null)
            {
                targetFlag = roleCommonObj.thisActor.GetCenterFlag().GetTargetFlag();
                SetTargetTeam(roleCommonObj.thisActor.GetCenterFlag().GetTargetTeam());
            }
        }

        /// <summary>
        /// Tower soldiers keep no hate ordering of their own: being hit is forwarded to the flag as
        /// an "OnAttack" report with the same parameter.
        /// </summary>
        protected override void SortHate(BrainCmdParameter param)
        {
            ReportToFlag("OnAttack", param);
        }

        protected override void ReportToFlag(string cmd, BrainCmdParameter param)
        {
            base.ReportToFlag(cmd, param);
        }

        /// <summary>
        /// The targetTeam field is refreshed from the center flag before the base lookup runs. If
        /// there is no actor or no flag, both outputs stay null and the base lookup is skipped.
        /// </summary>
        public override void RequireTarget(out List<ITargetActor> aTargetActor, out ITargetFlag aTargetFlag)
        {
            aTargetActor = null;
            aTargetFlag = null;
            if (roleCommonObj.thisActor == null || roleCommonObj.thisActor.GetCenterFlag() == null)
                return;
            targetTeam = roleCommonObj.thisActor.GetCenterFlag().GetTargetTeam();
            base.RequireTarget(out aTargetActor, out aTargetFlag);
        }

        public override void initTower()
        {
            // Sets the actor radius only; unlike BrainTowerFlag.initTower, it does not touch a
            // navigation agent.
            roleCommonObj.thisActor.SetRadius(5.50f);
        }

        /// <summary>
        /// Stats are not computed from cParam. A new Property is built from our team's center flag
        /// property, so a tower soldier takes its numbers from its flag. If roleCommonParam is
        /// missing, the assert fires and no property is set.
        /// </summary>
        protected override void InitProperty(CalPropertyParam cParam)
        {
            if(roleCommonParam == null)
            {
                Logger.Assert(false," Tower roleCommonParam null!!!");
                return;
            }
            Property ourFlagcenterProperty = ourTeam.GetCenterFlag().GetProperty();
            roleCommonParam.property = new Property(ourFlagcenterProperty);            
        }
    }

    public class BrainTowerFlag : BrainFlagBase
    {
        private EBuildingFunction buildingFunciton = EBuildingFunction.eAll;

        public EBuildingFunction BuildingFunciton{
            get{
                return buildingFunciton;
            }
            set{
                buildingFunciton = value;
            }
        }

        /// <summary>
        /// Victory and Dead both only reset the chain manager. actionChain is never assigned here,
        /// so the StartActionChain branch below never runs, and every other command is ignored.
        /// </summary>
        public override void ExecCmd_Real(string cmd , BrainCmdParameter param)
        {
            List<ActionBase> actionChain = null;
            bool needLoop = false;

            bool handled = true;
            switch (cmd)
            {
                case "Victory": actionChainMgr.Reset(); break;
                case "Dead"		: actionChainMgr.Reset(); break;
                default: handled = false; break;
            }

            if (handled)
            {
                if (actionChain != null)
                {
                    actionChainMgr.StartActionChain(actionChain, needLoop);
                }
            }
        }

        /// <summary>
        /// Trace and Defense build identical chains, but as separate copies. They use eFlagAttack
        /// where the soldier chains use eAttack, and their arguments are 3, 2 and 1 where the
        /// soldier versions use 2, 1 and 0.
        /// </summary>
        protected override void BuildActionChainTrace(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
            needLoop = true;
        }

        protected override void BuildActionChainDefense(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
            needLoop = true;
        }

        /// <summary>
        ///  Tower Victory OPreation! Tower Team Do nothing!
        /// </summary>
        protected virtual void BuildActionChainVictory(out List<ActionBase> actionList, out bool needLoop)
        {
            // The soldier victory chain queues one eIdle step, but the flag's victory chain is an
            // empty list.
            actionList = new List<ActionBase>();
            needLoop = false;
        }

        protected virtual void BuildingOnAttack(BrainCmdParameter param)
        {
        }

        /// <summary>
        /// Passes the parameter's target team to HelpBuilding on every team in ourTeamList, in list
        /// order; if ourTeamList is null, nothing happens.
        /// </summary>
        protected virtual void HelpBuilding(BrainCmdParameter param)
        {
            if(ourTeamList != null)
            {
                for(int i = 0;i<ourTeamList.Count;i++)
                {
                    Team t = ourTeamList[i];
                    t.HelpBuilding(param.TargetParamTeam);
                }
            }
        }

        /// <summary>
        /// Sets the same actor radius as BrainTower, then copies it back into the navigation agent
        /// when one exists, so the agent's radius matches the actor's.
        /// </summary>
        public override void initTower()
        {
            roleCommonObj.thisActor.SetRadius(5.50f);
            if (null != roleCommonObj.navAgent)
            {
                roleCommonObj.navAgent.radius = roleCommonObj.thisActor.GetRadius();
            }
        }

        /// <summary>
        /// The flag's stats come from InitBiuldingProperty with the given cParam, not from a copy
        /// of another flag's property.
        /// </summary>
        protected override void InitProperty(CalPropertyParam cParam)
        {

            InitBiuldingProperty(cParam);
        }

    }

    public class BrainTowerLegion : BrainLegionBase
    {
        public BrainTowerLegion():base()
        {
        }

        /// <summary>
        /// Victory, OnlyIdle and Dead each reset the chain manager and start nothing new, because
        /// actionChain stays null; any other command is ignored. BrainTowerMasterLegion sends every
        /// command through here after its own handling.
        /// </summary>
        public override void ExecCmd_Real(string cmd, BrainCmdParameter param)
        {
            List<ActionBase> actionChain = null;
            bool needLoop = false;

            bool handled = true;
            switch (cmd)
            {
                case "Victory": actionChainMgr.Reset(); break;
                case "OnlyIdle": actionChainMgr.Reset(); break;
                case "Dead" : actionChainMgr.Reset(); break;
                default: handled = false; break;
            }

            if (handled)
            {
                if (actionChain != null)
                {
                    actionChainMgr.StartActionChain(actionChain, needLoop);
                }
            }
        }

        public override EFlagType IsFlag()
        {
            return EFlagType.eLegion;
        }

        /// <summary>
        /// The legion defense chain checks eCheckTargetLegionDown where the flag chains check
        /// eCheckTargetTeamDown, and it passes its own numeric arguments, 7, 1 and 3.
        /// </summary>
        protected override void BuildActionChainDefense(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 7));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetLegionDown, 3));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
            needLoop = true;
        }

        /// <summary>
        /// Scans targetLegionList for the nearest legion that is alive and not of team type
        /// eBuilding. For example, live legions 12 and 8 units away give the 8-unit one. The pick
        /// is dropped when roleCommonParam or its property is missing or the legion has no center
        /// flag. attackRadius equals the starting distance, so any legion that was found passes the
        /// final range check.
        /// </summary>
        public override void RequireTargetLegion(out ITargetFlag targetFlag)
        {
            SetTargetLegion(null);
            targetFlag = null;

            // The value is a plain distance from Vector3.Distance; the
            // 9999 start means any legion closer than 9999 units can be picked.
            float minDistance = 9999f;
            Vector3 thisPos = roleCommonObj.thisActor.GetPosition();
            SetTargetLegion(null);
            Legion minTargetLegion = null;
            foreach (Legion targetLegion in targetLegionList)
            {
                if (targetLegion != null && targetLegion.IsAlive() && targetLegion.teamType != ETeamType.eBuilding)
                {
                    Vector3 targetPos = targetLegion.GetPosition();
                    float distance = Vector3.Distance(thisPos, targetPos);
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        minTargetLegion = targetLegion;
                    }
                }
            }

            if (null == minTargetLegion || null == roleCommonParam ||
                null == roleCommonParam.property || null == minTargetLegion.GetCenterFlag() || !minTargetLegion.IsAlive())
            {
                return;
            }

            float attackRadius = 9999f ;

            if (minDistance <= attackRadius)
            {
                SetTargetLegion(minTargetLegion);
                targetFlag = minTargetLegion.GetCenterFlag();
            }
        }

        /// <summary>
        /// A legion can be attacked when it is non-null, alive and UseEnable; passing
        /// isInAttackScope false skips the range test. The range test compares squared distance
        /// with the squared sum of our radius, our max_attack_scope and the target flag's radius,
        /// which avoids a square root. With 5.5, 10 and 2 the limit is 17.5, squared 306.25, so a
        /// target 15 units away (225) qualifies.
        /// </summary>
        protected override bool IsEnableToAttack(Legion le, bool isInAttackScope = true)
        {
            if (le == null || !le.IsAlive() || !le.UseEnable())
            {
                return false;
            }

            if (!isInAttackScope)
            {
                return true;
            }

            float attackScope = roleCommonParam.radius + roleCommonParam.property.max_attack_scope + le.GetCenterFlag().GetRadius();
            float distance = (le.GetPosition() - roleCommonObj.thisActor.GetPosition()).sqrMagnitude;
            if (distance <= attackScope * attackScope)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tower legions never choose targets by colour: the tracked target is cleared and false is
        /// returned, so callers always fall through.
        /// </summary>
        protected override bool RequireTargetLegionByColor(out ITargetFlag aTargetFlag)
        {
            aTargetFlag = null;
            SetTargetLegion(null);
            return false;
        }

        /// <summary>
        /// Clears both the targetLegion field and the tracked target before returning false, so no
        /// building target from an earlier call survives.
        /// </summary>
        public override bool RequireTargetBuilding(out ITargetFlag targetLegionFlag)
        {
            targetLegionFlag = null;
            targetLegion = null;
            SetTargetLegion(null);
            return false;
        }

        /// <summary>
        /// Plain tower legions have no defense target; BrainTowerMasterLegion overrides this with
        /// grid-cluster selection.
        /// </summary>
        public override void RequireDefenseTargetLegion(out ITargetFlag targetFlag)
        {
            targetFlag = null;
        }

        protected virtual void BuildingOnAttack(BrainCmdParameter param)
        {
        }

        /// <summary>
        /// Asks each legion in OurLegionList that is non-null, alive and not of team type eBuilding
        /// to help against param.TargetLegion.
        /// </summary>
        protected virtual void HelpBuilding(BrainCmdParameter param)
        {
            if (OurLegionList != null)
            {
                for (int i = 0, max = OurLegionList.Count; i < max; ++i)
                {
                    Legion l = OurLegionList[i];
                    if ( l != null && l.IsAlive() && l.teamType != ETeamType.eBuilding)
                    {
                        l.HelpBuilding(param.TargetLegion);
                    }
                }
            }
        }
        protected override void InitProperty(CalPropertyParam cParam)
        {
            InitBiuldingProperty(cParam);
        }

    }

    /// <summary>
    /// A soldier brain that hits several teams at once: the center flag's List&lt;Team&gt; decides
    /// the targets, and Attack strikes each of them.
    /// </summary>
    public class BrainMasterTower : BrainTower
    {
        /// <summary>
        /// Filled by RequireTarget and read by Attack. It is reset to null at the start of each
        /// RequireTarget, so a lookup that finds nothing makes Attack warn and return -1.
        /// </summary>
        private List<ITargetActor> targetActors = null;
        /// <summary>
        /// Holds the list object returned by the center flag, not a copy. When BrainFlagMasterTower
        /// later builds a new list, this field keeps the old one until RequireTargetTeam runs
        /// again.
        /// </summary>
        private List<Team> targetTeams = null;
        public BrainMasterTower() : base()
        {
        }

        /// <summary>
        /// Calls StartAttack on each stored target in order and returns the health from the last
        /// call, or -1 when the actor or target list is missing or empty. Any result at or below
        /// zero, or near zero by Mathf.Approximately, sends ClearDeadTarget to the flag with a null
        /// parameter. With targets left at 40, 0 and 15, it reports once and returns 15.
        /// </summary>
        public override float Attack(ITargetActor targetActor, EAttackResult ar)
        {

            if(targetActors == null)
            {
                Logger.LogWarning(" TargetActor is Null! ");
                return -1;
            }

            if(roleCommonObj.thisActor == null)
            {
                Logger.LogWarning(" ThisActor is Null! ");
                return -1;
            }

            if(targetActors == null || 0 >= targetActors.Count)
            {
                Logger.LogWarning(" targetActors is Null! ");
                return -1;
            }

            float health = -1;
            for(int i = 0 , max = targetActors.Count ; i < max ; ++ i)
            {
                health = roleCommonObj.thisActor.StartAttack(targetActors[i], ar);
                if(health <= 0||Mathf.Approximately(0,health))
                {
                    ReportToFlag("ClearDeadTarget" , null);
                }
            }
            return health;
        }

        /// <summary>
        /// Runs RequireTargetTeam to load targetTeams, then collects the first member of each
        /// non-empty team; aTargetFlag becomes the first actor's center flag. If there are no teams
        /// or no members, both outputs stay null.
        /// </summary>
        public override void RequireTarget(out List<ITargetActor> aTargetActor, out ITargetFlag aTargetFlag)
        {
            aTargetActor = null;
            targetActors = null;
            aTargetFlag = null;


            RequireTargetTeam(out aTargetFlag);
            if (targetTeams == null || 0 >= targetTeams.Count)
            {
                Logger.LogWarning("No targetTeams!");
                return;
            }



            targetActors = new List<ITargetActor>();
            for(int i = 0 , max = targetTeams.Count ; i < max ; ++ i)
            {
                if (targetTeams[i] == null || targetTeams[i].GetMemberList() == null ||
                    0 >= targetTeams[i].GetMemberList().Count)
                {
                    continue;
                }

                // Only the first member of each team is taken, and duplicates are skipped in case
                // two teams share that member.
                if (!targetActors.Contains(targetTeams[i].GetMemberList()[0]))
                {
                    targetActors.Add(targetTeams[i].GetMemberList()[0]);
                }
            }

            
            if (targetActors == null || 0 >= targetActors.Count)
            {
                Logger.LogWarning(" TargetActor not found! ");
                return;
            }
            aTargetActor = targetActors;
            aTargetFlag = targetActors[0].GetCenterFlag();

        }

        /// <summary>
        /// Reads eTarget from the center flag and accepts it only when its runtime type is exactly
        /// List&lt;Team&gt;, the type BrainFlagMasterTower.GetCenterData returns; a subclass of
        /// List&lt;Team&gt; would be rejected. The first team becomes the tracked target, and
        /// targetFlag is always left null here.
        /// </summary>
        public override void RequireTargetTeam(out ITargetFlag targetFlag)
        {
            targetFlag = null;
            if (roleCommonObj.centerFlag == null)
            {
                Logger.LogWarning(" Tower Soldier CenterFlag is Null! ");
                return;
            }
            object obj = roleCommonObj.centerFlag.GetCenterData(ECenterDataType.eTarget , string.Empty);
            if (!typeof(List<Team> ).Equals(obj.GetType()))
            {
                Logger.LogWarning(" GetCenterData type Wrong:" + obj.GetType());
                return;
            }
            targetTeams = (List<Team>)obj;
            if (targetTeams == null || 0 >= targetTeams.Count)
            {
                Logger.LogWarning("Get TargetTeam null!");
                return;
            }

            SetTargetTeam(targetTeams[0]);
        }
    }
    public class BrainFlagMasterTower : BrainTowerFlag
    {
        /// <summary>
        /// Published to master tower soldiers through GetCenterData(eTarget). RequireTargetTeam
        /// replaces it with a new list instead of clearing it, so earlier readers keep the old
        /// list.
        /// </summary>
        public List<Team> targetTeams = new List<Team>();
        /// <summary>
        /// Filled by RequireTargetLegion with the list object the legion's center flag returns.
        /// </summary>
        public List<Legion> targetLegions = new List<Legion>();
        public BrainFlagMasterTower() : base()
        {

        }
        /// <summary>
        /// Only eTarget yields data, the current soldier team list; eMoveSpeed and every other type
        /// return null.
        /// </summary>
        public override object GetCenterData(ECenterDataType dataType, string cmd)
        {
            object data = null;
            switch (dataType)
            {
                case ECenterDataType.eTarget:
                    {
                        data = targetTeams;
                        break;
                    }
                case ECenterDataType.eMoveSpeed:
                    break;
                default:
                    break;
            }
            return data;
        }

        /// <summary>
        /// First refreshes targetLegions and throws away that call's flag. It then builds a fresh
        /// targetTeams from every live team of soldier kind in every live target legion, without
        /// duplicates. If no legions are available, it returns early and the previous targetTeams
        /// stays published.
        /// </summary>
        public override void RequireTargetTeam(out ITargetFlag targetFlag)
        {
            RequireTargetLegion(out targetFlag);
            SetTargetTeam(null);
            targetFlag = null;

            if(targetLegions == null || 0 >= targetLegions.Count)
            {
                Logger.LogWarning("targetLegions not found!");
                return;
            }
            Legion targetLegion = null;
            Team teamTemp = null;
            Team targetTeamTemp = null;

            targetTeams = new List<Team>();
            for(int i=0,max = targetLegions.Count;i<max;++i)
            {
                targetLegion = targetLegions[i];
                if(targetLegion == null || !targetLegion.IsAlive())
                {
                    continue;
                }
                for (int j = 0 , maxj = targetLegion.Teams.Length; j < maxj; ++j)
                {
                    teamTemp = targetLegion.Teams[j];
                    if(teamTemp == null || !teamTemp.IsAlive())
                    {
                        continue;
                    }
                    // Updated for every live team of any kind, so the tracked team ends up as the
                    // last live team scanned in the last legion that has one.
                    targetTeamTemp = teamTemp;
                    if (teamTemp.GetKind() == (int)ETeamType.eSoldier)
                    {
                        if (!targetTeams.Contains(teamTemp))
                        {
                            targetTeams.Add(teamTemp);
                        }
                        targetTeamTemp = teamTemp;
                    }
                }
            }

            if(targetTeamTemp != null)
            {

                SetTargetTeam(targetTeamTemp);
                targetFlag = targetTeam.GetCenterFlag();
            }
        }

        /// <summary>
        /// Asks our legion's center flag for eTarget and keeps the result only when its type is
        /// exactly List&lt;Legion&gt;, the type BrainTowerMasterLegion.GetCenterData returns.
        /// targetFlag always stays null here; on a null or wrongly typed result, targetLegions
        /// keeps its previous value.
        /// </summary>
        public override void RequireTargetLegion(out ITargetFlag targetFlag)
        {
            targetFlag = null;
            if(OurLegion == null)
            {
                return;
            }
            object obj = OurLegion.GetCenterFlag().GetCenterData(ECenterDataType.eTarget, string.Empty);
            if(obj == null)
            {
                Logger.LogWarning("Get Nothing!");
                return;
            }
            if(!obj.GetType().Equals(typeof(List<Legion>)))
            {
                Logger.LogWarning(" TowerFlag GetCenterData Type wrong:" + obj.GetType());
                return;
            }
            List<Legion> lists = (List<Legion>)obj;
            // Stored by reference: if the source is a master legion's current target list,
            // removals made there by ClearDeadTarget are seen here too.
            targetLegions = lists;

        }
    }
    /// <summary>
    /// ArchorTowerLegionBrain and WarriorTowerLegionBrain add nothing to BrainTowerLegion, so both
    /// behave exactly like it.
    /// </summary>
    public class ArchorTowerLegionBrain : BrainTowerLegion
    {
        public ArchorTowerLegionBrain() : base()
        {
        }
    }

    public class WarriorTowerLegionBrain : BrainTowerLegion
    {
        public WarriorTowerLegionBrain() : base()
        {
        }
    }

    public class BrainTowerMasterLegion : BrainTowerLegion
    {
        /// <summary>
        /// The current defense cluster, published through GetCenterData(eTarget) and shrunk in
        /// place by ClearDeadTarget.
        /// </summary>
        private List<Legion> curTargetLegions = null;
        /// <summary>
        /// The cluster size when it was chosen. ClearDeadTarget does not update it, so once a dead
        /// legion is removed the sizes differ and IsNeedFreshTarget returns true.
        /// </summary>
        private int recordTargetCount = 0;
        public BrainTowerMasterLegion() : base()
        {
        }

        public List<Legion> GetCurTargetLegions()
        {
            return curTargetLegions;
        }

        /// <summary>
        /// ClearDeadTarget is handled here first. Every command, that one included, is then passed
        /// to BrainTowerLegion for its Victory, OnlyIdle and Dead handling.
        /// </summary>
        public override void ExecCmd_Real(string cmd, BrainCmdParameter param)
        {
            switch(cmd)
            {
                case "ClearDeadTarget": ClearDeadTarget(); break;
                default: break;
            }

            base.ExecCmd_Real(cmd, param);
        }
		
		/// <summary>
		/// Records the count at assignment time and keeps the caller's list object itself;
		/// aTargetLegions must be non-null.
		/// </summary>
		public void SetCurTargetLEgions(List<Legion> aTargetLegions)
        {
            this.recordTargetCount = aTargetLegions.Count;
            this.curTargetLegions = aTargetLegions;
        }

        /// <summary>
        /// Maps the best cluster's node IDs back to legions through the node map, dropping repeats,
        /// then stores the cluster and tracks its first entry. That entry is the legion on the
        /// scoring legion's own node, or a later legion mapped to the same node. An empty result
        /// leaves the stored cluster unchanged and targetFlag null.
        /// </summary>
        public override void RequireDefenseTargetLegion(out ITargetFlag targetFlag)
        {
            targetFlag = null;
            List<Legion> lst = new List<Legion>();
            Dictionary<int , Legion> nodes = new Dictionary<int, Legion>();
            List<int> IDs = GetDefenseTargetLegion(ref nodes);
            if (IDs == null || 0 >= IDs.Count)
            {
                return;
            }
            
            for(int i = 0 , maxi = IDs.Count ; i < maxi ; ++i)
            {
                if(!lst.Contains(nodes[IDs[i]]))
                {
                    lst.Add(nodes[IDs[i]]);
                }
            }
            
            SetCurTargetLEgions(lst);
            SetTargetLegion(lst[0]);
            if (TargetLegion != null)
            {
                targetFlag = TargetLegion.GetCenterFlag();
            }
            
        }
		
        /// <summary>
        /// The first pass maps grid node ID to legion for every attackable legion regardless of
        /// range, and a later legion on the same node replaces an earlier one. The second pass
        /// scores only in-range legions and returns the best scorer's node ID plus its occupied
        /// neighbour node IDs. The result is null when no legion is attackable, and empty when none
        /// is in range.
        /// </summary>
        private List<int> GetDefenseTargetLegion(ref Dictionary<int, Legion> nodes)
        {
            Legion le = null;
            GridPathNode targetNode = null;
            // The caller's dictionary is replaced here, so whatever it passed in is never read.
            nodes = new Dictionary<int, Legion>();
            for(int i=0,maxi=TargetLegionlist.Count;i<maxi;++i)
            {
                le = TargetLegionlist[i];
                if(!IsEnableToAttack(le , false))
                {
                    continue;
                }
                targetNode = le.GetCenterFlag().GetCurGridNode();
                if(nodes.ContainsKey(targetNode.ID))
                {
                    nodes[targetNode.ID] = le;
                }
                else
                {
                    nodes.Add(targetNode.ID , le);    
                }
            }
            if(nodes == null || 0 >= nodes.Count)
            {
                return null;
            }
            int maxCount = -1;
            // The four counters are declared outside the loop and reset for each legion, so the
            // best cluster is judged on each legion's own counts.
            int count1 = 0;
            int count2 = 0;
            int count3 = 0;
            int count4 = 0;
                // The eight neighbour offsets around a node, going around the ring from (-1,0).
                MyPoint[] points = new MyPoint[]
                { new MyPoint(-1,0),
                  new MyPoint(-1,1),
                  new MyPoint(0,1),
                  new MyPoint(1,1),
                  new MyPoint(1,0),
                  new MyPoint(1,-1),
                  new MyPoint(0,-1),
                  new MyPoint(-1,-1)
                };
            int tempId = 0;
            List<int> ret = new List<int>();
            List<int> tempList = new List<int>();
            for(int i=0,maxi=TargetLegionlist.Count;i<maxi;++i)
            {
                le = TargetLegionlist[i];
                if(!IsEnableToAttack(le))
                {
                    continue;
                }
                targetNode = le.GetCenterFlag().GetCurGridNode();
                tempList.Add(targetNode.ID);
                count1 = 0;
                count2 = 0;
                count3 = 0;
                count4 = 0;
                for (int j = 0; j < points.Length; j++)
                {
                    tempId = GridPathMapMono.GetInstance().GetNodeByIndex(targetNode.x + points[j].x , 
                        targetNode.y + points[j].y).ID;
                    if(nodes.ContainsKey(tempId))
                    {
                        // Each counter covers one 2x2 quadrant of the neighbourhood, so edge
                        // neighbours count toward two counters and corners toward one. count1
                        // takes (-1,0), (-1,1) and (0,1); count2 takes (0,1), (1,1) and (1,0);
                        // count3 takes (1,0), (1,-1) and (0,-1); count4 takes (0,-1), (-1,-1) and
                        // (-1,0). Each counter is between 0 and 3.
                        if (0 >= points[j].x)
                        {
                            if (points[j].y >= 0)
                                count1++;
                            if (points[j].y <= 0)
                                count4++;
                        }
                        if (0 <= points[j].x)
                        {
                            if (points[j].y >= 0)
                                count2++;
                            if (points[j].y <= 0)
                                count3++;
                        }

                        if (!tempList.Contains(tempId))
                        {
                            tempList.Add(tempId);
                        }
                    }
                }
                // Including maxCount in the max means the branch runs only when some quadrant
                // strictly beats the best so far, so ties keep the earlier legion. Since maxCount
                // starts at -1, the first in-range legion always wins once. For example,
                // neighbours at (-1,0) and (0,1) give counts 2, 1, 0 and 1, a score of 2, so a
                // later legion needs 3 to replace it.
                if(maxCount != Mathf.Max(new int[]{ count1 , count2 ,count3 ,count4 , maxCount}))
                {
                    int flag = Mathf.Max(new int[]{ count1 , count2 ,count3 ,count4});
                    maxCount = flag;
                    // ret takes this list object, and tempList then gets a new list, so the stored
                    // result is not changed by later legions.
                    ret = tempList;
                }
                tempList = new List<int>();
            }
            return ret;
        }

        /// <summary>
        /// Asks for a new target when the cluster is empty, when a fresh scan returns nothing or a
        /// different size, or when dead legions have been removed since recording. A new cluster of
        /// the same size does not trigger a refresh. Every call reruns the full grid scan.
        /// </summary>
        public override bool IsNeedFreshTarget()
        {
            if (curTargetLegions == null ||
                0 >= curTargetLegions.Count)
            {
                return true;
            }

            Dictionary<int, Legion> nodes = new Dictionary<int, Legion>();
            List<int> IDs = GetDefenseTargetLegion(ref nodes);
            if (IDs == null || IDs.Count != recordTargetCount)
            {
                return true;
            }

            if (curTargetLegions.Count != recordTargetCount)
            {
                return true;
            }

            
            return false;
        }

        /// <summary>
        /// Dead or null entries are collected first and removed in a second loop, because removing
        /// from curTargetLegions while indexing through it would shift and skip entries. The list
        /// is edited in place, so anyone holding it through GetCenterData sees the removals.
        /// </summary>
        public void ClearDeadTarget()
        {
            if(curTargetLegions == null || 0 >= (curTargetLegions.Count))
            {
                Logger.LogWarning("Not found Target!");
                return;
            }
            List<object> legList = new List<object>();
            for (int i = 0, max = curTargetLegions.Count; i < max; ++i)
            {
                if(curTargetLegions[i] == null || !curTargetLegions[i].IsAlive())
                {
                    legList.Add(curTargetLegions[i]);
                }
            }
            
            for(int j=0,maxj=legList.Count;j<maxj;++j)
            {
                if(curTargetLegions.Contains((Legion)legList[j]))
                {
                    curTargetLegions.Remove((Legion)legList[j]);
                }
            }
        }

        /// <summary>
        /// eTarget returns the current cluster list itself, not a copy; eMoveSpeed and every other
        /// type return null.
        /// </summary>
        public override object GetCenterData(ECenterDataType dataType, string cmd)
        {
            switch(dataType)
            {
                case ECenterDataType.eTarget:
                    {
                        return GetCurTargetLegions();
                    }
                case ECenterDataType.eMoveSpeed:
                    {
                        break;
                    }
            }
            return null;
        }
    }


}
