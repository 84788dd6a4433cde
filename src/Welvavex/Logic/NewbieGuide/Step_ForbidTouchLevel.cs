/*
 * Writes b into the global NewbieCommon.FORBID_TOUCH_LEVEL flag and exits. The flag keeps its
 * value after the step ends.
 */
namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 某些情况会需要禁止点击英雄操作
    /// </summary>
    public class Step_ForbidTouchLevel : Step
    {
        public bool b;
        public Step_ForbidTouchLevel() { }
        public override void Enter()
        {
            base.Enter();
            NewbieCommon.FORBID_TOUCH_LEVEL = b;
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }

}
