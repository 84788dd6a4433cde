/*
 * Guide step that sets the story board frame's transparency and session, hooks its deactivation,
 * and activates it. The step ends only when the frame closes, and onEvent runs before that.
 */
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 出现剧情对话(story_info 的 sessionId)；对话播完、界面关闭时调用 onEvent，步骤结束
    /// </summary>
    public class Step_ShowStoryboard : Step
    {
        public int sessionId;
        public bool frameTransparent = true;
        public Void_Void onEvent;

        public override void Enter()
        {
            base.Enter();
            StoryBoardFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStoryBoardFrame) as StoryBoardFrame;
            if (null == frame)
            {
                Logger.LogWarning("error! StoryBoardFrame not built");
                Exit();
                return;
            }
            frame.SetTransparent(frameTransparent);
            frame.SetSessionId(sessionId);
            // Assigned rather than added, so this replaces any onFrameDeactive callback set before
            // on this frame.
            frame.onFrameDeactive = OnStoryboardEnd;
            // All setup happens before Active, so the frame opens with this session's settings.
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eStoryBoardFrame);
        }
        public override void Exit() { base.Exit(); }
        void OnStoryboardEnd()
        {
            if (null != onEvent)
            {
                onEvent();
            }
            Exit();
        }
    }
}
