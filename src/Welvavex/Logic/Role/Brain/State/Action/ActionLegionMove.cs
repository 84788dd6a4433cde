/*
 * Keeps a role following its legion's center flag. eReady reads the center flag through the flag
 * brain's OurLegion, faces it, dispatches "FollowFlagOnlyPos" or "FollowFlag" by param.moveType,
 * and sets the first destination. eRunning re-aims at the flag's position plus offset on every
 * Update. It has no arrival test, so it continues until OnEnable(false) sets eDone or the state is
 * changed elsewhere. Non-hero roles path there through the nav agent at the flag's move speed.
 * Hero roles are placed on the point directly and take the flag's rotation.
 */
using UnityEngine;
using ZensaRix.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role.Anim;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 编队跟随移动
    /// </summary>
    public class ActionLegionMove : ActionBase
    {
        public float catchupRadiusMin;

        public float catchupRadiusMax; //过捕获范围后进行一次跟队
        /// <summary>
        /// 跟队最大值*1.x  小于1.x可文字脱队 大于1.X 纯物理脱队
        /// </summary>
        public float catchupRadiusMax2 = 1.0f;

        /// <summary>
        /// Set by the first SetTargetPos and cleared in eDone, so eMoveStart and the closing idle
        /// are each sent once per move.
        /// </summary>
        private bool isMoving;

        /// <summary>
        /// Read from the legion in eReady; eRunning keeps using this reference without re-reading
        /// it.
        /// </summary>
        private ITargetFlag centerFlag;


        private BrainFlagBase brain;


        private ActionFlagMoveParam param;

        private Vector3 offset = MathUtil.Vector3zero;

        private Vector3 newOffset = MathUtil.Vector3zero;

        private Quaternion offsetQua = Quaternion.identity;
        /// <summary>
        /// Sets the parameter.
        /// </summary>
        /// <param name="param">Parameter.</param>
        public override void SetParameter(ActionParameterBase param)
        {
            // A direct cast; any other parameter type throws.
            this.param = (ActionFlagMoveParam)param;

        }

        /// <summary>
        /// Ons the enable.
        /// </summary>
        /// <param name="flag">If set to <c>true</c> flag.</param>
        public override void OnEnable(bool flag)
        {
      
            if (flag)
            {
                SetUpdateFreq(1);
                this.state = EActionState.eReady;

                // A direct cast; the role's brain must be a BrainFlagBase.
                brain = (BrainFlagBase)roleCommonObj.brain;

            }
            else
            {
                this.state = EActionState.eDone;
            }

            base.OnEnable(flag);
        }

        /// <summary>
        /// update the state of logic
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

                    // Looked up afresh each time eReady runs. A legion without a center flag ends
                    // the action at once.
                    this.centerFlag = this.brain.OurLegion.GetCenterFlag();

                    if (this.centerFlag != null)
                    {
                        Vector3 pos = centerFlag.GetPosition()+offset;

                        roleCommonObj.thisActor.SetTurnAround(pos - this.roleCommonObj.go.transform.position);

                        // eSimple dispatches "FollowFlagOnlyPos"; every other move type dispatches
                        // "FollowFlag".
                        if (param.moveType == ActionFlagMoveParam.EType.eSimple)
                        {
                            brain.DispatchCmd("FollowFlagOnlyPos", null);
                        }
                        else
                        {
                            brain.DispatchCmd("FollowFlag", null);
                           
                        }
                        this.SetTargetPos(pos);
                        SetUpdateFreq(1);
                        this.state = EActionState.eRunning;
                    }
                    else
                    {
                        this.state = EActionState.eDone;
                    }
                    break;

                #endregion eReady

                #region eRunning

                case EActionState.eRunning:
                    if (this.centerFlag != null)
                    {
                        // Re-sent on every running tick, so the destination follows the flag as it
                        // moves.
                        Vector3 pos = this.centerFlag.GetPosition() + offset;
                        this.SetTargetPos(pos);
                    }
                    else
                    {
                        this.state = EActionState.eDone;
                    }
                    break;

                #endregion eRunning

                #region eDone

                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    // The team callback receives "Ready" with the actor and its ID before the
                    // agent is stopped, and only when both the actor and the callback exist.
                    if (roleCommonObj.thisActor != null && roleCommonObj.thisActor.callBackToTeamCb != null)
                    {
                        roleCommonObj.thisActor.callBackToTeamCb("Ready", roleCommonObj.thisActor, roleCommonObj.thisActor.GetID());
                    }
                    if (this.isMoving)
                    {
                        this.isMoving = false;
                        SendMessage(EPlayAnimType.eIdle);
                    }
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

        private Vector3 turnAround(Vector3 offset)
        {
            offsetQua = centerFlag.GetGameObject().transform.rotation;
            Vector3 temp = offsetQua.eulerAngles;
            temp.x = 0;
            temp.z = 0;
            MathUtil.GetNearRotate(ref temp);
            offsetQua.eulerAngles = temp;
            newOffset = offsetQua * offset;
      
            return newOffset;
        }
        /// <summary>
        /// 开始奔跑
        /// </summary>
        /// <param name="targetPos">Target position.</param>
        private void SetTargetPos(Vector3 targetPos)
        {
            // The height is forced to a fixed constant, so every role following through this
            // action targets the same height, whatever the flag's height.
            targetPos.y = 10.73f; //固定值h所有人一致
            // Non-hero roles path to the point with zero stopping distance, at the flag's speed.
            if (!roleCommonParam.property.isHero)
            {
                roleCommonObj.navAgent.stoppingDistance = 0;
                SetNavAgentSpeed();
                roleCommonObj.SetNavDestination(targetPos);
            }
            else
            {
                // Hero roles skip pathing: the agent speed drops to 0, and the role is placed on
                // the point and given the flag's full rotation each tick.
                roleCommonObj.SetNavMeshSpeed(0);
                roleCommonObj.go.transform.position = targetPos;
               roleCommonObj.go.transform.rotation = centerFlag.GetGameObject().transform.rotation;
            }

            // The move-start animation is sent only on the first destination, not on each re-aim.
            if (!this.isMoving)
            {
                this.isMoving = true;
                SendMessage(EPlayAnimType.eMoveStart);
            }
        }

   
        /// <summary>
        /// 设置寻路速度
        /// </summary>
        private void SetNavAgentSpeed()
        {

            if (roleCommonObj != null && null != roleCommonObj.navAgent)
            {              
              // Uses the leader's speed instead of the role's own, so the follower matches the
              // flag's pace. For example, a flag moveSpeed of 4 gives an agent speed of 4.
              roleCommonObj.SetNavMeshSpeed(centerFlag.GetProperty().moveSpeed);
            }                    
        }

    }

}
