/*
 * Builds the guide for the invitation feature as one fixed list of steps in the constructor. It
 * reads the unlock stage from the feature-unlock table, then appends these steps in order: a
 * stage-clear step, a listener for the home frame, a wait until the home frame is on top, a step
 * that opens the send-code frame, a listener for that frame's close event, and a step that syncs
 * the guide id. IsHomeTop is the only helper, and it is polled as a condition.
 */
using ZensaRix.Util;
using ZensaRix.UI;
using ZensaRix.Db;
using System;
using Welvavex.Logic.UI.Frame;
using ZensaRix.Event;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /**********************************************************************************
    * 邀请函功能开启引导
    * 
    * 触发条件：
    *     + 触发关卡
    * 
    * 引导步骤：
    *     + 出现邀请函领取界面
    *     + 点击激活码领取界面的关闭按钮
    * 
    **********************************************************************************/
    public class Guide_Invitation : GuideBase
    {
        public Guide_Invitation()
            : base(Guide_Invitation.GUIDE_ID)
        {
            // The stage comes from the unlock row of the game-activity feature, not from an
            // invitation entry. Changing that feature's unlock_level therefore also changes which
            // stage clear starts this guide.
            int stage_id = feature_unlock_info.GetDataById((int)Welvavex.Logic.UData.EHomeFeature.eGameAct).unlock_level;
            //完成指定关卡胜利
            stepMgr.AppendGroup();

			// The login step sits alone in the first group. The second AppendGroup opens the group
			// that holds every step appended after it.
			Step_Login2Home _login2Home = new Step_Login2Home();
			stepMgr.AppendStep(_login2Home);
			stepMgr.AppendGroup();

            Step_LevelClear _levelClear = new Step_LevelClear();
            _levelClear.stage_id = stage_id;
            stepMgr.AppendStep(_levelClear);
			//打开主界面
			Step_FrameOpenListener _onHomefFrameOpenListenerStep = new Step_FrameOpenListener();
			_onHomefFrameOpenListenerStep.destFrameId = (Int32)GUIFrameID.eStageHomeFrame;
			_onHomefFrameOpenListenerStep.onDestFrameAfterActived = null;
			stepMgr.AppendStep(_onHomefFrameOpenListenerStep);

            Step_ConditionListener _condition = new Step_ConditionListener();
            // A method group is passed, so the listener can call IsHomeTop again each time it
            // checks, rather than using one stored result.
            _condition.conditionCheckCB = IsHomeTop;
            stepMgr.AppendStep(_condition);

            Step_ActiveFrame _openInvitationFrameStep = new Step_ActiveFrame();
            _openInvitationFrameStep._frame = GUIFrameID.eSendCodeFrame;
            // close_current_frame is false, so the frame that is current is not asked to close
            // when the send-code frame is activated.
            _openInvitationFrameStep.close_current_frame = false;
            stepMgr.AppendStep(_openInvitationFrameStep);

            Step_BtnClickEventListener _inviteFrameCloseListener = new Step_BtnClickEventListener();
            // eCloseSendCodeFrame is the frame event this listener matches. It must be the event
            // the send-code frame's close button raises, or the guide never reaches the sync step.
            _inviteFrameCloseListener.frameEventId = GUIFrameEventID.eCloseSendCodeFrame;
            stepMgr.AppendStep(_inviteFrameCloseListener);

            // The same static GUIDE_ID is passed to the base constructor and to this sync step, so
            // the two always report the same id.
            Step_SyncGuideID _stepSyncGuideId = new Step_SyncGuideID(GUIDE_ID);
            stepMgr.AppendStep(_stepSyncGuideId);
        }

        public static int GUIDE_ID = (int)ENewbieGuideTask.eInvitation;

        private bool IsHomeTop()
        {
            // Asks the frame manager singleton on every call whether the stage home frame is on
            // top. The answer is false while any other frame, such as the send-code frame, covers
            // it.
            return GUIFrameMgrFactory.GetInstance().IsFrameTop((int)GUIFrameID.eStageHomeFrame);
        }
    }
}
