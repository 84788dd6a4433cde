/*
 * Guide step that opens the home frame's button group through TwGrpOpen and ends at once.
 */
using ZensaRix.UI;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 展开主界面右下角的按钮组(军营、阵型等按钮在其中)
    /// </summary>
    public class Step_ToggleBtnOpen : Step
    {
        public override void Enter()
        {
            base.Enter();
            HomeFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame) as HomeFrame;
            // The home frame must be built and have a root. Otherwise nothing opens, but the step
            // still ends.
            if (null != frame && null != frame.GetRoot())
            {
                frame.TwGrpOpen();
            }
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
