/*
 * Builds newbie guide 11 in its constructor as an ordered queue of steps on stepMgr. The first
 * group holds only the login-to-home step and the second holds the rest. The second group runs two
 * sections. The first opens the army button, works through the card list, equipment slot 1, the
 * equipment list and the close button, then restores colliders, drag and camera and syncs the
 * guide id. The second starts again from the home frame: it prompts a 3D building, waits for the
 * map frame, prompts the level object named by levelPath, waits for PVE info, prompts the play
 * button and finally opens all colliders.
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
    /// State is the static GUIDE_ID plus the levelPath field, which the constructor reads when it
    /// configures the second 3D hand step.
    /// </summary>
    public class Guide_HeroWearEquipment : GuideBase
    {
        /// <summary>
        /// The same value goes to the base constructor and to the Step_SyncGuideID in the middle of
        /// the group.
        /// </summary>
        public static int GUIDE_ID = 11;
        /// <summary>
        /// A scene path, not a UI path, handed to the 3D hand step as _name together with
        /// _name_go_stage "HomeRoot".
        /// </summary>
        private string levelPath ="SkyLayer4(isle)/map1/map01/island_small4";

        public Guide_HeroWearEquipment() : base (GUIDE_ID)
        {
            // The collider id that is opened just before the 3D hand on levelPath. The id and the
            // path are set independently, so pointing the guide at another level means updating
            // both.
            ENewbieColliderID level_collider = ENewbieColliderID.e3DCommonLevel4;

            {
                // Group holding only the login-to-home step.
                stepMgr.AppendGroup();
                stepMgr.AppendStep(new Step_Login2Home(), ScriptRetType.CONTINUE);
            }

            {
                // Both sections live in this one group, so the steps after the guide-id sync run
                // in the same sequence.
                stepMgr.AppendGroup();

                //主界面
                {
                    Step_FrameOpenListener s = new Step_FrameOpenListener();
                    s.destFrameId = (int)GUIFrameID.eStageHomeFrame;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // Unlike the other two guides, there is no eAllClose before this point; the
                    // army collider is opened before the announcement wait.
                    s._colliderID = ENewbieColliderID.eHomeFrameArmy;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }


                {
                    Step_ConditionListener s = new Step_ConditionListener();
                    s.conditionCheckCB = StepCommon.WaitAnnouncementFrameClose;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
                {
                    Step_EnableDragCamera s = new Step_EnableDragCamera();
                    // Camera drag is set true here, false after the equipment section, and true
                    // again at the start of the map section.
                    s.b = true;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ShowAssistantNHand s = new Step_ShowAssistantNHand();
                    s.sessionId = 20014;
                    s.mClickToDeactive = false;
                    s.frameEventId = GUIFrameEventID.eHome2Troops;
                    s._frameID = GUIFrameID.eStageHomeFrame;
                    // Reads HOME_BTN_ARMY against the home frame, the same target
                    // Guide_HeroLevelup uses.
                    s.hand_root = StepCommon.HOME_BTN_ARMY;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ConditionListener s = new Step_ConditionListener();
                    s.conditionCheckCB = StepCommon.WaitCardListLoaded;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
                //交换卡牌
                {
                    // Runs the exchange procedure after the card list has loaded and before list
                    // drag is locked.
                    Step_Procedure step = new Step_Procedure();
                    step.procedure = StepCommon.ExchgCardForNewbie;
                    stepMgr.AppendStep(step, ScriptRetType.CONTINUE);
                }
                {
                    Step_EnableListDrag s = new Step_EnableListDrag();
                    // Locked here and unlocked by the b = true step with the same path at the end
                    // of the equipment section.
                    s.name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView";
                    s.b = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
                {
                    Step_ShowAssistantNShowHandOnListItem s = new Step_ShowAssistantNShowHandOnListItem();
                    s.right = true;
                    s.show_mode = true;
                    s.sessionId = 20015;
                    s.mClickToDeactive = true;
                    s._index = 1;
                    s.frameEventId = GUIFrameEventID.eCardListCardSelect;
                    // Same list path and hand layout values as in Guide_HeroLevelup, with index 1.
                    s.list_name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView";
                    s.w = 40;
                    s.h = 100f;
                    s.z = -500f;
                    s.show_hand_bg = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_FrameOpenListener s = new Step_FrameOpenListener();
                    // Waits for the attribute frame whose slot collider and hand prompt follow.
                    s.destFrameId = (int)GUIFrameID.eCardAttrWithEquip;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableCapCollider s = new Step_EnableCapCollider();
                    s._b = false;
                    s._name = "UIRoot/Anchor/Panel/FrameNode/CardEquipment(Clone)/heroShow/mode";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // Opens only slot 1, the target of the next prompt, whose hand_root comes from
                    // StepCommon.CARD_EQUIPMENT_SLOT1.
                    s._colliderID = ENewbieColliderID.eCardEquipmentSlot1;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ShowAssistantNHand s = new Step_ShowAssistantNHand();
                    s.right = true;
                    s.sessionId = 0;
                    s.mClickToDeactive = false;
                    s.frameEventId = GUIFrameEventID.eOnClickAttrFrameEquip;
                    s._frameID = GUIFrameID.eCardAttrWithEquip;
                    s.hand_root = StepCommon.CARD_EQUIPMENT_SLOT1;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // All colliders are closed again after the slot click, ahead of the equipment
                    // list.
                    s.type = (int)EColliderState.eAllClose;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ConditionListener s = new Step_ConditionListener();
                    s.conditionCheckCB = StepCommon.WaitEquipListLoaded;
                    // The equipment list must be loaded before its Grid path is addressed by the
                    // drag steps below.
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableListDrag s = new Step_EnableListDrag();
                    s.b = false;
                    s.name = "UIRoot/Anchor/Panel/FrameNode/EquipControl3(Clone)/hero_list/HeroList/Grid";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_FrameOpenListener s = new Step_FrameOpenListener();
                    // A second wait on the attribute frame, placed after the equipment list has
                    // loaded.
                    s.destFrameId = (int)GUIFrameID.eCardAttrWithEquip;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableAllUIDragObject s = new Step_EnableAllUIDragObject();
                    s._b = false;
                    // Uses the same Grid path as the list-drag step above, so both the list drag
                    // and its drag objects are set false.
                    s._name = "UIRoot/Anchor/Panel/FrameNode/EquipControl3(Clone)/hero_list/HeroList/Grid";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ShowAssistantNShowHandOnListItem s = new Step_ShowAssistantNShowHandOnListItem();
                    // root is "close" and _index is left unset, so the step keeps its own default
                    // index, unlike the list-item steps above which set 1.
                    s.root = "close";
                    s.show_mode = true;
                    s.sessionId = 20016;
                    s.mClickToDeactive = true;
                    s.frameEventId = GUIFrameEventID.eEquipReplaceEquip;
                    s.list_name = "UIRoot/Anchor/Panel/FrameNode/EquipControl3(Clone)/hero_list/HeroList/Grid";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // Opens only the close collider ahead of the close-button prompt.
                    s._colliderID = ENewbieColliderID.eCardEquipmentClose;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ShowHandBtnClickEventListener s = new Step_ShowHandBtnClickEventListener();
                    s.frameEventId = GUIFrameEventID.eFrame_Close;
                    s._frameID = GUIFrameID.eCardAttrWithEquip;
                    // Relative to eCardAttrWithEquip and tied to the eFrame_Close frame event;
                    // direction_x and adjust_direction are set only on this step.
                    s.hand_root = "AnchorR/closeBtn";
                    s.direction_x = true;
                    s.adjust_direction = true;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
 
                }

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // Ends the equipment section by reopening all colliders and the card list
                    // subtree.
                    s.type = (int)EColliderState.eAllOpen;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableGoAllCollider s = new Step_EnableGoAllCollider();
                    s._b = true;
                    s._name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableDragCamera s = new Step_EnableDragCamera();
                    s.b = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableListDrag s = new Step_EnableListDrag();
                    // Restores list drag on the ScrollView locked earlier.
                    s.name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView";
                    s.b = true;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
                // The guide id is synced here, in the middle of the group, so every step below
                // still runs after the sync.
                stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID), ScriptRetType.CONTINUE);

                {
                    Step_FrameOpenListener s = new Step_FrameOpenListener();
                    // The map section starts by waiting for the home frame again and turning
                    // camera drag back on.
                    s.destFrameId = (int)GUIFrameID.eStageHomeFrame;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
                {
                    Step_EnableDragCamera s = new Step_EnableDragCamera();
                    s.b = true;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // Opens only the NewMap building collider before its 3D hand prompt.
                    s._colliderID = ENewbieColliderID.e3DBuildingNewMap;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ShowAssistantN3DHand s = new Step_ShowAssistantN3DHand();
                    s.big_prefab = false;
                    s.sessionId = 21000;
                    s.mClickToDeactive = false;
                    // This hand waits on the EEventID eClick3DBuilding rather than on a
                    // GUIFrameEventID, and _name is a scene path under Home_LD_Programing.
                    s.desEventId = EEventID.eClick3DBuilding;
                    s._frame = GUIFrameID.eStageHomeFrame;
                    s._name = "Home_LD_Programing/BuildingCollider/NewMap";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // Closes all colliders right after the building prompt, so only level_collider
                    // is open once the map frame appears.
                    s.type = (int)EColliderState.eAllClose;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_FrameOpenListener s = new Step_FrameOpenListener();
                    s.destFrameId = (int)GUIFrameID.eSelectMapFrame;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // Uses the local level_collider, paired with the levelPath target in the next
                    // step.
                    s._colliderID = level_collider;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ShowAssistantN3DHand s = new Step_ShowAssistantN3DHand();
                    s.big_prefab = false;
                    s.right = true;
                    s.sessionId = 21001;
                    s.mClickToDeactive = false;
                    s.desEventId = EEventID.eClick3DBuilding;
                    s._frame = GUIFrameID.eSelectMapFrame;
                    s._name_go_stage = "HomeRoot";
                    // _name_go_stage names the root "HomeRoot", and _name is the levelPath field;
                    // right is true.
                    s._name = levelPath;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ConditionListener s = new Step_ConditionListener();
                    // PVE info has to be loaded before the play collider is opened.
                    s.conditionCheckCB = StepCommon.WaitPveInfoLoaded;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
              
                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    s._colliderID = ENewbieColliderID.eSelectMapPlay;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
              
              
                {
                    Step_ShowAssistantNHand s = new Step_ShowAssistantNHand();
                    s.right = false;
                    s.show_mode = false;
                    s.sessionId = 21002;
                    s.mClickToDeactive = false;
                    s.frameEventId = GUIFrameEventID.eSelectMapPlay;
                    // Targets ePveStageInfoFrame, not the eSelectMapFrame waited on above;
                    // hand_root is StepCommon.MAP_PLAY.
                    s._frameID = GUIFrameID.ePveStageInfoFrame;
                    s.hand_root = StepCommon.MAP_PLAY;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // The last step in the group: colliders are reopened after the play prompt,
                    // and no step after it changes camera drag.
                    s.type = (int)EColliderState.eAllOpen;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
              

            }
        }



    }

}
