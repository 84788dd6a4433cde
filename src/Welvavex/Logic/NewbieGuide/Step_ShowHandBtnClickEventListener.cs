using UnityEngine;
using ZensaRix.UI;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 引导手指向 _frameID 界面下的 hand_root，frameEventId 的按钮被点击时手消失，步骤结束
    /// </summary>
    public class Step_ShowHandBtnClickEventListener : Step
    {
        public GUIFrameEventID frameEventId = GUIFrameEventID.eNone;
        public GUIFrameID _frameID;
        public string hand_root = string.Empty;
        /// <summary>
        /// Swipe direction and backing of the hand; the hand effect has one look, so they are kept
        /// only.
        /// </summary>
        public bool direction_x = true;
        public bool direction_y;
        public bool adjust_direction;
        public bool show_hand_bg = true;

        public override void Enter()
        {
            base.Enter();
            Step_ShowAssistantNHand.ShowHand(_frameID, hand_root, true);
            GUIEventMgr.funcs[(int)frameEventId] += OnBtnClick;
        }
        public override void Exit()
        {
            GUIEventMgr.funcs[(int)frameEventId] -= OnBtnClick;
            base.Exit();
        }
        void OnBtnClick(GameObject go, Object obj, string command)
        {
            Step_ShowAssistantNHand.HideHand();
            Exit();
        }
    }
}
