/*
 * Brain action that places a role at its formation slot. When ready, it computes the slot from
 * either the legion position plus the team offset or the center flag plus the role's own offset.
 * It then moves the role there at its current height and marks running. One update later it is
 * done. On completion it switches to only-idle if it moved, stops the nav agent, and either
 * detaches its update during replay or reports completion.
 */
using System;
using UnityEngine;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionUnite : ActionBase
    {
        private bool isMoving;
        private ActionFlagTypeParam param;

        /// <summary>
        /// Offset last used to compute the slot.
        /// </summary>
        private Vector3 relaInForm = Vector3.zero; // StateValueParam

        public ActionUnite()
        {
        }

        public override void SetParameter(ActionParameterBase param)
        {
            // Must be an ActionFlagTypeParam, because Update reads flagType. Any other type throws
            // InvalidCastException here.
            this.param = (ActionFlagTypeParam) param;
        }


        public override void OnEnable(bool flag)
        {
            // Enabling restarts from Ready. Disabling marks Done so the next Update runs the
            // completion steps.
            if (flag)
            {
                state = EActionState.eReady;
            }
            else
            {
                state = EActionState.eDone;
            }
            base.OnEnable(flag);
        }
        public override void Update()
        {
            switch (state)
            {
                case EActionState.eReady:
                    Vector3 tarPos = Vector3.zero;
                    // eLegion positions relative to the legion using the team's offset. Any other
                    // flag type positions relative to the role's center flag using the role's own
                    // offset.
                    if (param.flagType == ActionFlagTypeParam.EType.eLegion)
                    {
                        relaInForm = roleCommonObj.brain.GetOurTeam().RelaInLegion;
                        tarPos = roleCommonObj.brain.OurLegion.GetPosition() + relaInForm;
                    }
                    else
                    {
                        relaInForm = roleCommonParam.relaPosInForm;
                        tarPos = roleCommonObj.centerFlag.GetPosition() + relaInForm;
                    }
                    isMoving = false;
                    SetTargetPos(tarPos);
                    state = EActionState.eRunning;
                    SetUpdateFreq(5);
                    break;
                case EActionState.eRunning:
                    state = EActionState.eDone;
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    // isMoving was set by SetTargetPos, so the run animation is replaced with
                    // only-idle exactly once.
                    if (isMoving)
                    {
                        isMoving = false;
                        SendMessage(Anim.EPlayAnimType.eOnlyIdle);
                    }
                    roleCommonObj.thisActor.StopNavMeshAgent();
                    // During replay the update is detached instead of reporting completion.
                    if (is_replay)
                    {
                        roleCommonObj.roleMonoHandler.DetachUpdate(base.Update);
                    }
                    else
                    {
                        InvokeActionCompleteHandler();
                    }
                    break;
            }
        }

        private void SetTargetPos(Vector3 targetPos)
        {
            // The actor's current height is kept. For example, a slot at (10, 0, 5) with the actor
            // at y = 2 becomes (10, 2, 5).
            if (targetPos.y != roleCommonObj.thisActor.GetPosition().y)
            {
                targetPos.y = roleCommonObj.thisActor.GetPosition().y;
            }

            // The transform is set directly, so the move is instant and does not use the nav
            // agent.
            roleCommonObj.thisActor.GetGameObject().transform.position = targetPos;

            if (!isMoving)
            {
                isMoving = true;
                SendMessage(Anim.EPlayAnimType.eMoveStart);
            }
        }
    }
}
