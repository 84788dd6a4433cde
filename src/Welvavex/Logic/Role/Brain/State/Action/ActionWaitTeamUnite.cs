/*
 * Holds the wait mode for ActionWaitTeamUnite. The action sends BackToDefense or BackToAttack to
 * the brain according to that mode, and eBackTo picks between them from the team's fight state.
 * Those three modes leave the state Running. Only eNone reaches the position check and finishes
 * once the team is on position.
 */
using System;
using Welvavex.Logic.BattleTeam;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionWaitParam : ActionParameterBase
    {
        public enum EType
        {
            eNone,
            eBackTo,
            eBackToDefense,
            eBackToFight,
        }
        /// <summary>
        /// eBackTo is the default when a parameter is created without setting the type.
        /// </summary>
        public EType waitType = EType.eBackTo;
    }


    /// <summary>
    /// 等待团队集合.
    /// </summary>
    public class ActionWaitTeamUnite : ActionBase
    {

        private ActionWaitParam param;
        public ActionWaitTeamUnite() {}

        public override void SetParameter(ActionParameterBase param)
        {
            // Must be an ActionWaitParam, because Update reads waitType. Any other type throws
            // InvalidCastException here.
            this.param = (ActionWaitParam) param;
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
                    state = EActionState.eRunning;
                    break;
                case EActionState.eRunning:
                    if (param.waitType == ActionWaitParam.EType.eBackToDefense)
                    {
                        roleCommonObj.brain.ExecCmd("BackToDefense", null, true);
                    }
                    else if (param.waitType == ActionWaitParam.EType.eBackToFight)
                    {

                        roleCommonObj.brain.ExecCmd("BackToAttack", null, true);
                    }
                    else if (param.waitType == ActionWaitParam.EType.eBackTo)
                    {
                        // Only the team's eDefense state returns to defense. Every other fight
                        // state returns to attack.
                        if (roleCommonObj.brain.GetOurTeam().TeamFightState
                            == EFightState.eDefense)
                        {
                            roleCommonObj.brain.ExecCmd("BackToDefense", null, true);
                        }
                        else
                        {
                            roleCommonObj.brain.ExecCmd("BackToAttack", null, true);
                        }
                    }
                    else if (roleCommonObj.brain.IsTeamOnPosition())
                    {
                        state = EActionState.eDone;
                    }
                    else
                    {
                    }
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    InvokeActionCompleteHandler();
                    break;
            }
        }
    }
}
