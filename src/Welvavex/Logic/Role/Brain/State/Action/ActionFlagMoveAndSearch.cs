/*
 * Runs a role toward the flag stored in roleCommonObj.targetFlag as a state machine driven by
 * Update. eReady reads the flag and starts the move. eRunning keeps re-aiming at the flag and
 * periodically asks the legion brain to search for targets. eDone, eFail and eStop stop the agent
 * and report completion. SetTargetPos, MoveStart and MoveEnd share the isMoving flag, which gates
 * the move-start animation and the legion move event. SetParameter must run before the first
 * Update, because both eReady and eRunning read param.moveType.
 */
using UnityEngine;
using ZensaRix.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 寻找目标振移动
    /// </summary>
    public class ActionFlagMoveAndSearch : ActionBase
    {
        #region variables

        /// <summary>
        /// Holds the flag position sampled when an eSimple move starts in eReady; it seeds
        /// targetPos.
        /// </summary>
        private Vector3 lastTargetPos = MathUtil.Vector3zero; //上次发送目的地
        /// <summary>
        /// Set from the flag each time eReady runs. eRunning turns the role toward this stored
        /// point, while SetTargetPos receives the flag's current position on every running tick.
        /// </summary>
        private Vector3 targetPos = MathUtil.Vector3zero;


        /// <summary>
        /// the brain of the role
        /// </summary>
        private BrainBase brain;

        /// <summary>
        /// Holds the role's brain, cast to BrainLegionBase in the eSimple branch of eReady. The
        /// cast throws InvalidCastException if the brain is another type. SearchOnMove reuses this
        /// field for its target searches.
        /// </summary>
        private BrainLegionBase legionBase;


        /// <summary>
        /// Becomes true on the first SetTargetPos and is cleared in eDone. It keeps eMoveStart from
        /// repeating each tick and lets MoveStart send the show event only when idle and MoveEnd
        /// send the hide event only when moving.
        /// </summary>
        private bool isMoving;

        /// <summary>
        /// Copied from roleCommonObj.targetFlag in eReady. eRunning falls to eDone as soon as it is
        /// null or no longer alive.
        /// </summary>
        private ITargetFlag targetFlag;

        private ActionFlagMoveParam param;


        /// <summary>
        /// Counts SearchOnMove calls. Because the test uses a post-increment, a search fires once
        /// the pre-increment value exceeds timeMax: with timeMax 5, the seventh call compares 6
        /// &gt; 5. In eSimple mode the counter then resets to 0.
        /// </summary>
        private int timeRec;
        private int timeMax=5;
        #endregion variables

        #region methods

        /// <summary>
        /// Initializes a new instance of the <see cref="Ld.Logic.Role.Brain.State.Action.ActionFlagMoveAndSearch" /> class.
        /// </summary>
        public ActionFlagMoveAndSearch()
            : base()
        {
        }

        /// <summary>
        /// Ons the enable.
        /// </summary>
        /// <param name="flag">If set to <c>true</c> flag.</param>
        public override void OnEnable(bool flag)
        {
            // Enabling restarts the machine at eReady. Disabling forces eDone and calls MoveEnd,
            // which only sends the hide event if a move is in progress.
            if (flag)
            {
                state = EActionState.eReady;
            }
            else
            {
                state = EActionState.eDone;

                this.MoveEnd();
            }
            base.OnEnable(flag);
        }

        /// <summary>
        /// Sets the parameter.
        /// </summary>
        /// <param name="param">Parameter.</param>
        public override void SetParameter(ActionParameterBase param)
        {
            // A direct cast, so passing any parameter type other than ActionFlagMoveParam throws.
            this.param = (ActionFlagMoveParam)param;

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
                case EActionState.eReady:
                    // Resets the update frequency to 1 for the setup tick; eSimple running ticks
                    // raise it to 5.
                    this.SetUpdateFreq(1);

                    targetFlag=roleCommonObj.targetFlag;

                    // A missing or dead flag ends the action immediately, without starting a move.
                    if (this.targetFlag != null && this.targetFlag.IsAlive())
                    {
                        // MoveStart runs before SetTargetPos sets isMoving. This lets the legion
                        // "display" event pass MoveStart's not-moving guard.
                        this.MoveStart();
             
                        targetPos = this.targetFlag.GetPosition();

                        // Only eSimple issues a destination, both here and in eRunning. For other
                        // move types this action sets no destination; it only watches for arrival
                        // and for the flag's death.
                        if (param.moveType == ActionFlagMoveParam.EType.eSimple)
                        {
                            legionBase = (BrainLegionBase)roleCommonObj.brain;
                            legionBase.DispatchCmd("FollowLegion", null);
                            lastTargetPos = this.targetFlag.GetPosition();
                            targetPos = lastTargetPos;
                            SetTargetPos(targetPos);
                        }

                        this.state = EActionState.eRunning;
                    }
                    else
                    {
                        this.state = EActionState.eDone;
                    }
                    break;
                #region eRunning

                case EActionState.eRunning:
                    if (this.targetFlag != null && this.targetFlag.IsAlive())
                    {
                        Vector3 flagPos = this.targetFlag.GetPosition();
                        flagPos.y = roleCommonObj.thisActor.GetPosition().y;
                        // Arrival needs all four conditions: the agent exists, its path is
                        // complete, the remaining distance is at most 0.1, and the actor stands on
                        // a grid node. If any one fails, the role keeps running.
                        if (null != roleCommonObj.navAgent && roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathComplete && roleCommonObj.navAgent.remainingDistance <= 0.1 && GridPathMapMono.IsReachGridNode(roleCommonObj.thisActor.GetPosition())) //目的地
                        {
                            this.state = EActionState.eDone;
                            SetUpdateFreq(1);
                        }
                        else
                        {
                            if (param.moveType == ActionFlagMoveParam.EType.eSimple)
                            {
                                // Faces the point stored in targetPos, not the flag's current
                                // position.
                                roleCommonObj.thisActor.SetTurnAround(this.targetPos - roleCommonObj.go.transform.position);

                                Vector3 pos = this.targetFlag.GetPosition();
                                // Re-sends the flag's current position on every running tick, so
                                // the destination follows a moving flag.
                                SetTargetPos(pos);

                                SetUpdateFreq(5);

                            }
                        }
                        // Runs on every running tick while the flag lives, including the tick that
                        // detects arrival. A successful search there switches the state back to
                        // eReady and overrides the eDone just set.
                        this.SearchOnMove();
                    }
                    else
                    {
                        SetUpdateFreq(1);
                        this.state = EActionState.eDone;
                    }
                    break;

                #endregion eRunning

                #region eDone

                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    // MoveEnd must run before isMoving is cleared, because it sends the hide event
                    // only while isMoving is true.
                    if (this.isMoving)
                    {
                        this.MoveEnd();
                        this.isMoving = false;
                        SendMessage(EPlayAnimType.eOnlyIdle);
                    }

                    if (null != roleCommonObj.brain)
                    {
                        roleCommonObj.brain.knock.ClearForwardRecord();
                    }

                    // The agent is stopped only when it exists and is enabled.
                    if (null != roleCommonObj.navAgent && roleCommonObj.navAgent.enabled)
                    {
                        roleCommonObj.thisActor.StopNavMeshAgent();
                    }
                    // In replay the action detaches its own Update instead of reporting
                    // completion. Otherwise the completion handler is invoked on every Update that
                    // reaches this state.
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
        /// 目的地是否可到达
        /// </summary>
        public bool TargetIsReachable(Vector3 mPos, Vector3 targetPos, float len)
        {
            // len is compared against the squared distance, so it acts as a squared length. For
            // example, points 3 apart give 9, which counts as reachable only when len is at least
            // 9.
            return (mPos - targetPos).sqrMagnitude <= len;
        }

        /// <summary>
        /// 开始奔跑
        /// </summary>
        private void SetTargetPos(Vector3 targetPos)
        {
   
            // eMoveAndUnite moves at half speed: a moveSpeed of 6 gives an agent speed of 3. Every
            // other type uses the full speed.
            if (param.moveType == ActionFlagMoveParam.EType.eMoveAndUnite)
            {
                roleCommonObj.SetNavMeshSpeed(roleCommonParam.property.moveSpeed / 2f);
            }
            else
            {
                roleCommonObj.SetNavMeshSpeed(roleCommonParam.property.moveSpeed);
            }

            // The height is overwritten with a fixed constant before the destination is passed on,
            // so the flag's own height is ignored.
            targetPos.y = 10.73f;
            if (null != roleCommonObj.navAgent && roleCommonObj.navAgent.enabled)
            {
                roleCommonObj.SetGridDestination(targetPos, this.roleCommonParam.property.max_attack_scope_grid);
            }

            // Runs even when the agent is disabled, and is skipped when navAgent is null.
            if (null != roleCommonObj.navAgent)
            {
                roleCommonObj.navAgent.stoppingDistance = 0;
            }
            // The move-start animation is sent only on the first destination of a move, not on
            // every re-aim.
            if (!this.isMoving)
            {
                this.isMoving = true;
                SendMessage(EPlayAnimType.eMoveStart);
            }
        }


        private void MoveStart()
        {
            // The event is sent only when not already moving. A null brain logs a warning and
            // sends nothing.
            if (!isMoving)
            {
                if (roleCommonObj.brain == null)
                {
                    Logger.LogWarning("roleCommonObj.brainis null!");
                    return;
                }
                Event_LegionNormalMove eventdata = new Event_LegionNormalMove();
                eventdata.display = true;
                eventdata.root = roleCommonObj.brain.OurLegion;

                // Broadcasts through the event factory singleton, with the role's own legion as
                // root and display set to true.
                ZensaRix.Event.IEventFactory.GetInstance().SendEvent(eventdata);
            }
        }

        private void MoveEnd()
        {
            // Mirrors MoveStart with display set to false. It does not clear isMoving; the caller
            // does that.
            if (isMoving)
            {
                if (roleCommonObj.brain == null)
                {
                    Logger.LogWarning("roleCommonObj.brainis null!");
                    return;
                }
                Event_LegionNormalMove eventdata = new Event_LegionNormalMove();
                eventdata.display = false;
                eventdata.root = roleCommonObj.brain.OurLegion;

                ZensaRix.Event.IEventFactory.GetInstance().SendEvent(eventdata);
            }
        }

        /// <summary>
        /// 移动结束后重设目标点位置
        /// </summary>
        [System.Obsolete]
        private void OnKnockMoveEnd()
        {
            if (this.targetFlag != null)
            {
                this.SetTargetPos(this.targetFlag.GetPosition());
            }
        }

        [System.Obsolete]
        private bool OnKnockUpdate(Vector3 knockTargetPos, float knockRadius)
        {
            if (null == this.targetFlag || !this.targetFlag.IsAlive())
            {
                if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
                {
                    Logger.LogMsg(" Debug222222222222222222222::::  ActionMoveAndSearch Done! ");
                }
                this.state = EActionState.eDone;
                return false;
            }
            if (null == this.roleCommonObj.navAgent)
            {
                return false;
            }
            Vector3 targetPos = this.targetFlag.GetPosition();
            Vector3 ourPos = this.roleCommonObj.thisActor.GetPosition();
            this.roleCommonObj.brain.knock.CalPosAfterOffser(ref knockTargetPos, ourPos, targetPos, this.roleCommonObj.thisActor.GetRadius() + knockRadius);
            knockTargetPos += ourPos;
            if (this.lastTargetPos != knockTargetPos)
            {
                this.SetTargetPos(knockTargetPos);
                this.lastTargetPos = knockTargetPos;
                this.SetUpdateFreq(10);
            }
            if (this.roleCommonObj.navAgent.remainingDistance <= 0.1f)
            { //距离达到要求}
                return false;
            }
            return true;
        }

        void SearchOnMove()
        {
            // The counter only advances on calls from eRunning, so the search interval is counted
            // in running ticks, which are spaced by the current update frequency.
            if (timeRec++ > timeMax)
            {

                if (param.moveType == ActionFlagMoveParam.EType.eSimple)
                {
                    timeRec = 0;
                    if (legionBase == null)
                        legionBase = (BrainLegionBase)brain;
                    // A successful search returns to eReady at frequency 1. The next tick then
                    // re-reads roleCommonObj.targetFlag and restarts the move toward it.
                    if (legionBase.SearchTargetOnMove())
                    {
                        SetUpdateFreq(1);
                        this.state = EActionState.eReady;
                    }
                }
            }
        }
        #endregion methods
    }
}
