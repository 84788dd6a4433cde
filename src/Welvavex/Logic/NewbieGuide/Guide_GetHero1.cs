/*
 * Takes a new player from login to home, then opens the teaching card frame. The first group only
 * reaches home. The second group opens all input and waits for the first camera update before
 * enabling camera drag. It then waits for the home frame to open and the announcement to close.
 * Progress is synced under the guide id before the teaching card frame is activated as the final
 * step.
 */
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 获得英雄引导
    /// </summary>
    public class Guide_GetHero1 : GuideBase
    {
        /// <summary>
        /// Guide id for the hero reward guide.
        /// </summary>
        public static int GUIDE_ID = 3;

        public Guide_GetHero1()
            : base (Guide_GetHero1.GUIDE_ID)
        {
            this.stepMgr.AppendGroup();

            //point1
            {
                Step_Login2Home step = new Step_Login2Home();
                this.stepMgr.AppendStep(step);
            }

            this.stepMgr.AppendGroup();

            {
                // Input is opened fully here, and no later step in this guide narrows it again.
                Step_EnableColliders step = new Step_EnableColliders(EColliderState.eAllOpen);
                this.stepMgr.AppendStep(step);
            }

            {
                // The guide waits for the first camera update before enabling drag, so the camera
                // exists when drag is turned on.
                Step_EventListener step = new Step_EventListener(EEventID.eFirstUpdateRPGCamera);
                this.stepMgr.AppendStep(step);
            }
            {
                Step_EnableDragCamera step = new Step_EnableDragCamera(true);
                this.stepMgr.AppendStep(step);
            }            
            {
                Step_FrameOpenListener step = new Step_FrameOpenListener(GUIFrameID.eStageHomeFrame);
                this.stepMgr.AppendStep(step);
            }
            {
                Step_ConditionListener step = new Step_ConditionListener {conditionCheckCB = StepCommon.WaitAnnouncementFrameClose };
                this.stepMgr.AppendStep(step);
            }

            {
                //point2
                Step_SyncGuideID step = new Step_SyncGuideID(Guide_GetHero1.GUIDE_ID);
                this.stepMgr.AppendStep(step);
            }

            {
                // No wait follows this step, so activating the teaching card frame is where this
                // guide's steps end.
                Step_ActiveFrame step = new Step_ActiveFrame();
                step._frame = GUIFrameID.eNoviceTeachingCard;
                this.stepMgr.AppendStep(step);
            }

            
        }
    }
}
