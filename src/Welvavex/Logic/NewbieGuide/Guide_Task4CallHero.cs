/*
 * Builds guide 16, which starts after the stage read from unlock-table entry 80 is cleared and
 * eFirstUpdateRPGCamera has fired. On the home frame it points the hand at the quest button and,
 * once the quest list has loaded, at the quest list's done action. After the list loads again, the
 * guide sets _b = false on all list item colliders and syncs the id. It then sets the GoTo
 * collider off and leaves only the quest-close collider set for a final hand on the close button.
 */
using ZensaRix.Db;
using ZensaRix.Event;
using ZensaRix.UI;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Util;
namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_Task4CallHero : GuideBase
    {
        public static int GUIDE_ID = 16;

        public Guide_Task4CallHero() : base(GUIDE_ID)
        {
            // Read in the constructor as a local, so only the level-clear step below uses this
            // value.
            int stage_id = feature_unlock_info.GetDataById(80).unlock_level;

            stepMgr.AppendGroup();
            //登录进入主界面
            Step_Login2Home login   = new Step_Login2Home();
            stepMgr.AppendStep(login, -1);

            stepMgr.AppendGroup();
            Step_LevelClear level = new Step_LevelClear();
            level.stage_id = stage_id;
            stepMgr.AppendStep(level, -1);

            // The level-clear step comes before this camera event wait and the home-frame
            // listener, so the home steps follow both.
            Step_EventListener ev2 = new Step_EventListener();
            ev2.desEventId = EEventID.eFirstUpdateRPGCamera;
            stepMgr.AppendStep(ev2, -1);

            Step_FrameOpenListener frame = new Step_FrameOpenListener();
            frame.destFrameId = (int)GUIFrameID.eStageHomeFrame;
            stepMgr.AppendStep(frame, -1);

            Step_EnableColliders def = new Step_EnableColliders();
            def._colliderID = ENewbieColliderID.eHomeFrameQuest;
            stepMgr.AppendStep(def, -1);

            Step_ConditionListener condition = new Step_ConditionListener();
            condition.conditionCheckCB = StepCommon.WaitAnnouncementFrameClose;
            stepMgr.AppendStep(condition, -1);

            Step_EnableDragCamera c = new Step_EnableDragCamera();
            c.b = true;
            stepMgr.AppendStep(c, -1);

            Step_ShowAssistantNHand asst = new Step_ShowAssistantNHand();
            asst.sessionId = 20026;
            asst.mClickToDeactive = false;
            asst.frameEventId = GUIFrameEventID.eHome2Quest;
            asst._frameID = GUIFrameID.eStageHomeFrame;
            asst.hand_root = StepCommon.HOME_BTN_QUEST;
            stepMgr.AppendStep(asst, -1);

            frame = new Step_FrameOpenListener();
            frame.destFrameId = (int)GUIFrameID.eQuestFrame;
            stepMgr.AppendStep(frame, -1);

            condition = new Step_ConditionListener();
            condition.conditionCheckCB = StepCommon.WaitQuestListLoaded;
            stepMgr.AppendStep(condition, -1);

            // w, h and z and show_hand_bg false are set only on this hand step among these guides,
            // and mClickToDeactive is true.
            Step_ShowAssistantNShowHandOnListItem asst2 = new Step_ShowAssistantNShowHandOnListItem();
            asst2.root = "GameObject/root";
            asst2.show_mode = true;
            asst2.sessionId = 0;
            asst2.mClickToDeactive = true;
            asst2.frameEventId = GUIFrameEventID.eClickQuestDone;
            asst2.list_name = "UIRoot/Anchor/Panel/FrameNode/QuestFrame(Clone)/ScrollView/Grid";
            asst2.w = 20;
            asst2.h = 50;
            asst2.z = -500;
            asst2.show_hand_bg = false;
            stepMgr.AppendStep(asst2, -1);

            // Waiting for eQuestListLoaded again lets the list rebuild after eClickQuestDone
            // before its item colliders are set.
            Step_EventListener ev = new Step_EventListener();
            ev.desEventId = EEventID.eQuestListLoaded;
            stepMgr.AppendStep(ev, -1);

            Step_EnableListItemAllColliders e2 = new Step_EnableListItemAllColliders();
            e2._name = "UIRoot/Anchor/Panel/FrameNode/QuestFrame(Clone)/ScrollView/Grid";
            e2._b = false;
            stepMgr.AppendStep(e2, -1);

            // Sync is not last here: the GoTo collider, the close-collider set and the
            // close-button hand step are appended after it.
            Step_SyncGuideID syncId = new Step_SyncGuideID(GUIDE_ID);
            stepMgr.AppendStep(syncId, -1);

            Step_EnableCollider endAll = new Step_EnableCollider();
            endAll._name = "UIRoot/Anchor/Panel/FrameNode/QuestFrame(Clone)/ScrollView/Grid/ItemNode/quest(Clone)/GameObject/GoTo";
            endAll._b = false;
            stepMgr.AppendStep(endAll, -1);

            Step_EnableColliders endDisable = new Step_EnableColliders();
            endDisable._colliderID = ENewbieColliderID.eQuestFrameClose;
            stepMgr.AppendStep(endDisable, -1);

            // direction_x is set to true for this hand, which waits on eCloseQuest within
            // eQuestFrame.
            Step_ShowHandBtnClickEventListener btn = new Step_ShowHandBtnClickEventListener();
            btn.frameEventId = GUIFrameEventID.eCloseQuest;
            btn._frameID = GUIFrameID.eQuestFrame;
            btn.hand_root = StepCommon.QUEST_CLOSE;
            btn.direction_x = true;
            stepMgr.AppendStep(btn, -1);
        }
    }
}
