/*
 * Regroups a role in one step. eReady branches on param.flagType: a legion dispatches "TeamUnite",
 * while any other type snaps the actor to its legion's position plus its formation offset and
 * dispatches "Unite". The state then goes straight to eDone, which reports completion on the next
 * Update; eRunning does no work.
 */
using UnityEngine;
using ZensaRix.Util;
using Welvavex.Logic.BattleTeam;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 走到指定位置
    /// </summary>
    public class ActionFlagMoveFixedPos : ActionBase
    {
        private ActionFlagTypeParam param;


        /// <summary>
        /// Initializes a new instance of the <see cref="Ld.Logic.Role.Brain.State.Action.ActionFlagMoveFixedPos" /> class.
        /// </summary>
        public ActionFlagMoveFixedPos()
            : base()
        {
        }

        /// <summary>
        /// Sets the parameter.
        /// </summary>
        /// <param name="param">Parameter.</param>
        public override void SetParameter(ActionParameterBase param)
        {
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
                    // Each branch casts the brain directly, so eLegion needs a BrainLegionBase and
                    // every other type needs a BrainFlagBase, or the cast throws.
                    if (param.flagType == ActionFlagTypeParam.EType.eLegion)
                    {
                        BrainLegionBase team = (BrainLegionBase)roleCommonObj.brain;
                        team.DispatchCmd("TeamUnite", null);         
                    }
                    else
                    {
                        BrainFlagBase team = (BrainFlagBase)roleCommonObj.brain;
                        ITargetActor target = roleCommonObj.thisActor;

                        if (target != null)
                        {
                            GameObject go = target.GetGameObject();

                            if (null != go)
                            {
                                Legion legion = team.OurLegion;

                                if (legion != null && legion.IsAlive())
                                {
                                    Vector3 targetPos = legion.GetPosition();

                                    if (null != this.roleCommonObj.navAgent)
                                    {
                                        // Stops the nav agent before the transform is written
                                        // directly, so no active path carries the role on from its
                                        // old spot.
                                        this.roleCommonObj.thisActor.StopNavMeshAgent();
                                    }

                                    // Places the role at the legion position plus relaPosInForm.
                                    // For example, a legion at (10,0,5) with an offset of (-2,0,1)
                                    // puts the role at (8,0,6).
                                    target.GetGameObject().transform.position = targetPos + this.roleCommonParam.relaPosInForm;
                                }
                            }
                        }

                        // "Unite" is dispatched even when the actor, its game object or the legion
                        // is missing; only the reposition is skipped.
                        team.DispatchCmd("Unite", null);
                    }

                    // Completion is not reported in this tick. The eDone branch reports it on the
                    // next Update.
                    state = EActionState.eDone;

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
                    // No replay handling here; every end state just reports completion.
                    InvokeActionCompleteHandler();
                    break;

                #endregion eDone
            }
        }
    }
}
