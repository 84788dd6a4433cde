/*
 * Picks a flag to assist and writes it to roleCommonObj.targetFlag, where the flag-search move
 * action reads its destination. eReady clears the actor's attack position and enters eRunning.
 * eRunning fails if the help-me team's center flag is missing or dead, finishes once
 * GetAssistTargetTeam returns a live flag, and otherwise stays running to retry on the next
 * Update. Unlike the sibling search action, eFail reports no completion; it issues
 * ExecCmd("Fight", null, true) on every Update while in that state.
 */
using UnityEngine;
using Welvavex.Logic.BattleTeam;
using ZensaRix.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 查找协助目标队伍
    /// </summary>
    public class ActionFlagSearchAssistTarget : ActionBase
    {
        #region variables

        /// <summary>
        /// the brain of the role
        /// </summary>
        private BrainFlagBase brain;

        #endregion variables

        #region methods

        /// <summary>
        /// Initializes a new instance of the <see cref="Ld.Logic.Role.Brain.State.Action.ActionFlagSearchAssistTarget"/> class.
        /// </summary>
        public ActionFlagSearchAssistTarget()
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
                // A direct cast, so the role's brain must be a BrainFlagBase or the cast throws.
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
                    this.state = EActionState.eRunning;
                    // The attack position is cleared once, before any search runs.
                    roleCommonObj.thisActor.ClearOnAttackPosition();

                    break;

                #endregion eReady

                #region eRunning

                case EActionState.eRunning:

                    ITargetFlag helpMeTeamCenterFlag = this.brain.GetHelpMeTeamCenterFlag();

                    // Checked on every running tick, so the help-me center flag dying mid-search
                    // ends the action in eFail.
                    if (null == helpMeTeamCenterFlag || !helpMeTeamCenterFlag.IsAlive())
                    {
                        this.state = EActionState.eFail;
                    }
                    else
                    {
                        ITargetFlag target = this.brain.GetAssistTargetTeam(helpMeTeamCenterFlag);

                        // A null or dead candidate leaves the state at eRunning, so the search
                        // repeats on the next Update.
                        if (null != target && target.IsAlive())
                        {
                            // Written only when the candidate is alive; a failed attempt leaves
                            // the previous targetFlag in place.
                            roleCommonObj.targetFlag=target;
                            this.state = EActionState.eDone;
                        }
                    }

                    break;

                #endregion eRunning

                #region eFail

                case EActionState.eFail:
               
                    // eFail never calls InvokeActionCompleteHandler, so the "Fight" command is
                    // reissued on each Update until something else changes the state.
                    this.brain.ExecCmd("Fight", null, true);

                    break;

                #endregion eFail

                #region eStop

                case EActionState.eDone:
                case EActionState.eStop:
                    InvokeActionCompleteHandler();

                    break;

                    #endregion eStop
            }
        }

        #endregion methods
    }
}
