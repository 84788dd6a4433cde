/*
 * Asks the role's flag brain once to find a team to assist. eReady calls SearchAssistTeam and
 * moves to eDone on true or eFail on false. Both outcomes report completion on the following
 * Update, so the caller learns the result one tick after the search.
 */
using UnityEngine;
using Welvavex.Logic.BattleTeam;
using ZensaRix.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 查找协助目标队伍
    /// </summary>
    public class ActionFlagSearchAssist : ActionBase
    {
        #region variables

        /// <summary>
        /// the brain of the role
        /// </summary>
        private BrainFlagBase brain;

        #endregion variables

        #region methods

        /// <summary>
        /// Initializes a new instance of the <see cref="Ld.Logic.Role.Brain.State.Action.ActionFlagSearchAssist"/> class.
        /// </summary>
        public ActionFlagSearchAssist()
            : base()
        {
        }

        /// <summary>
        /// Ons the enable.
        /// </summary>
        /// <param name="flag">If set to <c>true</c> flag.</param>
        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                // A direct cast, so the role's brain must be a BrainFlagBase or the cast throws;
                // eReady uses it without a null check.
                this.brain = (BrainFlagBase)roleCommonObj.brain;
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
                    // Runs exactly once per enable, because both outcomes leave eReady.
                    bool res = this.brain.SearchAssistTeam();

                    // Any team found sets eDone. The search result itself is kept by the brain,
                    // not by this action.
                    if (res)
                    {
                        this.state = EActionState.eDone;
                    }
                    else
                    {
                        this.state = EActionState.eFail;
                    }

                    break;

                #endregion eReady

                #region eRunning

                case EActionState.eRunning:

                    this.brain.ExecCmd("Fight", null, true);

                    break;

                #endregion eRunning

                #region eFail

                // eFail reports completion so the brain can move on.
                case EActionState.eFail:
                    InvokeActionCompleteHandler();
                    break;

                #endregion eFail

                #region eStop

                case EActionState.eDone:
                case EActionState.eStop:
                    // eDone and eStop report in the same way as eFail, so the completion handler
                    // receives no success flag from this action.
                    InvokeActionCompleteHandler();

                    break;

                    #endregion eStop
            }
        }

        #endregion methods
    }
}
