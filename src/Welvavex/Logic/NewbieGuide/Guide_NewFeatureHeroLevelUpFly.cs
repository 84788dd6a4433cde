/*
 * Builds the guide that flies the hero level-up icon to the army button on the home frame. Its
 * trigger stage is the literal 1108, not a row in the unlock table. After the stage clear, the
 * steps wait for the home frame and close all colliders. They wait for the announcement frame to
 * close and for home to be on top, then enable dragging. After a delay of 2000 units come the
 * eHeroLevelUp flag, the wait for arrival and the id sync. No button object is activated
 * afterwards.
 */
using System;
using ZensaRix.Db;
using ZensaRix.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_NewFeatureHeroLevelUpFly : GuideBase
    {
        public Guide_NewFeatureHeroLevelUpFly()
            : base(Guide_NewFeatureHeroLevelUpFly.GUIDE_ID)
        {
            // A fixed stage id. Unlike the sibling guides, edits to the eHeroLevelUp unlock row in
            // the table do not move this trigger.
            int _levelUpUnlockLevel = 1108;
            stepMgr.AppendGroup();

			Step_Login2Home _login2Home = new Step_Login2Home();
			stepMgr.AppendStep(_login2Home);
			stepMgr.AppendGroup();

            Step_LevelClear _levelClear = new Step_LevelClear();
			_levelClear.stage_id = _levelUpUnlockLevel;
            // The guide starts on clearing stage 1108, whatever the feature-unlock table says.
            stepMgr.AppendStep(_levelClear);

			//打开主界面
            Step_FrameOpenListener _onHomefFrameOpenListenerStep = new Step_FrameOpenListener();
            _onHomefFrameOpenListenerStep.destFrameId = (Int32)GUIFrameID.eStageHomeFrame;
            _onHomefFrameOpenListenerStep.onDestFrameAfterActived = null;
            // No camera-event wait comes before this listener, unlike the skill level-up and
            // equipment guides.
            stepMgr.AppendStep(_onHomefFrameOpenListenerStep);

            Step_EnableColliders _show_layer = new Step_EnableColliders();
            _show_layer.type = (int)EColliderState.eAllClose;
            stepMgr.AppendStep(_show_layer);

            Step_ConditionListener _stepWaitHomeFeatureTips = new Step_ConditionListener();
            _stepWaitHomeFeatureTips.conditionCheckCB = StepCommon.WaitAnnouncementFrameClose;
            stepMgr.AppendStep(_stepWaitHomeFeatureTips);

            Step_ConditionListener _condition = new Step_ConditionListener();
            _condition.conditionCheckCB = UICommonUtil.IsHomeTop;
            stepMgr.AppendStep(_condition);

            Step_EnableDragCamera _stremble_transform_ = new Step_EnableDragCamera();
            _stremble_transform_.b = true;
            stepMgr.AppendStep(_stremble_transform_);


            Step_DelayTime _delay = new Step_DelayTime();
            // The same delay value as the equipment and skill level-up guides, placed between
            // enabling dragging and the flag.
            _delay.delayTime = 2000;
            stepMgr.AppendStep(_delay);

            Step_ActiveFlagUnlockFeatureFrame _step_active_left_entrance = new Step_ActiveFlagUnlockFeatureFrame();
            _step_active_left_entrance.feature = EHomeFeature.eHeroLevelUp;
            // Shares the army button path with the equipment and skill level-up guides. Here the
            // path is only the flag's target, since no Step_ActiveGameObject step follows.
            _step_active_left_entrance.targetKey = "Anchor_RB/Pop/PanelH/GrpH/ArmyBtn";
            stepMgr.AppendStep(_step_active_left_entrance);

            Step_EventListener _feature_fly_done_listener = new Step_EventListener();
            _feature_fly_done_listener.desEventId = EEventID.eFeaturePicArriveTarget;
            stepMgr.AppendStep(_feature_fly_done_listener);
            // The guide id is synced as soon as the arrival event comes.
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));
        }

        public static int GUIDE_ID  = (int)ENewbieGuideTask.eNewFeatureHeroLevelUpFly;
    }
}
