/*
 * Guide step that passes a collider state and a collider id to NewbieGuideStepMgr.SetColliderState
 * and ends at once.
 */
namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 设置新手引导碰撞体：type 为 EColliderState（默认 eAllCloseButSpec，只开 _colliderID）
    /// </summary>
    public class Step_EnableColliders : Step
    {
        /// <summary>
        /// Stored as an int and cast back in Enter, so any int value set here reaches
        /// SetColliderState as an EColliderState.
        /// </summary>
        public int type = (int)EColliderState.eAllCloseButSpec;
        public ENewbieColliderID _colliderID = ENewbieColliderID.eNone;

        public Step_EnableColliders() { }
        public Step_EnableColliders(EColliderState state)
        {
            type = (int)state;
        }
        /// <summary>
        /// This constructor keeps the default state eAllCloseButSpec, so the id given is the one
        /// collider left open.
        /// </summary>
        public Step_EnableColliders(ENewbieColliderID colliderID)
        {
            _colliderID = colliderID;
        }
        public override void Enter()
        {
            base.Enter();
            NewbieGuideStepMgr.GetInstance().SetColliderState((EColliderState)type, _colliderID);
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
