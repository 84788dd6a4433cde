/*
 * Guide step that opens _frame through ForwardFrame, passing close_current_frame on, and finishes
 * at once without waiting for the frame.
 */
using ZensaRix.UI;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 打开界面 _frame；close_current_frame 为 false 时当前界面留在下面
    /// </summary>
    public class Step_ActiveFrame : Step
    {
        public GUIFrameID _frame;
        public bool close_current_frame = true;

        public override void Enter()
        {
            base.Enter();
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)_frame, close_current_frame);
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
