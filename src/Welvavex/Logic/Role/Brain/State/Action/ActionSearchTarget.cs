/*
 * Searches for a target for a role on each update, according to
 * ActionSearchTargetParam.searchType, and finishes once the brain reports one. Update moves eReady
 * straight into eRunning and recurses, so the first search happens in the same tick. Each Require
 * method asks roleCommonObj.brain for a flag or actor list and, for most types, writes the result
 * into roleCommonObj. The legion and defend-home searches also switch the legion between offense
 * and defense. They use isDefense and isOnTheWay so that each switch event and each move command
 * goes out once per transition, and they walk the legion back to its defense position or heal it
 * near home while no target exists.
 */
namespace Welvavex.Logic.Role.Brain.State.Action
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using ZensaRix.Util;
    using ZensaRix.Event;
    using Welvavex.Logic.Util;
    using Welvavex.Logic.BattleTeam;

    public class ActionSearchTargetParam : ActionParameterBase
    {
        /// <summary>
        /// Selects which Require method Update runs; eNone fails an assertion.
        /// </summary>
        public EType searchType;

        public enum EType
        {
            eNone,
            eLegion,
            eSoldier,
            eTeam,
            eHero,
            eSearchForPos,
            eDefenseEnemyTeam,
            eDefenseEnemyLegion,
            eDefenseHome
        }
    }

    public class ActionSearchTarget : ActionBase
    {
        private ActionSearchTargetParam param;
        /// <summary>
        /// True while a return move or a walk back to the birth position is in progress; it gates
        /// the Idle command sent on arrival.
        /// </summary>
        private bool isOnTheWay = false;
        /// <summary>
        /// True while the legion has been reported in defense, so eDefense and eOffense events go
        /// out once per change.
        /// </summary>
        private bool isDefense = false;
        /// <summary>
        /// Cached by the legion searches and BackToDefensePos; SendPlayerFightStateChange sends
        /// nothing while it is null.
        /// </summary>
        private BrainLegionBase legionBrain;
        /// <summary>
        /// startTime and timeDelta throttle RequireBuildingCure to at most one cure attempt per
        /// second.
        /// </summary>
        private float startTime = 0;
        private float timeDelta = 1;
        /// <summary>
        /// Heals the legion when its brain reports a positive cure radius from IsAtHome. OnEnable
        /// sets startTime to the current time, so the first attempt comes at least one second after
        /// enabling. With timeDelta 1, a call at 10.4 after one at 10.0 returns early.
        /// </summary>
        public void RequireBuildingCure()
        {
            float fCureRadius = -1;
            if(Time.time - startTime<timeDelta)
                return;
            startTime = Time.time;
            // Only legion brains can cure, so other flag types skip this.
            if (null != roleCommonObj.brain && EFlagType.eLegion == roleCommonObj.brain.IsFlag())
            {
                BrainLegionBase brain = (BrainLegionBase)(roleCommonObj.brain);
                fCureRadius = brain.IsAtHome();
                if (0 < fCureRadius)
                {
                    brain.CureLegion(fCureRadius);
                }
            }
        }
        public ActionSearchTarget()
        {
        }

        /// <summary>
        /// Disabling undoes a defense report with an eOffense event before the flags are cleared,
        /// so the legion is not left in defense.
        /// </summary>
        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                base.state = EActionState.eReady;
                this.startTime = Time.time;
                isDefense = false;
            }
            else
            {
                base.state = EActionState.eDone;
                this.startTime = 0;
                if (this.isDefense)
                {
                    SendPlayerFightStateChange(EFightState.eOffense);
                }
                this.isOnTheWay = false;
                isDefense = false;
            }
            base.OnEnable(flag);
        }

        public override void SetParameter(ActionParameterBase param)
        {
            this.param = (ActionSearchTargetParam) param;
        }

        public override void Update()
        {
            if (base.roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
            {
                RoleMonoHandler.MatchDebugID = base.roleCommonObj.roleMonoHandler.DebugID;
            }
            bool flag = false;
            switch (base.state)
            {
                case EActionState.eReady:
                    {
                        // The recursive call runs the eRunning search in this same update.
                        base.state = EActionState.eRunning;
                        this.Update();
                    }
                    break;

                case EActionState.eRunning:
                    {
                        ZensaRix.Util.Logger.Assert(this.param.searchType != ActionSearchTargetParam.EType.eNone, string.Empty);
                        // On a miss the state stays eRunning and the search repeats on the next
                        // update.
                        if (this.param.searchType == ActionSearchTargetParam.EType.eLegion)
                        {
                            flag = this.RequireTargetLegion();
                            if (flag)
                            {
                                base.state = EActionState.eDone;
                            }
                        }
                        else if (this.param.searchType == ActionSearchTargetParam.EType.eDefenseHome)
                        {
                            // Defend-home: a miss triggers the throttled cure attempt.
                            flag = this.RequireTargetByBuilding();
                            if (flag)
                            {
                                base.state = EActionState.eDone;
                            }
                            else
                            {
                                this.RequireBuildingCure();
                            }
                        }
                        else if (this.param.searchType == ActionSearchTargetParam.EType.eSoldier)
                        {
                            flag = this.RequireTarget();
                            if (flag)
                            {
                                // Soldier searches recurse once more, so the completion handler
                                // fires in the same update as the hit.
                                base.state = EActionState.eDone;
                                this.Update();
                            }
                        }
                        else if (this.param.searchType == ActionSearchTargetParam.EType.eTeam)
                        {
                            flag = this.RequireTargetTeam();
                            if (flag)
                            {
                                base.state = EActionState.eDone;
                            }
                        }
                        else if (this.param.searchType == ActionSearchTargetParam.EType.eDefenseEnemyTeam)
                        {
                            flag = this.RequireDefenseTargetTeam();
                            if (flag)
                            {
                                base.state = EActionState.eDone;
                            }
                            else if (base.roleCommonObj.brain.IsFlag() == EFlagType.eTeam)
                            {
                                Vector3 birthPos = base.roleCommonObj.thisActor.GetBirthPosition();
                                birthPos.y = base.roleCommonObj.thisActor.GetPosition().y;
                                if (birthPos != base.roleCommonObj.thisActor.GetPosition())
                                {
                                    if (this.isOnTheWay == false)
                                        this.isOnTheWay = true;
                                }
                                else if (this.isOnTheWay == true)
                                {
                                    this.isOnTheWay = false;
                                    BrainFlagBase brain = (BrainFlagBase)(base.roleCommonObj.brain);
                                    brain.DispatchCmd("Idle", null, false);
                                }
                            }
                        }
                        else if (this.param.searchType == ActionSearchTargetParam.EType.eSearchForPos)
                        {
                            flag = this.RequireTargetWithoutAddEngage();
                            if (flag)
                            {
                                base.state = EActionState.eDone;
                            }
                        }
                        else if (this.param.searchType == ActionSearchTargetParam.EType.eDefenseEnemyLegion)
                        {
                            flag = this.RequireDefenseEnemyLegion();
                            if (flag)
                            {
                                base.state = EActionState.eDone;
                            }
                        }
                    }
                    break;

                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    // Clearing isOnTheWay keeps a later run from sending a stale Idle command.
                    this.isOnTheWay = false;
                    base.InvokeActionCompleteHandler();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// The brain must return a list, even an empty one, since Count is read directly. A hit
        /// stores the first actor as the current target, along with the full list and the flag; a
        /// miss clears all three so no stale target survives.
        /// </summary>
        private bool RequireTarget()
        {
            bool flag = false;
            ITargetFlag pOutFlag = null;
            List<ITargetActor> outTargetList = null;
            base.roleCommonObj.brain.RequireTarget(out outTargetList, out pOutFlag);
            if (outTargetList.Count > 0)
            {
                base.roleCommonObj.targetActor = outTargetList[0];
                base.roleCommonObj.targetActorList = outTargetList;
                base.roleCommonObj.targetFlag = pOutFlag;
                flag = true;
            }
            else
            {
                base.roleCommonObj.targetActor = null;
                base.roleCommonObj.targetActorList = null;
                base.roleCommonObj.targetFlag = null;
            }
            return flag;
        }

        /// <summary>
        /// Uses the brain's RequireTargetTeamWithoutAddEngage query and writes the found flag, or
        /// null, to targetFlag.
        /// </summary>
        private bool RequireTargetWithoutAddEngage()
        {
            bool flag = false;
            ITargetFlag pOutFlag = null;
            base.roleCommonObj.brain.RequireTargetTeamWithoutAddEngage(out pOutFlag);
            if (pOutFlag != null)
            {
                base.roleCommonObj.targetFlag = pOutFlag;
                flag = true;
            }
            else
            {
                base.roleCommonObj.targetFlag = null;
            }
            return flag;
        }

        /// <summary>
        /// Reports only whether the brain found a flag; roleCommonObj.targetFlag is left unchanged.
        /// </summary>
        private bool RequireDefenseEnemyLegion()
        {
            bool flag = false;
            ITargetFlag pOutFlag = null;
            base.roleCommonObj.brain.RequireDefenseTargetLegion(out pOutFlag);
            if (pOutFlag != null)
            {
                flag = true;
            }
            return flag;
        }

        private bool RequireTargetTeam()
        {
            bool flag = false;
            ITargetFlag pOutFlag = null;
            base.roleCommonObj.brain.RequireTargetTeam(out pOutFlag);
            if (pOutFlag != null)
            {
                base.roleCommonObj.targetFlag = pOutFlag;
                flag = true;
            }
            else
            {
                base.roleCommonObj.targetFlag = null;
            }
            return flag;
        }

        /// <summary>
        /// Stores the defended team's flag in targetFlag, or clears it, and returns whether one was
        /// found.
        /// </summary>
        public bool RequireDefenseTargetTeam()
        {
            bool flag = false;
            ITargetFlag pOutFlag = null;
            base.roleCommonObj.brain.RequireDefenseTargetTeam(out pOutFlag);
            if (pOutFlag != null)
            {
                base.roleCommonObj.targetFlag = pOutFlag;
                flag = true;
            }
            else
            {
                base.roleCommonObj.targetFlag = null;
            }
            return flag;
        }

        /// <summary>
        /// The brain is cast to BrainLegionBase, which throws if it is another brain type, and
        /// cached for fight-state events. Only the first miss switches the legion to defense. The
        /// found flag is not stored in roleCommonObj.
        /// </summary>
        public bool RequireTargetLegion()
        {
            bool flag = false;
            BrainLegionBase brain = (BrainLegionBase) base.roleCommonObj.brain;
            legionBrain = brain;
            ITargetFlag outFlag = null;
            if (brain != null)
            {
                brain.SearchTarget(out outFlag);
                if(outFlag != null)
                {
                    flag = true;
                }
                else if (!this.isDefense)
                {
                    this.isDefense = true;
                    this.SendPlayerFightStateChange(EFightState.eDefense);
                }
            }
            return flag;
        }

        /// <summary>
        /// Searches around the home building first. On a miss, BackToDefensePos decides whether the
        /// legion has strayed. If it has, the legion is sent back once and reported as offense.
        /// Otherwise a general search runs, any return walk is closed with Idle, and defense is
        /// reported. The result is true only for a building hit or a fallback hit.
        /// </summary>
        public bool RequireTargetByBuilding()
        {
            bool flag = false;
            legionBrain = (BrainLegionBase)(base.roleCommonObj.brain);
            if (null != legionBrain)
            {
                ITargetFlag outFlag;
                legionBrain.SearchTargetByBuilding(out outFlag);
                if (null != outFlag)
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                    // 留兵保卫基地模式 追踪敌人过远则回归到基地巡逻
                    Vector3 pos = MathUtil.Vector3zero;
                    if (legionBrain.BackToDefensePos(ref pos))
                    {
                        if (!this.isOnTheWay)
                        {
                            // SetTargetPos also sets isOnTheWay, so this return is issued once
                            // until isOnTheWay is cleared.
                            this.SetTargetPos(pos);
                            legionBrain.DispatchCmd("FollowLegionOnlyPos", null, false);
                            isOnTheWay = true;
                            this.isDefense = false;
                            SendPlayerFightStateChange(EFightState.eOffense);
                        }
                    }
                    else
                    {
                        legionBrain.SearchTarget(out outFlag);
                        if (this.isOnTheWay == true)
                        {
                            this.isOnTheWay = false;
                            legionBrain.DispatchCmd("Idle", null, false);
                        }
                        if (!this.isDefense)
                        {
                            this.isDefense = true;
                            this.SendPlayerFightStateChange(EFightState.eDefense);
                        }
                        // A fallback hit counts as success even though defense was just reported.
                        if (null != outFlag)
                        {
                            flag = true;
                        }
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Runs the return logic without searching. A dead actor, or one already on the way, gets
        /// no new command. When no return is needed, any return walk ends with Idle and defense is
        /// reported once.
        /// </summary>
        public void BackToDefensePos()
        {
            if (base.roleCommonObj.brain != null)
            {
                legionBrain = (BrainLegionBase)(base.roleCommonObj.brain);
                Vector3 pos = MathUtil.Vector3zero;
                if (legionBrain.BackToDefensePos(ref pos))
                {
                    if (this.isOnTheWay || !base.roleCommonObj.thisActor.IsAlive())
                        return;
                    this.isOnTheWay = true;
                    this.SetTargetPos(pos);
                    legionBrain.DispatchCmd("FollowLegionOnlyPos", null, false);
                    this.SendPlayerFightStateChange(EFightState.eOffense);
                }
                else
                {
                    if (this.isOnTheWay == true)
                    {
                        this.isOnTheWay = false;
                        legionBrain.DispatchCmd("Idle", null, false);
                    }
                    if (this.isDefense == false)
                    {
                        this.isDefense = true;
                        this.SendPlayerFightStateChange(EFightState.eDefense);
                    }
                }
            }
        }

        /// <summary>
        /// Only player side A legions that have a team and an OurLegion raise
        /// Event_LegionChangeFightState, tagged with the team's LegionId.
        /// </summary>
        void SendPlayerFightStateChange(EFightState state)
        {
            if ((roleCommonParam != null) &&(roleCommonParam.playerSide == Welvavex.Logic.CoDef.EPlayerSide.ePlayerA))
            {
                if ((legionBrain != null) && (legionBrain.GetOurTeam() != null) && (legionBrain.GetOurTeam().OurLegion != null))
                {
                    IEventFactory.GetInstance().SendEvent(new Event_LegionChangeFightState(Welvavex.Logic.CoDef.EPlayerSide.ePlayerA, legionBrain.GetOurTeam().LegionId, state));
                    return;
                }
            }
        }

        /// <summary>
        /// Routes through SetGridDestination with a 0.1 stopping distance, and always marks the
        /// legion as on the way.
        /// </summary>
        private void SetTargetPos(Vector3 targetPos)
        {
            base.roleCommonObj.SetNavMeshSpeed(base.roleCommonParam.property.moveSpeed);
            base.roleCommonObj.SetGridDestination(targetPos, 0);
            base.roleCommonObj.navAgent.stoppingDistance = 0.1f;
            this.isOnTheWay = true;
        }
    }
}
