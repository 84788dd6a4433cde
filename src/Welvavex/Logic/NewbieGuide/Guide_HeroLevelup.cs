/*
 * Builds newbie guide 20 in its constructor as an ordered queue of steps on stepMgr. The first
 * group holds only the login-to-home step and the second holds the rest. The second group closes
 * all colliders and waits for the home frame and announcement. It then opens the army button,
 * waits for the card list, runs the card-exchange procedure, and locks list drag and three banner
 * buttons. Next come a hand prompt on a list item and waits for the card attribute and level-up
 * frames, then a prompt on the update button. It ends by reopening list drag, all colliders and
 * the card list subtree, turning camera drag off and syncing the guide id.
 */
using UnityEngine;
using ZensaRix.Util;
using Welvavex;
using Welvavex.Logic.Util;
using ZensaRix.UI;
using ZensaRix.Event;
using ZensaRix;
using Welvavex.Logic.Data;
namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// No state besides GUIDE_ID; the guide is fully defined by the step sequence built in the
    /// constructor.
    /// </summary>
    public class Guide_HeroLevelup : GuideBase
    {

        /// <summary>
        /// The same value reaches both the base constructor and the last Step_SyncGuideID.
        /// </summary>
        public static int GUIDE_ID = 20;

        public Guide_HeroLevelup() : base (GUIDE_ID)
        {
            {
                // Group holding only the login-to-home step.
                stepMgr.AppendGroup();
                stepMgr.AppendStep(new Step_Login2Home(), ScriptRetType.CONTINUE);
            }

            {
                // Every remaining step lives in this single group, appended in run order.
                stepMgr.AppendGroup();

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // Closing all colliders first means each later collider step opens only one
                    // target; eAllOpen near the end restores them.
                    s.type = (int)EColliderState.eAllClose;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_FrameOpenListener s = new Step_FrameOpenListener();
                    // Home frame and announcement gates both come before the army collider is
                    // opened.
                    s.destFrameId = (int)GUIFrameID.eStageHomeFrame;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ConditionListener s = new Step_ConditionListener();
                    s.conditionCheckCB = StepCommon.WaitAnnouncementFrameClose;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // Opens only the army button collider, which is the target of the next hand
                    // prompt.
                    s._colliderID = ENewbieColliderID.eHomeFrameArmy;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ShowAssistantNHand s = new Step_ShowAssistantNHand();
                    s.sessionId = 20045;
                    s.mClickToDeactive = false;
                    s.frameEventId = GUIFrameEventID.eHome2Troops;
                    s._frameID = GUIFrameID.eStageHomeFrame;
                    // hand_root comes from StepCommon.HOME_BTN_ARMY and is read against
                    // eStageHomeFrame.
                    s.hand_root = StepCommon.HOME_BTN_ARMY;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ConditionListener s = new Step_ConditionListener();
                    // The card list has to be loaded before the exchange procedure and the
                    // ScrollView path steps that follow.
                    s.conditionCheckCB = StepCommon.WaitCardListLoaded;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
                //交换卡牌
                {
                    Step_Procedure step = new Step_Procedure();
                    // Runs StepCommon.ExchgCardForNewbie as a procedure step, placed after the
                    // list-load condition and before list drag is locked.
                    step.procedure = StepCommon.ExchgCardForNewbie;
                    stepMgr.AppendStep(step, ScriptRetType.CONTINUE);
                }
                {
                    Step_EnableListDrag s = new Step_EnableListDrag();
                    // List drag is set to false here and restored by the b = true step with the
                    // identical path near the end.
                    s.name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView";
                    s.b = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableCollider s = new Step_EnableCollider();
                    // The close button, Filter and Sort are each set false by path. They all sit
                    // under CardList(Clone), which is the path the later Step_EnableGoAllCollider
                    // sets true.
                    s._name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/AnchorR/closeBtn";
                    s._b = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableCollider s = new Step_EnableCollider();
                    s._name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/Banner/Filter";
                    s._b = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableCollider s = new Step_EnableCollider();
                    s._name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/Banner/Sort";
                    s._b = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ShowAssistantNShowHandOnListItem s = new Step_ShowAssistantNShowHandOnListItem();
                    s.right = true;
                    s.show_mode = true;
                    s.sessionId = 20046;
                    s.mClickToDeactive = true;
                    s._index = 1;
                    s.frameEventId = GUIFrameEventID.eCardListCardSelect;
                    // Unlike Guide_HeroForm, list_name here is the ScrollView itself rather than
                    // its Grid. The w, h, z and show_hand_bg values match the list-item step in
                    // Guide_HeroWearEquipment.
                    s.list_name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView";
                    s.w = 40;
                    s.h = 100f;
                    s.z = -500f;
                    s.show_hand_bg = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_FrameOpenListener s = new Step_FrameOpenListener();
                    // Two frame-open waits in sequence: the card attribute frame first, then the
                    // level-up frame, which is the frame the next prompt targets.
                    s.destFrameId = (int)GUIFrameID.eCardAttrWithEquip;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_FrameOpenListener s = new Step_FrameOpenListener();
                    s.destFrameId = (int)GUIFrameID.eLevelUpFrame;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // Opens only the update button collider before its hand prompt.
                    s._colliderID = ENewbieColliderID.eNewLevelUpUpdateBtn;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ShowAssistantNHand s = new Step_ShowAssistantNHand();
                    s.sessionId = 20047;
                    s.mClickToDeactive = false;
                    s.frameEventId = GUIFrameEventID.eLevelUpConfirm;
                    s._frameID = GUIFrameID.eLevelUpFrame;
                    // Relative to eLevelUpFrame and tied to the eLevelUpConfirm frame event.
                    s.hand_root = "PromotionInfo/UpdateBtn/Background";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                
                {
                    Step_EnableListDrag s = new Step_EnableListDrag();
                    s.name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView";
                    // Restores list drag on the path locked earlier.
                    s.b = true;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // Undoes the eAllClose at the start of the group.
                    s.type = (int)EColliderState.eAllOpen;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
                {
                    Step_EnableGoAllCollider s = new Step_EnableGoAllCollider();
                    s._b = true;
                    // CardList(Clone) is an ancestor of the close, Filter and Sort paths disabled
                    // above.
                    s._name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableDragCamera s = new Step_EnableDragCamera();
                    // This guide sets camera drag only once, to false, here at the end.
                    s.b = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                // Last step, so the guide id is synced after every restore step has been queued.
                stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID), ScriptRetType.CONTINUE);

            }

        }

 

    }

}
