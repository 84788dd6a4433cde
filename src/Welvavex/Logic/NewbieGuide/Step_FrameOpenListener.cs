/*
 * Guide step that waits for a frame to be active. Enter ends the step at once when IsActive
 * already reports destFrameId. Otherwise it listens on the eFrameActived slot and compares each
 * activated object with the destination frame's root. On a match it removes the listener and
 * starts a zero-delay timer, whose callback hands the frame to onDestFrameAfterActived and ends
 * the step. Exit removes both the listener and the timer, so ending early leaves neither behind.
 */
using ZensaRix.UI;

namespace Welvavex.Logic.NewbieGuide
{
    public delegate void Void_GUIFrame(GUIFrame frame);

    /// <summary>
    /// 侦听界面打开：destFrameId（GUIFrameID 的值）已打开或打开时结束，并把该界面交给
    /// onDestFrameAfterActived
    /// </summary>
    public class Step_FrameOpenListener : Step
    {
        public int destFrameId;
        public Void_GUIFrame onDestFrameAfterActived;
        /// <summary>
        /// -1 when no timer was started, as on the already-open path.
        /// </summary>
        private int timerId = -1;

        public Step_FrameOpenListener() { }
        public Step_FrameOpenListener(GUIFrameID frameId)
        {
            destFrameId = (int)frameId;
        }
        public override void Enter()
        {
            base.Enter();
            if (GUIFrameMgrFactory.GetInstance().IsActive(destFrameId, true))
            {
                OnDestFrameActived();
                return;
            }
            // Every frame reports its activation through this slot (GUIFrameDefaultImpl.OnActive).
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrameActived] += OnFrameActived;
        }
        public override void Exit()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrameActived] -= OnFrameActived;
            ZensaRix.Time.TimerFactory.GetInstance().Remove(timerId);
            base.Exit();
        }
        void OnFrameActived(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame(destFrameId);
            if (null != frame && null != go && frame.GetRoot() == go)
            {
                // Removed at once, so a second activation before the timer fires cannot start a
                // second timer.
                GUIEventMgr.funcs[(int)GUIFrameEventID.eFrameActived] -= OnFrameActived;
                // The frame is still in its OnActive here; the guide goes on at the next tick,
                // once the frame is set up.
                ZensaRix.Time.TimerFactory.GetInstance().CreateAndStart(0, OnDestFrameActived, out timerId, false, true, true);
            }
        }
        void OnDestFrameActived()
        {
            if (null != onDestFrameAfterActived)
            {
                onDestFrameAfterActived(GUIFrameMgrFactory.GetInstance().GetFrame(destFrameId));
            }
            Exit();
        }
    }
}
