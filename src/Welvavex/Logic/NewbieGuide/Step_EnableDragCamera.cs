/*
 * Guide step that passes b to EnableRPGCamera of the home stage, under the eNewbieGuide lock
 * handler, and ends at once.
 */
using Welvavex.Logic.Stage;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 锁定(b=true)|解锁主场景相机拖动，引导手指向 3D 建筑时相机不能被拖走
    /// </summary>
    public class Step_EnableDragCamera : Step
    {
        public bool b;

        public Step_EnableDragCamera() { }
        public Step_EnableDragCamera(bool aB)
        {
            b = aB;
        }
        public override void Enter()
        {
            base.Enter();
            StageHome.GetInstance().EnableRPGCamera(ELockHandler.eNewbieGuide, b);
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
