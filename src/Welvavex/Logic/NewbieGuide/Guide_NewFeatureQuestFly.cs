/*
 * Builds guide 4 as two groups. The first holds only the login-to-home step. The second waits for
 * the stage home frame, closes all colliders, waits on the announcement-close condition and
 * enables camera drag. It then configures the quest feature unlock against "Anchor_RT/QuestBtn",
 * waits for eFeaturePicArriveTarget and finishes with the id sync.
 */
using ZensaRix.Event;
using ZensaRix.UI;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_NewFeatureQuestFly : GuideBase
    {
        public static int GUIDE_ID = 4;

        public Guide_NewFeatureQuestFly() : base(GUIDE_ID)
        {
            stepMgr.AppendGroup();
            //登录进入主界面
            Step_Login2Home login   = new Step_Login2Home();
            stepMgr.AppendStep(login, -1);

            stepMgr.AppendGroup();

            Step_FrameOpenListener frame = new Step_FrameOpenListener();
            frame.destFrameId = (int)GUIFrameID.eStageHomeFrame;
            stepMgr.AppendStep(frame, -1);

            Step_EnableColliders def = new Step_EnableColliders();
            def.type = (int)EColliderState.eAllClose;
            // Here colliders are closed after the home-frame listener; the second-hero guide
            // closes them before it.
            stepMgr.AppendStep(def, -1);

            Step_ConditionListener condition = new Step_ConditionListener();
            condition.conditionCheckCB = StepCommon.WaitAnnouncementFrameClose;
            stepMgr.AppendStep(condition, -1);

            Step_EnableDragCamera c = new Step_EnableDragCamera();
            c.b = true;
            stepMgr.AppendStep(c, -1);

            Step_ActiveFlagUnlockFeatureFrame unlockFeature = new Step_ActiveFlagUnlockFeatureFrame();
            unlockFeature.feature = EHomeFeature.eHomeQuest;
            unlockFeature.targetKey = "Anchor_RT/QuestBtn";
            // No close flag is set here, while the reinforcement guide sets close = true on its
            // unlock step.
            stepMgr.AppendStep(unlockFeature, -1);

            Step_EventListener ev = new Step_EventListener();
            ev.desEventId = EEventID.eFeaturePicArriveTarget;
            stepMgr.AppendStep(ev, -1);

            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID), -1);
        }
    }
}
