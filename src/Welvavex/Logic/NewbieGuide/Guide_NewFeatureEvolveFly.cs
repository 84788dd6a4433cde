/*
 * Builds the hero evolve unlock guide as an ordered list of steps in its constructor. The first
 * group only brings a logged-in player to home. The second group waits for the unlock stage to be
 * cleared, returns to the cached frame, and waits for home to open with no announcement frame and
 * home on top. It then pauses, flies the feature icon to the army button and shows that button.
 * The guide id is synced last.
 */
using System;
using ZensaRix.Db;
using ZensaRix.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// Hero evolve unlock. It flies the icon to the army button after a 1 second delay.
    /// </summary>
    public class Guide_NewFeatureEvolveFly : GuideBase
    {
        public Guide_NewFeatureEvolveFly()
            : base(Guide_NewFeatureEvolveFly.GUIDE_ID)
        {
            // The trigger stage comes from the eHeroEvolve row of the feature unlock table, so
            // changing its unlock level there moves this guide's trigger.
            int _evolveUnlockLevel = feature_unlock_info.GetDataById((int)EHomeFeature.eHeroEvolve).unlock_level;

			stepMgr.AppendGroup();
            Step_Login2Home _login2Home = new Step_Login2Home();
            stepMgr.AppendStep(_login2Home);
            // A new group starts here, which keeps the login step apart from the stage and frame
            // listeners that follow.
            stepMgr.AppendGroup();

            Step_LevelClear _levelClear = new Step_LevelClear();
            _levelClear.stage_id = _evolveUnlockLevel;
            stepMgr.AppendStep(_levelClear);

            // Returns to the cached frame so the home frame open listener can be satisfied.
            Step_BackFrameCache _back_home = new Step_BackFrameCache();
            stepMgr.AppendStep(_back_home);

            //打开主界面
            Step_FrameOpenListener _onHomefFrameOpenListenerStep = new Step_FrameOpenListener();
            _onHomefFrameOpenListenerStep.destFrameId = (Int32)GUIFrameID.eStageHomeFrame;
            _onHomefFrameOpenListenerStep.onDestFrameAfterActived = null;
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

            // Delay in milliseconds: 1000 is 1 second, half the wait used by the level-up guides.
            Step_DelayTime _delay = new Step_DelayTime();
            _delay.delayTime = 1000;
            stepMgr.AppendStep(_delay);

            Step_ActiveFlagUnlockFeatureFrame _step_active_left_entrance = new Step_ActiveFlagUnlockFeatureFrame();
            _step_active_left_entrance.feature = EHomeFeature.eHeroEvolve;
            // This path must equal the name used by the show-entrance step below, or the icon
            // lands on a button that stays hidden.
            _step_active_left_entrance.targetKey = "Anchor_RB/Pop/PanelH/GrpH/ArmyBtn";
            stepMgr.AppendStep(_step_active_left_entrance);

            Step_EventListener _feature_fly_done_listener = new Step_EventListener();
            _feature_fly_done_listener.desEventId = EEventID.eFeaturePicArriveTarget;
            // Blocks until the flying icon reports arrival. Only then is the army button
            // activated.
            stepMgr.AppendStep(_feature_fly_done_listener);

            Step_ActiveGameObject _open_entrance_step = new Step_ActiveGameObject();
            _open_entrance_step.b = true;
            _open_entrance_step._frame = GUIFrameID.eStageHomeFrame;
            _open_entrance_step.name = "Anchor_RB/Pop/PanelH/GrpH/ArmyBtn";
            stepMgr.AppendStep(_open_entrance_step);
            // Completion is recorded only after the button is shown.
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));
        }

        /// <summary>
        /// This static field is set before any instance exists, so the base constructor call and
        /// the sync step both read the same id.
        /// </summary>
        public static int GUIDE_ID = (int)ENewbieGuideTask.eNewFeatureEvolveFly;
    }
}
