/*
 * Moves a role to roleCommonParam.targetPos, with ActionFlagMoveOnlyPosParam deciding whether the
 * role fights on arrival. eReady records and faces the target, sets a grid destination and
 * dispatches "FollowLegionOnlyPos". eRunning returns to eReady when targetPos changes; otherwise
 * it waits for a complete path with at most 0.1 remaining. eDone stops the agent and reports or
 * detaches, then starts a fight unless the type is eOnlyMove. Update and SetTargetPos share
 * lastTargetPos as the record of the last destination sent.
 */
using UnityEngine;
using ZensaRix.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role.Anim;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 移动参数
    /// </summary>
    public class ActionFlagMoveOnlyPosParam : ActionParameterBase
    {
        /// <summary>
        /// eNone, the default, makes the role fight after arriving; eOnlyMove ends the action
        /// without fighting.
        /// </summary>
        public enum EType
        {
            eNone,
            eOnlyMove,
        }

        public EType posMoveType = EType.eNone;
    }

    /// <summary>
    /// 同编队移动到目标点
    /// </summary>
    public class ActionFlagMoveOnlyPos : ActionBase
    {
        /// <summary>
        /// Set in OnEnable(true) by a direct cast. A null role brain stays null here, which is why
        /// eReady checks it before dispatching.
        /// </summary>
        private BrainLegionBase brain;
        private ActionFlagMoveOnlyPosParam param;
        /// <summary>
        /// Holds the last destination handed to SetTargetPos. eRunning compares it with the current
        /// targetPos to detect a retarget.
        /// </summary>
        private Vector3 lastTargetPos = MathUtil.Vector3zero; //上次发送目的地


        /// <summary>
        /// Initializes a new instance of the <see cref="Ld.Logic.Role.Brain.State.Action.ActionFlagMoveOnlyPos" /> class.
        /// </summary>
        public ActionFlagMoveOnlyPos()
            : base()
        {
        }

        /// <summary>
        /// Ons the enable.
        /// </summary>
        /// <param name="flag">If set to <c>true</c> flag.</param>
        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                // The cast throws if the role's brain is a non-legion brain.
                this.brain = (BrainLegionBase)this.roleCommonObj.brain;
                this.state = EActionState.eReady;
            }
            else
            {
                this.state = EActionState.eDone;
            }

            base.OnEnable(flag);
        }

        /// <summary>
        /// Sets the parameter.
        /// </summary>
        /// <param name="param">Parameter.</param>
        public override void SetParameter(ActionParameterBase param)
        {
            this.param = (ActionFlagMoveOnlyPosParam)param;
        }

        /// <summary>
        /// 每一帧自行刷新
        /// </summary>
        public override void Update()
        {
            if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
            {
                RoleMonoHandler.MatchDebugID = roleCommonObj.roleMonoHandler.DebugID;
            }

            switch (this.state)
            {
                #region eReady

                case EActionState.eReady:
                    // Sets frequency 5 for the running phase that follows this setup tick.
                    SetUpdateFreq(5);
                    Vector3 pos = this.roleCommonParam.targetPos;
                    this.lastTargetPos = pos;
                    roleCommonObj.thisActor.SetTurnAround(pos - roleCommonObj.go.transform.position);
                    this.SetTargetPos(pos);

                    if (this.brain != null)
                    {
                        brain.DispatchCmd("FollowLegionOnlyPos", null);
                    }

                    this.state = EActionState.eRunning;

                    break;

                #endregion eReady

                #region eRunning

                case EActionState.eRunning:
                    // If the actor is missing or dead, the state is left at eRunning and nothing
                    // happens this tick.
                    if (this.roleCommonObj.thisActor != null && this.roleCommonObj.thisActor.IsAlive())
                    {
                        Vector3 targetPos = this.roleCommonParam.targetPos;
                        // A changed target restarts the whole setup, including the facing, the
                        // destination and the follow command. For example, moving the target from
                        // (0,0,0) to (5,0,0) no longer matches lastTargetPos, so the next tick
                        // runs eReady.
                        if (this.lastTargetPos != targetPos)
                        {
                            this.state = EActionState.eReady;
                            return;
                        }
                        targetPos.y = this.roleCommonObj.thisActor.GetPosition().y;
                        // Arrival needs the agent, a complete path and a remaining distance of at
                        // most 0.1. No grid-node check is made.
                        if (null != this.roleCommonObj.navAgent && this.roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathComplete && this.roleCommonObj.navAgent.remainingDistance <= 0.1f) //目的地
                        {
                            state = EActionState.eDone;
                            SetUpdateFreq(1);
                        }
                        else
                        {
                            pos = this.roleCommonParam.targetPos;
                            // Re-sends the same target on every running tick that has not arrived.
                            this.SetTargetPos(pos);
                        }
                    }
                    break;

                #endregion eRunning

                #region eDone

                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    roleCommonObj.thisActor.StopNavMeshAgent();
                    if (is_replay)
                    {
                        roleCommonObj.roleMonoHandler.DetachUpdate(this.Update);
                    }
                    else
                    {
                        InvokeActionCompleteHandler();
                    }
                    // The fight starts after completion is reported or Update is detached, and
                    // only when the type is not eOnlyMove.
                    if (param.posMoveType != ActionFlagMoveOnlyPosParam.EType.eOnlyMove)
                    {
                        this.roleCommonObj.thisActor.Fight("Fight");
                    }

                    break;

                #endregion eDone
            }
        }

        /// <summary>
        /// 开始奔跑
        /// </summary>
        /// <param name="targetPos">Target position.</param>
        private void SetTargetPos(Vector3 targetPos)
        {
            // Applies the role's full move speed on every call, including the repeated calls from
            // eRunning.
            roleCommonObj.SetNavMeshSpeed(roleCommonParam.property.moveSpeed);

            if (null != this.roleCommonObj.navAgent && this.roleCommonObj.navAgent.enabled)
            {
                // Passes 0 as the second argument, unlike the flag-search move, which passes
                // max_attack_scope_grid. Frequency 5 is set only when the agent is enabled.
                this.roleCommonObj.SetGridDestination(targetPos, 0);
                SetUpdateFreq(5);
            }
            if (null != this.roleCommonObj.navAgent)
            {
                this.roleCommonObj.navAgent.stoppingDistance = 0;
            }
            // Updated even when the agent is null or disabled, so eRunning does not treat the
            // unsent target as a change.
            this.lastTargetPos = targetPos;
        }

        /// <summary>
        /// 移动结束后重设目标点位置
        /// </summary>
        [System.Obsolete]
        private void OnKnockMoveEnd()
        {
            this.SetTargetPos(this.roleCommonParam.targetPos);
        }

        [System.Obsolete]
        private bool OnKnockUpdate(Vector3 knockTargetPos, float knockRadius)
        {
            Vector3 targetPos = this.roleCommonParam.targetPos;
            Vector3 ourPos = this.roleCommonObj.thisActor.GetPosition();
            this.roleCommonObj.brain.knock.CalPosAfterOffser(ref knockTargetPos, ourPos, targetPos, this.roleCommonObj.thisActor.GetRadius() + knockRadius);
            knockTargetPos += ourPos;
            if (this.lastTargetPos != knockTargetPos)
            {
                this.SetTargetPos(knockTargetPos);
                SetUpdateFreq(10);
            }
            if (this.roleCommonObj.navAgent.remainingDistance <= 0.1f)
            { //距离达到要求，停止重设目标位置}
                this.roleCommonObj.brain.knock.knockType = 0;
                return false;
            }
            return true;
        }
    }
}
