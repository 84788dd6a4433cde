/*
 * Moves a role toward one navmesh destination chosen when the action starts, then waits for it to
 * arrive. OnEnable(true) sets the state to eReady. The first Update picks the destination from the
 * replay target position, the team target position, a small random step or a ready-to-fight spot,
 * and SetTargetPos drives the nav agent and the start animation. Later updates poll
 * remainingDistance until eDone. The finishing branch chooses the end animation from isMoving and
 * isReadyToFight, then detaches from the replay loop or reports completion.
 */
namespace Welvavex.Logic.Role.Brain.State.Action
{
    using System;
    using UnityEngine;
    using ZensaRix.Util;
    using Welvavex.Logic.Role.Anim;

    public class ActionMove : ActionBase
    {
        private ActionMoveParam param;
        /// <summary>
        /// Set by the first SetTargetPos call so eMoveStart is sent once per move; read at finish
        /// to decide whether an idle animation is needed.
        /// </summary>
        private bool isMoving = false;
        /// <summary>
        /// When true, the finish plays the eBeStatic pose instead of eIdle.
        /// </summary>
        private bool isReadyToFight = false;
        public ActionMove()
        {
        }

        /// <summary>
        /// Enabling restarts the state machine at eReady; disabling jumps to eDone so the next
        /// Update runs the finishing branch.
        /// </summary>
        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                base.state = EActionState.eReady;
            }
            else
            {
                base.state = EActionState.eDone;
            }
            base.OnEnable(flag);
        }

        public override void SetParameter(ActionParameterBase param)
        {
            this.param = (ActionMoveParam) param;
        }

        /// <summary>
        /// Stopping distance 0 makes the agent aim for the exact point, which the 0.2 arrival check
        /// in Update relies on.
        /// </summary>
        private void SetTargetPos(Vector3 targetPos)
        {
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
            switch (base.state)
            {
                case EActionState.eReady:
                    // Cleared here so a fresh run sends eMoveStart again.
                    this.isMoving = false;
                    base.state = EActionState.eRunning;
                    if (base.is_replay)
                    {
                        // In replay the stored target position is used only when a target actor
                        // exists; otherwise no destination is set.
                        if (base.roleCommonObj.targetActor != null)
                        {
                            this.SetTargetPos(base.roleCommonParam.targetPos);
                        }
                    }
                    else if (this.param.type == ActionMoveParam.EType.eTeamMove)
                    {
                        this.SetTargetPos(base.roleCommonParam.targetPos);
                    }
                    else if (this.param.type == ActionMoveParam.EType.eRandomMove)
                    {
                        // Random step: x and z are each drawn from -0.5 to 0.5 and added to the
                        // current position, e.g. (0.3, 0, -0.2) from (10, 0, 4) gives (10.3, 0,
                        // 3.8); y stays at the actor's height.
                        Vector3 vector = new Vector3();
                        vector.x = UnityEngine.Random.Range(-0.5f, 0.5f);
                        vector.z = UnityEngine.Random.Range(-0.5f, 0.5f);
                        vector += base.roleCommonObj.thisActor.GetPosition();
                        this.SetTargetPos(vector);
                    }
                    else
                    {
                        this.isReadyToFight = ActionMoveParam.EType.eReadyToFight == this.param.type;
                        if (this.isReadyToFight)
                        {
                            // The center flag's turn-around direction is rotated about the up axis
                            // by a random y between -60 and 60, then scaled by a random 0 to 3,
                            // e.g. direction (1,0,0), y 0 and offset 2 from (5,0,5) give (7,0,5).
                            Vector3 turnAround = base.roleCommonObj.centerFlag.GetTurnAround().normalized;
                            float y = UnityEngine.Random.Range(-60f, 60f);
                            float offset = UnityEngine.Random.Range(0f, 3f);
                            MathUtil.RotateAroundLocal(ref turnAround, Vector3.up, y);
                            Vector3 targetPos = (turnAround * offset) + base.roleCommonObj.thisActor.GetPosition();
                            this.SetTargetPos(targetPos);
                        }
                    }
                    base.SetUpdateFreq(5);
                    break;

                case EActionState.eRunning:
                    // Arrival is declared once the agent is within 0.2 of its destination.
                    if (base.roleCommonObj.navAgent.remainingDistance < 0.2f)
                    {
                        base.state = EActionState.eDone;
                    }
                    break;

                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    // Ready-to-fight always ends with eBeStatic, even if no move started;
                    // otherwise eIdle is sent only if movement had begun.
                    if (this.isMoving && !this.isReadyToFight)
                    {
                        this.isMoving = false;
                        base.SendMessage(EPlayAnimType.eIdle, -1, null);
                    }
                    else if (this.isReadyToFight)
                    {
                        this.isMoving = false;
                        base.SendMessage(EPlayAnimType.eBeStatic, -1, null);
                    }
                    // The agent is stopped and its path cleared so it does not keep drifting after
                    // the action ends.
                    base.roleCommonObj.thisActor.StopNavMeshAgent();
                    base.roleCommonObj.navAgent.ResetPath();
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
    }
}
