/*
 * Brain action that plays the victory animation. Enabling starts it directly in Running. The first
 * update stops the nav agent when one exists, sends eVictory and marks Done. The next update
 * detaches during replay or reports completion.
 */
using System;
using ZensaRix.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionVictory : ActionBase
    {
        public ActionVictory()
        {
        }

        private void Start()
        {
        }
        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                state = EActionState.eRunning;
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
                    state = EActionState.eRunning;
                    break;
                case EActionState.eRunning:
                    // The agent is stopped only when the role has one.
                    if (null != roleCommonObj.navAgent)
                    {
                        roleCommonObj.thisActor.StopNavMeshAgent();
                    }
                    SendMessage(Anim.EPlayAnimType.eVictory);
                    state = EActionState.eDone;
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    // During replay the update is detached instead of reporting completion.
                    if (is_replay) {
                        roleCommonObj.roleMonoHandler.DetachUpdate(base.Update);
                    } else {
                        InvokeActionCompleteHandler();
                    }
                    break;
            }
        }
    }
}
