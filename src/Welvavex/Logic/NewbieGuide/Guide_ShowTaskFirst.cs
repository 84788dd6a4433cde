/*
 * Builds guide 5. It leads from the home screen through the quest button and the first quest's
 * go-to entry into the stage-info frame, then into battle, and waits for the stage with id 1101 to
 * be cleared. In battle the step order brackets a paused stretch. A card-group registration is
 * made, the guide waits for an energy update that EnergyUpdate1 accepts, and then time is paused.
 * While paused, the hand shows on BATTLE_SKILL1 with only that collider set applied. Time then
 * resumes and the registration is removed.
 */
using ZensaRix.Event;
using ZensaRix.UI;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Util;
namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_ShowTaskFirst : GuideBase
    {
        public static int GUIDE_ID = 5;

        public Guide_ShowTaskFirst() : base(GUIDE_ID)
        {
            stepMgr.AppendGroup();
            //登录进入主界面
            Step_Login2Home login   = new Step_Login2Home();
            stepMgr.AppendStep(login, -1);

            stepMgr.AppendGroup();

            Step_FrameOpenListener frame = new Step_FrameOpenListener();
            frame.destFrameId = (int)GUIFrameID.eStageHomeFrame;
            stepMgr.AppendStep(frame, -1);

            // Only the eHomeFrameQuest set is applied, matching the hand step's eHome2Quest frame
            // event.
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
            asst.sessionId = 20003;
            asst.mClickToDeactive = false;
            asst.frameEventId = GUIFrameEventID.eHome2Quest;
            asst._frameID = GUIFrameID.eStageHomeFrame;
            asst.hand_root = StepCommon.HOME_BTN_QUEST;
            stepMgr.AppendStep(asst, -1);

            condition = new Step_ConditionListener();
            condition.conditionCheckCB = StepCommon.WaitQuestListLoaded;
            stepMgr.AppendStep(condition, -1);

            // After the quest list condition passes, all colliders are closed, and the first
            // quest(Clone) item under ItemNode also gets _b = false.
            Step_EnableColliders all = new Step_EnableColliders();
            all.type = (int)EColliderState.eAllClose;
            stepMgr.AppendStep(all, -1);

            Step_EnableCollider ec = new Step_EnableCollider();
            ec._name = "UIRoot/Anchor/Panel/FrameNode/QuestFrame(Clone)/ScrollView/Grid/ItemNode/quest(Clone)";
            ec._b = false;
            stepMgr.AppendStep(ec, -1);

            // root "GameObject/root" is passed along with the Grid list_name. This hand step waits
            // for eQuestGoTo, and no _index is set on it here.
            Step_ShowAssistantNShowHandOnListItem handShander = new Step_ShowAssistantNShowHandOnListItem();
            handShander.root = "GameObject/root";
            handShander.show_mode = false;
            handShander.sessionId = 20004;
            handShander.mClickToDeactive = false;
            handShander.frameEventId = GUIFrameEventID.eQuestGoTo;
            handShander.list_name = "UIRoot/Anchor/Panel/FrameNode/QuestFrame(Clone)/ScrollView/Grid";
            stepMgr.AppendStep(handShander, -1);
            
            frame = new Step_FrameOpenListener();
            frame.destFrameId = (int)GUIFrameID.ePveStageInfoFrame;
            stepMgr.AppendStep(frame, -1);

            Step_EnableColliders all2 = new Step_EnableColliders();
            all2._colliderID = ENewbieColliderID.eSelectMapPlay;
            stepMgr.AppendStep(all2, -1);

            Step_ShowAssistantNHand asst2 = new Step_ShowAssistantNHand();
            asst2.show_mode = false;
            asst2.sessionId = 20005;
            asst2.mClickToDeactive = false;
            asst2.frameEventId = GUIFrameEventID.eSelectMapPlay;
            asst2._frameID = GUIFrameID.ePveStageInfoFrame;
            asst2.hand_root = StepCommon.MAP_PLAY;
            stepMgr.AppendStep(asst2, -1);


            // onDestFrameAfterActived runs StageBattleActived once the battle frame is active,
            // which turns off the current battle's camera control.
            frame = new Step_FrameOpenListener();
            frame.destFrameId = (int)GUIFrameID.eStageBattleFrame;
            frame.onDestFrameAfterActived = StageBattleActived;
            stepMgr.AppendStep(frame, -1);

            Step_EnableColliders all4 = new Step_EnableColliders();
            all4.type = (int)EColliderState.eAllClose;
            stepMgr.AppendStep(all4, -1);

            // The register and unregister steps enclose the whole paused stretch, so the
            // registration lasts until time runs again.
            Step_RegisterOnGroupCanSelectedEventByCardID register = new Step_RegisterOnGroupCanSelectedEventByCardID();
            stepMgr.AppendStep(register, -1);

            // onReceiveEvent filters eEnergyUpdate through EnergyUpdate1.
            Step_EventListener ev2 = new Step_EventListener();
            ev2.desEventId = EEventID.eEnergyUpdate;
            ev2.onReceiveEvent = EnergyUpdate1;
            stepMgr.AppendStep(ev2, -1);

            // timePauseOrRun true here and false in pause2 bracket the skill hand step.
            Step_PauseTime pause = new Step_PauseTime();
            pause.timePauseOrRun = true;
            stepMgr.AppendStep(pause, -1);

            Step_EnableColliders stand = new Step_EnableColliders();
            stand._colliderID = ENewbieColliderID.eBattleMainUISkill1;
            stepMgr.AppendStep(stand, -1);

            Step_EnableScreenDrag screenDrag = new Step_EnableScreenDrag();
            screenDrag.enable = false;
            stepMgr.AppendStep(screenDrag, -1);

            Step_ShowAssistantNHand asst3 = new Step_ShowAssistantNHand();
            asst3.right = true;
            asst3.sessionId = 19992;
            asst3.mClickToDeactive = false;
            // eNone is given as the frame event for this hand step, while every other hand step in
            // this guide names a specific one.
            asst3.frameEventId = GUIFrameEventID.eNone;
            asst3._frameID = GUIFrameID.eStageBattleFrame;
            asst3.hand_root = StepCommon.BATTLE_SKILL1;
            stepMgr.AppendStep(asst3, -1);

            Step_PauseTime pause2 = new Step_PauseTime();
            pause2.timePauseOrRun = false;
            stepMgr.AppendStep(pause2, -1);

            Step_UnregisterOnGroupCanSelectedEventByCardID unregister = new Step_UnregisterOnGroupCanSelectedEventByCardID();
            stepMgr.AppendStep(unregister, -1);

            Step_EnableColliders all5 = new Step_EnableColliders();
            all5.type = (int)EColliderState.eAllOpen;
            stepMgr.AppendStep(all5, -1);

            // A fixed stage id of 1101 is used here, whereas the other guides read their stage
            // from the unlock table.
            Step_LevelClear level = new Step_LevelClear();
            level.stage_id = 1101;
            stepMgr.AppendStep(level, -1);

            Step_SyncGuideID syncId = new Step_SyncGuideID(GUIDE_ID);
            stepMgr.AppendStep(syncId, -1);

        }
        /// <summary>
        /// Accepts only an update for player side 0 and legion 1. Side 0 with legion 2 gives false,
        /// and so does side 1 with legion 1.
        /// </summary>
        private bool EnergyUpdate1(EventDataBase data)
        {
            Event_EnergyUpdate ev = (Event_EnergyUpdate)data;
            if (ev.playerSide == 0 && ev.legionId == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// GetCurStageBattle is called without a null check, so this callback assumes a battle
        /// already exists once the battle frame is active.
        /// </summary>
        private void StageBattleActived(GUIFrame frame)
        {
            StageBattle battle = StageBattleFactory.GetCurStageBattle();
            battle.EnableCameraControl(false);
        }
    }
}
