/*
 * Guide step that waits for a button click. Enter adds OnBtnClick to the GUIEventMgr slot of
 * frameEventId and Exit removes it, so the handler is attached only while the step runs.
 */
using ZensaRix.UI;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 侦听按钮点击：frameEventId 的按钮被点击时结束
    /// </summary>
    public class Step_BtnClickEventListener : Step
    {
        public GUIFrameEventID frameEventId = GUIFrameEventID.eNone;

        public Step_BtnClickEventListener() { }
        public Step_BtnClickEventListener(GUIFrameEventID eventId)
        {
            frameEventId = eventId;
        }
        public override void Enter()
        {
            base.Enter();
            GUIEventMgr.funcs[(int)frameEventId] += OnBtnClick;
        }
        public override void Exit()
        {
            GUIEventMgr.funcs[(int)frameEventId] -= OnBtnClick;
            base.Exit();
        }
        /// <summary>
        /// Any click on that slot ends the step; the clicked object and the command are ignored.
        /// </summary>
        void OnBtnClick(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            Exit();
        }
    }
}
