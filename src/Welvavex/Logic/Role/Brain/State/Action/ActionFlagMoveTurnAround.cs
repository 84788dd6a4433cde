/*
 * Turns the role to face Vector3.forward, the world +Z direction (0,0,1), whatever its previous
 * heading. eReady does the turn and moves to eDone in the same tick. eDone, eFail and eStop report
 * completion on each Update that follows. Nothing here moves the role, so it must already be at
 * its destination, as the class summary requires.
 */
using UnityEngine;
using ZensaRix.Util;
using Welvavex.Logic.BattleTeam;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 转身（执行此Action时需要保障已经到达目标点）
    /// </summary>
    public class ActionFlagMoveTurnAround : ActionBase
    {
        #region Variables

        private ActionFlagTypeParam param;

        #endregion Variables

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="Ld.Logic.Role.Brain.State.Action.ActionFlagMoveTurnAround" /> class.
        /// </summary>
        public ActionFlagMoveTurnAround()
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
            // Enabling always re-arms the single turn; disabling skips it and goes straight to
            // completion.
            if (flag)
            {
                this.state = EActionState.eReady;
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
            if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
            {
                RoleMonoHandler.MatchDebugID = roleCommonObj.roleMonoHandler.DebugID;
            }

            switch (this.state)
            {
                #region eReady

                case EActionState.eReady:
                    // The direction is fixed, so repeating the action gives the same facing.
                    roleCommonObj.thisActor.SetTurnAround(Vector3.forward);

                    // Completion is not reported in this tick; the eDone branch reports it on the
                    // next Update.
                    this.state = EActionState.eDone;

                    break;

                #endregion eReady

                #region eRunning

                case EActionState.eRunning:

                    break;

                #endregion eRunning

                #region eDone

                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    // No replay branch here; every end state simply invokes the completion
                    // handler.
                    InvokeActionCompleteHandler();
                    break;

                #endregion eDone
            }
        }

        #endregion Methods
    }
}
