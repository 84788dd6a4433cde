/*
 * Builds guide 18, which walks the player from the home screen into formation editing and through
 * one card swap. After login, all colliders are closed and the guide waits for the home frame and
 * the announcement condition. The hand then goes to the formation button and, once the form has
 * loaded, to slot Grid4 while Grid1 to Grid3 are disabled. A procedure exchanges a battle card,
 * and the hand marks list item 1. After the form reloads, every slot is disabled and the hand
 * moves to the close button. The guide ends by restoring what it changed and syncing the id.
 */
using ZensaRix.Event;
using ZensaRix.UI;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Util;
namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_SecondHeroForm : GuideBase
    {
        public static int GUIDE_ID = 18;

        public Guide_SecondHeroForm() : base(GUIDE_ID)
        {
            stepMgr.AppendGroup();
            //登录进入主界面
            Step_Login2Home login   = new Step_Login2Home();
            stepMgr.AppendStep(login, -1);

            stepMgr.AppendGroup();

            // Here colliders close before the home-frame wait, so nothing on the home screen is
            // clickable while the announcement condition is pending.
            Step_EnableColliders allDisable = new Step_EnableColliders();
            allDisable.type = (int)EColliderState.eAllClose;
            stepMgr.AppendStep(allDisable, -1);

            Step_FrameOpenListener frame = new Step_FrameOpenListener();
            frame.destFrameId = (int)GUIFrameID.eStageHomeFrame;
            stepMgr.AppendStep(frame, -1);

            Step_ConditionListener condition = new Step_ConditionListener();
            condition.conditionCheckCB = StepCommon.WaitAnnouncementFrameClose;
            stepMgr.AppendStep(condition, -1);

            Step_EnableDragCamera c = new Step_EnableDragCamera();
            c.b = true;
            stepMgr.AppendStep(c, -1);

            // Only the eHomeFrameFormation set is applied, paired with the hand step whose
            // frameEventId is eHome2Form.
            Step_EnableColliders home = new Step_EnableColliders();
            home._colliderID = ENewbieColliderID.eHomeFrameFormation;
            stepMgr.AppendStep(home, -1);

            Step_ShowAssistantNHand powerTips = new Step_ShowAssistantNHand();
            powerTips.sessionId = 20029;
            powerTips.mClickToDeactive = false;
            powerTips.frameEventId = GUIFrameEventID.eHome2Form;
            powerTips._frameID = GUIFrameID.eStageHomeFrame;
            powerTips.hand_root = "Anchor_RB/Pop/PanelV/GrpV/FormationBtn";
            stepMgr.AppendStep(powerTips, -1);
            
            // Waits for eFormLoadFinshed before the eChangeFormArmy frame listener, so the slot
            // paths below are only touched after that event.
            Step_EventListener ev = new Step_EventListener();
            ev.desEventId = EEventID.eFormLoadFinshed;
            stepMgr.AppendStep(ev, -1);
                

            frame = new Step_FrameOpenListener();
            frame.destFrameId = (int)GUIFrameID.eChangeFormArmy;
            stepMgr.AppendStep(frame, -1);

            // Slots 1 to 3 under Form0 are set with _b = false, one step each, and the
            // eEditBattleFormChangeHeroBig4 set follows for the fourth.
            Step_EnableGoAllCollider hero1 = new Step_EnableGoAllCollider();
            hero1._name = "UIRoot/Anchor/Panel/FrameNode/EditBattleForm(Clone)/Form0/Grid1/CardBack/background/cardPos";
            hero1._b = false;
            stepMgr.AppendStep(hero1, -1);

            Step_EnableGoAllCollider hero2 = new Step_EnableGoAllCollider();
            hero2._name = "UIRoot/Anchor/Panel/FrameNode/EditBattleForm(Clone)/Form0/Grid2/CardBack/background/cardPos";
            hero2._b = false;
            stepMgr.AppendStep(hero2, -1);

            Step_EnableGoAllCollider hero3 = new Step_EnableGoAllCollider();
            hero3._name = "UIRoot/Anchor/Panel/FrameNode/EditBattleForm(Clone)/Form0/Grid3/CardBack/background/cardPos";
            hero3._b = false;
            stepMgr.AppendStep(hero3, -1);

            Step_EnableColliders hero4 = new Step_EnableColliders();
            hero4._colliderID = ENewbieColliderID.eEditBattleFormChangeHeroBig4;
            stepMgr.AppendStep(hero4, -1);

            Step_ShowAssistantNHand powerTips3 = new Step_ShowAssistantNHand();
            powerTips3.sessionId = 0;
            powerTips3.mClickToDeactive = false;
            powerTips3.frameEventId = GUIFrameEventID.eFormFrameChangeTeam;
            powerTips3._frameID = GUIFrameID.eChangeFormArmy;
            // hand_root "Form0/Grid4" is relative to the eChangeFormArmy frame and points at the
            // one slot left out of the _b = false steps above.
            powerTips3.hand_root = "Form0/Grid4";
            stepMgr.AppendStep(powerTips3, -1);
            

            // The card-list condition has to pass before the exchange procedure runs, so
            // StepCommon.ExchgBattleCardForNewbie is not reached before WaitBattleCardListLoaded
            // passes.
            condition = new Step_ConditionListener();
            condition.conditionCheckCB = StepCommon.WaitBattleCardListLoaded;
            stepMgr.AppendStep(condition, -1);

            Step_Procedure proc = new Step_Procedure();
            proc.procedure = StepCommon.ExchgBattleCardForNewbie;
            stepMgr.AppendStep(proc, -1);

            // Both the card list's colliders and its ScrollView drag are set off, with the same
            // CardList(Clone)Battle root the end of the guide sets back on.
            Step_EnableGoAllCollider endDisable = new Step_EnableGoAllCollider();
            endDisable._b = false;
            endDisable._name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)Battle";
            stepMgr.AppendStep(endDisable, -1);

            Step_EnableListDrag endDrag = new Step_EnableListDrag();
            endDrag.name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)Battle/ScrollView";
            endDrag.b = false;
            stepMgr.AppendStep(endDrag, -1);

            // _index = 1 selects a list item by position inside the Grid path. With
            // mClickToDeactive true it is the only hand step in this guide that can be dismissed
            // by a click.
            Step_ShowAssistantNShowHandOnListItem shander = new Step_ShowAssistantNShowHandOnListItem();
            shander.right = true;
            shander.show_mode = true;
            shander.sessionId = 0;
            shander.mClickToDeactive = true;
            shander._index = 1;
            shander.frameEventId = GUIFrameEventID.eCardListCardSelect;
            shander.list_name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)Battle/ScrollView/Grid";
            stepMgr.AppendStep(shander, -1);

            // The second eFormLoadFinshed wait lets the form reload after the card is selected,
            // before its slots are touched again.
            ev = new Step_EventListener();
            ev.desEventId = EEventID.eFormLoadFinshed;
            stepMgr.AppendStep(ev, -1);

            // This time all four slots, Grid4 included, are set with _b = false, so only the
            // eEditBattleFormClose set applied next remains for the close button.
            Step_EnableGoAllCollider hero11 = new Step_EnableGoAllCollider();
            hero11._name = "UIRoot/Anchor/Panel/FrameNode/EditBattleForm(Clone)/Form0/Grid1/CardBack/background/cardPos";
            hero11._b = false;
            stepMgr.AppendStep(hero11, -1);

            Step_EnableGoAllCollider hero21 = new Step_EnableGoAllCollider();
            hero21._name = "UIRoot/Anchor/Panel/FrameNode/EditBattleForm(Clone)/Form0/Grid2/CardBack/background/cardPos";
            hero21._b = false;
            stepMgr.AppendStep(hero21, -1);

            Step_EnableGoAllCollider hero31 = new Step_EnableGoAllCollider();
            hero31._name = "UIRoot/Anchor/Panel/FrameNode/EditBattleForm(Clone)/Form0/Grid3/CardBack/background/cardPos";
            hero31._b = false;
            stepMgr.AppendStep(hero31, -1);

            Step_EnableGoAllCollider hero41 = new Step_EnableGoAllCollider();
            hero41._name = "UIRoot/Anchor/Panel/FrameNode/EditBattleForm(Clone)/Form0/Grid4/CardBack/background/cardPos";
            hero41._b = false;
            stepMgr.AppendStep(hero41, -1);

            Step_EnableColliders hero5 = new Step_EnableColliders();
            hero5._colliderID = ENewbieColliderID.eEditBattleFormClose;
            stepMgr.AppendStep(hero5, -1);

            Step_ShowAssistantNHand powerTips2 = new Step_ShowAssistantNHand();
            powerTips2.sessionId = 0;
            powerTips2.mClickToDeactive = false;
            powerTips2.frameEventId = GUIFrameEventID.eChangeFormBottom;
            powerTips2._frameID = GUIFrameID.eChangeFormArmy;
            powerTips2.hand_root = "AnchorR/closeBtn";
            stepMgr.AppendStep(powerTips2, -1);

            // Undoes the changes made during the guide. List drag and Form0 colliders come back
            // on, and camera drag goes off again. The card list path here is the same as the one
            // that was turned off.
            Step_EnableListDrag endDrag2 = new Step_EnableListDrag();
            endDrag2.name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)Battle/ScrollView";
            endDrag2.b = true;
            stepMgr.AppendStep(endDrag2, -1);

            Step_EnableGoAllCollider hero22 = new Step_EnableGoAllCollider();
            hero22._name = "UIRoot/Anchor/Panel/FrameNode/EditBattleForm(Clone)/Form0";
            hero22._b = true;
            stepMgr.AppendStep(hero22, -1);

            Step_EnableDragCamera drag = new Step_EnableDragCamera();
            drag.b = false;
            stepMgr.AppendStep(drag, -1);
            
            // This step mirrors endDisable above with _b = true on the same card-list root.
            Step_EnableGoAllCollider endAll = new Step_EnableGoAllCollider();
            endAll._b = true;
            endAll._name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)Battle";
            stepMgr.AppendStep(endAll, -1);

            // Syncing last means the id is only sent after every restore step has run.
            Step_SyncGuideID syncId = new Step_SyncGuideID(GUIDE_ID);
            stepMgr.AppendStep(syncId, -1);

        }
    }
}
