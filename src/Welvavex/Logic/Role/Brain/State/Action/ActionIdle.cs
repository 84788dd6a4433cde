/*
 * Puts a role into idle over three Updates. eReady stops the nav agent. eRunning dispatches "Idle"
 * through a legion or flag brain chosen by param.flagType and plays the idle animation. eDone
 * reports completion, or in replay detaches Update. Flag types other than eLegion and eTeam skip
 * the dispatch but still play idle.
 */
using UnityEngine;
using Welvavex.Logic.BattleTeam;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 待机
    /// </summary>
    public class ActionIdle : ActionBase
    {
        private ActionFlagTypeParam param;


        /// <summary>
        /// Initializes a new instance of the <see cref="Ld.Logic.Role.Brain.State.Action.ActionIdle"/> class.
        /// </summary>
        public ActionIdle()
            : base()
        {
        }

        /// <summary>
        /// Sets the parameter.
        /// </summary>
        /// <param name="param">Parameter.</param>
        public override void SetParameter(ActionParameterBase param)
        {
            // A direct cast; any other parameter type throws.
            this.param = (ActionFlagTypeParam)param;
        }

        /// <summary>
        /// Ons the enable.
        /// </summary>
        /// <param name="flag">If set to <c>true</c> flag.</param>
        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                this.state = EActionState.eReady;
                // Frequency 1 is set on enable, so each of the three states runs on successive
                // scheduled ticks.
                SetUpdateFreq(1);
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
            switch (this.state)
            {
                #region eReady

                case EActionState.eReady:
                    // A missing actor skips the stop but still advances to eRunning.
                    if (roleCommonObj.thisActor != null)
                    {
                        roleCommonObj.thisActor.StopNavMeshAgent();
                    }
                    this.state = EActionState.eRunning;
                    break;

                #endregion eReady

                #region eRunning

                case EActionState.eRunning:

                    // Each branch casts the brain directly, so the brain type must match flagType
                    // or the cast throws.
                    if (this.param.flagType == ActionFlagTypeParam.EType.eLegion)
                    {
                        ((BrainLegionBase)this.roleCommonObj.brain).DispatchCmd("Idle", null);
                    }
                    else if (this.param.flagType == ActionFlagTypeParam.EType.eTeam)
                    {
                        ((BrainFlagBase)this.roleCommonObj.brain).DispatchCmd("Idle", null);
                    }

                    // Idle plays for every flag type, including those that dispatched no command.
                    SendMessage(Anim.EPlayAnimType.eIdle);

                    this.state = EActionState.eDone;

                    break;

                #endregion eRunning

                #region eDone

                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:

                    // In replay the action detaches its own Update; otherwise it reports
                    // completion on each Update that reaches this state.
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
    }
}
