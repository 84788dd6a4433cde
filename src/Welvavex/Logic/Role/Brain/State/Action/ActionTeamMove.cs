/*
 * Keeps a soldier at its formation slot around its center flag while that flag lives. The first
 * update reads the center flag and the soldier's relative position. Each later update rotates that
 * offset by the flag's yaw in turnAround, adds it to the flag position and passes the result to
 * SetTargetPos. SetTargetPos sets soldierMoveType to eNoneNavMesh, so the soldier is placed
 * directly on the slot and turned to the flag's facing rather than pathed. On finish the team
 * callback receives "Ready", the idle animation plays and the agent stops.
 */
namespace Welvavex.Logic.Role.Brain.State.Action
{
    using System;
    using UnityEngine;
    using ZensaRix.Util;
    using Welvavex.Logic.Role.Anim;

    public class ActionTeamMove : ActionBase
    {
        public float catchupRadiusMax;
        public float catchupRadiusMin;
        private ITargetFlag centerFlag;
        private bool isMoving;
        /// <summary>
        /// Current slot offset from the center flag: the raw relative position on the first update,
        /// the yaw-rotated one afterwards.
        /// </summary>
        private Vector3 offset = MathUtil.Vector3zero;
        private Quaternion offsetQua = Quaternion.identity;
        /// <summary>
        /// Slot position relative to the flag, read at start; it is rotated afresh on every update,
        /// not accumulated.
        /// </summary>
        private Vector3 relaInForm = MathUtil.Vector3zero;
        private Vector3 newOffset = MathUtil.Vector3zero;

        /// <summary>
        /// Set to eWithNavMesh in eReady but overwritten with eNoneNavMesh in SetTargetPos before
        /// it is read.
        /// </summary>
        ESoldierMoveType soldierMoveType = ESoldierMoveType.eNoneNavMesh;

        public ActionTeamMove()
        {
        }

        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                base.SetUpdateFreq(1);
                base.state = EActionState.eReady;
            }
            else
            {
                base.state = EActionState.eDone;
            }
            base.OnEnable(flag);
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
                    soldierMoveType = ESoldierMoveType.eWithNavMesh;
                    this.centerFlag = base.roleCommonObj.thisActor.GetCenterFlag();
                    this.relaInForm = base.roleCommonObj.thisActor.GetRelativePosition();
                    // Without a flag object there is no slot to follow, so the action ends at
                    // once.
                    if ((this.centerFlag != null) && (null != this.centerFlag.GetGameObject()))
                    {
                        // The first target uses the unrotated offset; rotation by the flag's yaw
                        // starts on the next update.
                        this.offset = this.relaInForm;
                        Vector3 targetPos = this.GetTargetPos();
                        this.SetTargetPos(targetPos);
                        base.state = EActionState.eRunning;
                        base.SetUpdateFreq(1);
                    }
                    else
                    {
                        base.state = EActionState.eDone;
                    }
                    break;

                case EActionState.eRunning:
                    // Following stops when the flag dies or its GameObject is gone.
                    if ((this.centerFlag != null) && ((this.centerFlag.IsAlive() && (null != this.centerFlag.GetGameObject()))))
                    {
                        this.offset = this.turnAround(this.relaInForm);
                        Vector3 pos = this.GetTargetPos();
                        this.SetTargetPos(pos);
                    }
                    else
                    {
                        base.state = EActionState.eDone;
                    }
                    break;

                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    base.SetUpdateFreq(1);
                    // The team is told this soldier is "Ready" through its callback, with the
                    // actor and its ID.
                    if (!(base.roleCommonObj.thisActor == null || base.roleCommonObj.thisActor.callBackToTeamCb == null))
                    {
                        base.roleCommonObj.thisActor.callBackToTeamCb("Ready", base.roleCommonObj.thisActor, base.roleCommonObj.thisActor.GetID() );
                    }
                    if (this.isMoving)
                    {
                        this.isMoving = false;
                        base.SendMessage(EPlayAnimType.eOnlyIdle, -1, null);
                    }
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

        private Vector3 GetTargetPos()
        {
            return this.centerFlag.GetPosition() + this.offset;
        }

        /// <summary>
        /// Only yaw is kept: pitch and roll are zeroed and GetNearRotate adjusts the yaw before the
        /// offset is rotated. For example, if the yaw stays at 90 degrees, offset (1,0,0) becomes
        /// (0,0,-1).
        /// </summary>
        private Vector3 turnAround(Vector3 offset)
        {
            this.offsetQua = this.centerFlag.GetGameObject().transform.rotation;
            Vector3 eulerAngles = this.offsetQua.eulerAngles;
            eulerAngles.x = 0.0f;
            eulerAngles.z = 0.0f;
            MathUtil.GetNearRotate(ref eulerAngles);
            this.offsetQua.eulerAngles = eulerAngles;
            this.newOffset = this.offsetQua * offset;
            return this.newOffset;
        }

        private void UpdateSoldierMoveState(Vector3 targetPos)
        {
        }

        /// <summary>
        /// The switch always reaches SetTargetPos_NoneNavMesh, because the move type is set just
        /// before it.
        /// </summary>
        private void SetTargetPos(Vector3 targetPos)
        {
            UpdateSoldierMoveState(targetPos);
            soldierMoveType = ESoldierMoveType.eNoneNavMesh;
            switch (soldierMoveType)
            {
                case ESoldierMoveType.eNoneNavMesh:
                    SetTargetPos_NoneNavMesh(targetPos);
                    break;
                case ESoldierMoveType.eWithNavMesh:
                    SetTargetPos_NavMesh(targetPos);
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Targets above the soldier are lowered to its height; lower targets keep their y.
        /// eMoveStart is resent whenever the base reports it is not playing, so a finished start
        /// clip starts again.
        /// </summary>
        void SetTargetPos_NavMesh(Vector3 targetPos)
        {
            Vector3 pos = base.roleCommonObj.go.transform.position;
            if (targetPos.y > pos.y)
            {
                targetPos.y = pos.y;
            }
            base.roleCommonObj.SetNavMeshSpeed(base.roleCommonParam.property.moveSpeed);
            base.roleCommonObj.SetNavDestination(targetPos);
            
            base.roleCommonObj.navAgent.stoppingDistance = 0f;
            if (!this.isMoving || !base.IsPlaying(EPlayAnimType.eMoveStart))
            {
                this.isMoving = true;
                base.SendMessage(EPlayAnimType.eMoveStart, -1, null);
            }
        }

        void SetTargetPos_NoneNavMesh(Vector3 targetPos)
        {
            targetPos.y = base.roleCommonObj.go.transform.position.y;

            // Zero nav speed keeps the agent from moving the soldier while the transform is set
            // directly.
            if (null != base.roleCommonObj.navAgent)
            {
                base.roleCommonObj.SetNavMeshSpeed(0);
            }

            Transform t = base.roleCommonObj.go.transform;
            Transform tc = this.centerFlag.GetGameObject().transform;

            // The soldier snaps straight to the slot each update and takes the flag's rotation, so
            // it faces the same way as the flag.
            t.position = targetPos;
            if (!t.eulerAngles.Equals(tc.eulerAngles))
            {
                t.eulerAngles = tc.eulerAngles;
            }
            if (!this.isMoving || !base.IsPlaying(EPlayAnimType.eMoveStart))
            {
                this.isMoving = true;
                base.SendMessage(EPlayAnimType.eMoveStart, -1, null);
            }
        }

        /// <summary>
        /// Sets the configured move speed only when the role and its nav agent exist.
        /// </summary>
        private void SetNavAgentSpeed()
        {
            bool flag = (base.roleCommonObj != null) && (null != base.roleCommonObj.navAgent);
            if (flag)
            {
                base.roleCommonObj.SetNavMeshSpeed(base.roleCommonParam.property.moveSpeed);
            }
        }
    }
}
