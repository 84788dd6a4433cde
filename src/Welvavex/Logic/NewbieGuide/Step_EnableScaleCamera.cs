/*
 * Guide step that passes b to EnableCameraControl of the current battle stage and ends at once.
 */
using Welvavex.Logic.Stage;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 战斗中禁用|开启缩放(和旋转)相机
    /// </summary>
    public class Step_EnableScaleCamera : Step
    {
        public bool b;

        public override void Enter()
        {
            base.Enter();
            StageBattle battle = StageBattleFactory.GetCurStageBattle();
            // Outside a battle there is no stage, so the step ends without any effect.
            if (null != battle)
            {
                battle.EnableCameraControl(b);
            }
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
