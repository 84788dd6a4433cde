/*
 * Drives a role toward an attack spot beside roleCommonObj.targetActor and keeps that spot moving
 * with the target. Behaviour depends on the ActionTraceMoveParam mode: eLongRang ends the chase
 * once the target is inside the reach widened by its radius, and ePassive limits the requested
 * attack range to the current gap. eReady computes the spot with the target's GetOnAttackPosition
 * and starts the nav agent. eRunning re-aims as the target moves and ends on arrival, on a partial
 * path or when the target dies. The final branch stops the agent, plays idle and hands off to the
 * replay loop or the completion handler.
 */
namespace Welvavex.Logic.Role.Brain.State.Action
{
    using System;
    using UnityEngine;
    using ZensaRix.Util;
    using Welvavex.Logic.Role.Anim;

    public class ActionTraceMoveNew : ActionBase
    {
        /// <summary>
        /// Starts at max_attack_scope on each enable; eReady adds the target's radius.
        /// </summary>
        private float catchupRadiusMax;
        private float catchupRadiusMin;
        /// <summary>
        /// Set on the first destination so eMoveStart plays once; checked at finish before sending
        /// eOnlyIdle.
        /// </summary>
        private bool isMoving;
        private ActionTraceMoveParam param;
        private ITargetActor targetActor;
        private Vector3 offset = MathUtil.Vector3zero;
        private Vector3 lastTargetPos = MathUtil.Vector3zero;
        /// <summary>
        /// Where the target stood when the chase started.
        /// </summary>
        private Vector3 targetPosRec = MathUtil.Vector3zero;
        private Vector3 onAttackPosTargetPos = MathUtil.Vector3zero;

        public ActionTraceMoveNew()
        {
        }

        /// <summary>
        /// Because eReady adds the target radius, the radii are reset from the properties on each
        /// enable so they do not grow across runs.
        /// </summary>
        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                base.state = EActionState.eReady;
                this.catchupRadiusMin = base.roleCommonParam.property.min_attack_scope;
                this.catchupRadiusMax = base.roleCommonParam.property.max_attack_scope;
            }
            else
            {
                base.state = EActionState.eDone;
            }
            base.OnEnable(flag);
        }

        public override void SetParameter(ActionParameterBase param)
        {
            this.param = (ActionTraceMoveParam)param;
        }

        /// <summary>
        /// Any height difference is dropped, so the agent is sent to a point level with the role.
        /// </summary>
        private void SetTargetPos(Vector3 targetPos)
        {
            Vector3 pos = base.roleCommonObj.go.transform.position;
            if (targetPos.y != pos.y)
            {
                targetPos.y = pos.y;
            }
            base.roleCommonObj.SetNavMeshSpeed(base.roleCommonParam.property.moveSpeed);
            base.roleCommonObj.SetNavDestination(targetPos);
            base.roleCommonObj.navAgent.stoppingDistance = 0f;
            if (!this.isMoving)
            {
                this.isMoving = true;
                base.SendMessage(EPlayAnimType.eMoveStart, -1, null);
            }
        }

        public override void Update()
        {
            if (base.roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
            {
                RoleMonoHandler.MatchDebugID = base.roleCommonObj.roleMonoHandler.DebugID;
            }
            switch (base.state)
            {
                case EActionState.eReady:
                    this.targetActor = base.roleCommonObj.targetActor;
                    if ((this.targetActor != null) && this.targetActor.IsAlive())
                    {
                        // With max_attack_scope 4 and target radius 1, catchupRadiusMax is 5, so a
                        // long-range role standing 4.8 away ends at once and never moves.
                        this.catchupRadiusMax += this.targetActor.GetRadius();
                        this.catchupRadiusMin += this.targetActor.GetRadius();
                        this.targetPosRec = this.targetActor.GetPosition();
                        if ((param.traceAttackType == ActionTraceMoveParam.EType.eLongRang) && (this.catchupRadiusMax >= Vector3.Distance(this.targetPosRec, base.roleCommonObj.thisActor.GetPosition())))
                        {
                            base.state = EActionState.eDone;
                            base.SetUpdateFreq(1);
                            break;
                        }
                        float property = base.roleCommonParam.property.max_attack_scope;
                        float f = Vector3.Distance(base.roleCommonObj.thisActor.GetPosition(), this.targetPosRec);
                        if (param.traceAttackType == ActionTraceMoveParam.EType.ePassive)
                        {
                            // In passive mode the range handed on is min(max_attack_scope,
                            // distance): scope 2 at distance 5 stays 2, while a distance of 1.2
                            // gives 1.2.
                            property = base.roleCommonParam.property.max_attack_scope < f ? base.roleCommonParam.property.max_attack_scope : f;
                        }
                        this.onAttackPosTargetPos = this.targetActor.GetOnAttackPosition(base.roleCommonObj.thisActor, base.roleCommonObj.centerFlag, base.roleCommonObj.thisActor.GetPosition(), property, base.roleCommonParam.radius, f) + this.offset;
                        this.lastTargetPos = this.onAttackPosTargetPos;
                        this.SetTargetPos(this.onAttackPosTargetPos);
                        base.state = EActionState.eRunning;
                        // After the first destination the action asks the base for update
                        // frequency 5; the finishing paths call SetUpdateFreq(1).
                        base.SetUpdateFreq(5);
                    }
                    else
                    {
                        base.state = EActionState.eDone;
                    }
                    break;

                case EActionState.eRunning:
                    if (this.targetActor != null && this.targetActor.IsAlive())
                    {
                        // Arrival needs a complete path with no more than 0.1 remaining. A partial
                        // path ends the chase because the spot cannot be fully reached.
                        if (base.roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathComplete && (base.roleCommonObj.navAgent.remainingDistance <= 0.1f))
                        {
                            base.state = EActionState.eDone;
                            base.SetUpdateFreq(1);
                        }
                        else if (base.roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathPartial)
                        {
                            base.state = EActionState.eDone;
                            base.SetUpdateFreq(1);
                        }
                        else
                        {
                            Vector3 position = this.targetActor.GetPosition();
                            // The destination follows the target's total movement since start:
                            // spot (0,0,3), start (0,0,5) and target now at (2,0,5) give (2,0,3).
                            if (this.targetPosRec != position)
                            {
                                this.lastTargetPos = (this.onAttackPosTargetPos + position) - this.targetPosRec;
                                this.SetTargetPos(this.lastTargetPos);
                            }
                            // A long-range role also stops once the moving target comes within
                            // catchupRadiusMax.
                            if ((param.traceAttackType == ActionTraceMoveParam.EType.eLongRang) && (this.catchupRadiusMax >= Vector3.Distance(position, base.roleCommonObj.thisActor.GetPosition())))
                            {
                                base.state = EActionState.eDone;
                                base.SetUpdateFreq(1);
                            }
                        }
                    }
                    else
                    {
                        // A target that died or was cleared ends the chase.
                        base.state = EActionState.eDone;
                    }
                    break;

                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    if (this.isMoving)
                    {
                        this.isMoving = false;
                        base.SendMessage(EPlayAnimType.eOnlyIdle, -1, null);
                    }
                    // The agent is always stopped, even when no move was started.
                    base.roleCommonObj.thisActor.StopNavMeshAgent();
                    if (base.is_replay)
                    {
                        base.roleCommonObj.roleMonoHandler.DetachUpdate(new RoleMonoHandler.UpdateFunc(this.Update));
                    }
                    else
                    {
                        base.InvokeActionCompleteHandler();
                    }
                    break;

                default:
                    break;
            }
        }

        private void SetNavAgentSpeed()
        {
        }
    }
}
