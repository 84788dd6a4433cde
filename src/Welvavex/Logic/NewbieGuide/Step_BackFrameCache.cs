/*
 * Restores the frame state held by FrameRecover through BackCache, then ends the step without
 * waiting.
 */
using Welvavex.Logic.Frame;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_BackFrameCache : Step
    {
        public Step_BackFrameCache() { }
        public override void Enter()
        {
            base.Enter();
            FrameRecover.Inst().BackCache();
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
