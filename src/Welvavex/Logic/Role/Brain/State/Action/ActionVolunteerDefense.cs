/*
 * Brain action for a volunteer defender. When ready it idles. While running it asks the brain for
 * a defense target and falls back to a general target. It stores the result on the role and
 * retargets the team when the flag belongs to another team. Then it completes.
 */
using System;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionVolunteerDefense : ActionBase
    {
        public ActionVolunteerDefense()
        {
        }

        public override void OnEnable(bool flag)
        {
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
                    SendMessage(Anim.EPlayAnimType.eIdle);
                    state = EActionState.eRunning;
                    SetUpdateFreq(5);
                    break;

                case EActionState.eRunning:
                    ITargetActor a = null;
                    ITargetFlag f = null;
                    // 1
                    roleCommonObj.brain.RequireDefenseTarget(out a, out f);
                    // When no defense target exists, the general target is stored and the state is
                    // set to Done. If that fallback finds something, the block below also runs
                    // with the same values.
                    if (a == null && f == null)
                    {
                        // 2
                        roleCommonObj.brain.RequireTarget(out a, out f);
                        roleCommonObj.targetActor = a;
                        roleCommonObj.targetFlag = f;
                        state = EActionState.eDone;
                        // If both lookups return nothing, the action still ends, with both targets
                        // cleared.
                        SetUpdateFreq(1);
                    }
                    if (a != null || f != null)
                    {
                        roleCommonObj.targetActor = a;
                        roleCommonObj.targetFlag = f;
                        // A team switch is requested only when the found flag's team differs from
                        // the team of the role's own center flag.
                        if (f != null && f.GetTargetTeam() != roleCommonObj.thisActor.GetCenterFlag().GetTargetTeam())
                        {
                            BrainCmdParameter param = new BrainCmdParameter();
                            param.TargetParamTeam = f.GetTargetTeam();
                            roleCommonObj.brain.ExecCmd("NewTargetTeam", param, true);
                        }
                        state = EActionState.eDone;
                        SetUpdateFreq(1);
                    }
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    // Unlike the other actions, completion is reported here even during replay.
                    InvokeActionCompleteHandler();
                    break;
            }
        }
    }
}
