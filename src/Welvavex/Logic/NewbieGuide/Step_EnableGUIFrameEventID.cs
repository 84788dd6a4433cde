/*
 * Clears the GUIEventMgr.funcs slot indexed by id, which drops the handler stored there for that
 * frame event, then exits at once.
 */
using ZensaRix.UI;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 重置对应GUIFrameEventID的点击功能（只能使用 GetGuideFuncByGUIFrameEventID 机制的界面按钮）
    /// </summary>
    public class Step_EnableGUIFrameEventID : Step
    {
        public GUIFrameEventID id;

        public override void Enter()
        {
            base.Enter();
            GUIEventMgr.funcs[(int)id] = null;
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
