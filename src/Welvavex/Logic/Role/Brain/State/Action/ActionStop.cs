/*
 * Halts a role at once: enabling stops its animation manager and nav agent when present and marks
 * the action done, so the next Update reports completion.
 */
namespace Welvavex.Logic.Role.Brain.State.Action
{
    using System;
    using UnityEngine;

    public class ActionStop : ActionBase
    {
        public ActionStop()
        {
        }

        /// <summary>
        /// Disabling leaves the state as it is.
        /// </summary>
        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                if (base.roleCommonObj.animMgr != null)
                {
                    base.roleCommonObj.animMgr.Stop();
                }
                if (null != base.roleCommonObj.navAgent)
                { 
                    base.roleCommonObj.thisActor.StopNavMeshAgent();
                }
                base.state = EActionState.eDone;
            }
            base.OnEnable(flag);
        }

        public override void SetParameter(ActionParameterBase param)
        {
        }

        public override void Update()
        {
            switch (base.state)
            {
                // A run started at eReady takes two updates to finish: eReady moves to eRunning,
                // then eRunning moves to eDone.
                case EActionState.eReady:
                    base.state = EActionState.eRunning;
                    break;

                case EActionState.eRunning:
                    base.state = EActionState.eDone;
                    break;

                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    base.InvokeActionCompleteHandler();
                    break;

                default:
                    break;
            }
        }
    }
}
