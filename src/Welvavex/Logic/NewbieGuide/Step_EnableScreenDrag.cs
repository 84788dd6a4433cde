/*
 * Guide step that passes enable to EnablePanCamera of the current battle stage and ends at once.
 */
using Welvavex.Logic.Stage;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 战斗中禁用|开启拖动屏幕(平移相机)
    /// </summary>
    public class Step_EnableScreenDrag : Step
    {
        public bool enable;

        public override void Enter()
        {
            base.Enter();
            StageBattle battle = StageBattleFactory.GetCurStageBattle();
            // Outside a battle there is no stage, so the step only ends.
            if (null != battle)
            {
                battle.EnablePanCamera(enable);
            }
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
