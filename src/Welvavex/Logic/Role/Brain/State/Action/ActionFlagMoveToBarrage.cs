/*
 * Moves a role toward roleCommonParam.targetPos until it is within its maximum attack range, while
 * a flag brain can halt it on a collision check. eReady faces the target, sets a nav destination,
 * dispatches "FollowFlagOnlyPos" and enters eRunning. eRunning finishes once the remaining
 * distance is within max_attack_scope. Otherwise it asks SearchCollisionTeam and either stops in
 * place on a result of 2 or resumes and resends the destination. isMoving links the start and idle
 * animations across SetTargetPos, eRunning and eDone.
 */
using UnityEngine;
using ZensaRix.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 进攻目标振移动
    /// </summary>
    public class ActionFlagMoveToBarrage : ActionBase
    {
        #region variables

        /// <summary>
        /// Holds the last destination handed to the agent; eRunning resends only when targetPos
        /// differs from it or movement has stopped.
        /// </summary>
        private Vector3 lastTargetPos = MathUtil.Vector3zero; //上次发送目的地


        /// <summary>
        /// the brain of the role
        /// </summary>
        private BrainFlagBase brain;

        /// <summary>
        /// Cleared on a collision stop and in eDone, and set again by SetTargetPos.
        /// </summary>
        private bool isMoving;

        #endregion variables

        #region methods

        /// <summary>
        /// 指定点移动
        /// </summary>
        public ActionFlagMoveToBarrage()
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
                // A direct cast. Update then uses the brain in eReady, eRunning and eDone without
                // a null check.
                this.brain = (BrainFlagBase)roleCommonObj.brain;
                this.state = EActionState.eReady;
            }
            else
            {
                this.state = EActionState.eDone;
            }
            base.OnEnable(flag);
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
                    Vector3 pos = this.roleCommonParam.targetPos;
                    this.lastTargetPos = pos;
                    roleCommonObj.thisActor.SetTurnAround(this.roleCommonParam.targetPos - roleCommonObj.go.transform.position);
                    this.SetTargetPos(pos);
                    this.brain.DispatchCmd("FollowFlagOnlyPos", null);
                    this.state = EActionState.eRunning;
                    // The frequency is set after the move starts, so the first running check comes
                    // on the frequency-5 schedule.
                    SetUpdateFreq(5);
                    break;

                #endregion eReady

                #region eRunning

                case EActionState.eRunning:
                    // Finishes on range, not on the exact point. For example, with
                    // max_attack_scope 3, a remaining distance of 2.5 ends the move.
                    double atkDist = this.roleCommonParam.property.max_attack_scope;

                    if (this.roleCommonObj.navAgent.remainingDistance <= atkDist)
                    {
                        this.state = EActionState.eDone;
                        SetUpdateFreq(1);
                    }
                    else
                    {
                        // Only a result of 2 halts the role; every other value continues the move.
                        int res = this.brain.SearchCollisionTeam();

                        if (res == 2) //撞击
                        {
                            // Clearing isMoving on a collision stop means the next non-colliding
                            // tick resends the destination and plays eMoveStart again.
                            if (this.isMoving)
                            {
                                this.isMoving = false;
                                SendMessage(EPlayAnimType.eIdle);
                            }

                            roleCommonObj.thisActor.StopNavMeshAgent();
                            // While blocked, the check runs at frequency 20 rather than 5.
                            SetUpdateFreq(20);       
                        }
                        else
                        {
                            SetUpdateFreq(5);

                            // Resumes an agent that a collision tick stopped before any
                            // destination is resent.
                            this.roleCommonObj.navAgent.Resume();

                            pos = this.roleCommonParam.targetPos;

                            // The destination is resent when the target position has changed or movement restarts.
                            if (lastTargetPos != pos || !this.isMoving)
                            {
                                this.lastTargetPos = pos;
                                this.SetTargetPos(pos);
                            }
                        }
                    }

                    break;

                #endregion eRunning

                #region eDone

                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    if (this.isMoving)
                    {
                        this.isMoving = false;
                        SendMessage(EPlayAnimType.eIdle);
                    }
                    this.brain.ResetCenterFlagBStopMove();
                    roleCommonObj.thisActor.StopNavMeshAgent();
                    if (is_replay)
                    {
                        roleCommonObj.roleMonoHandler.DetachUpdate(this.Update);
                    }
                    else
                    {
                        InvokeActionCompleteHandler();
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
            roleCommonObj.SetNavMeshSpeed(roleCommonParam.property.moveSpeed);

            roleCommonObj.SetNavDestination(targetPos);
            // Zero stopping distance makes the agent head for the exact point; eRunning still ends
            // early once within attack range.
            roleCommonObj.navAgent.stoppingDistance = 0;

            // The move-start animation is played only when the role was not already moving.
            if (!this.isMoving)
            {
                this.isMoving = true;
                SendMessage(EPlayAnimType.eMoveStart);
            }
        }
        #endregion methods
    }
}
