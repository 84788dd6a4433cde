/*
 * Builds newbie guide 15 entirely in its constructor, by queuing configured step objects on
 * stepMgr, starting on the home frame and working through the battle-formation frames and the
 * battle card list. Steps go into two groups. The first holds only the login-to-home step, and the
 * second holds everything else in the order it is appended. The second group starts by closing all
 * colliders and turning camera drag on. It then opens one collider id or path at a time before
 * each hand prompt, and finally reverses those changes before the guide id is synced. OnShowHand
 * is passed as a callback to the list-item hand step and resizes the card portrait inside that
 * list.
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
    /// All behaviour is fixed when the object is built, and the class keeps no state besides
    /// GUIDE_ID. The steps and their order live only in what the constructor hands to stepMgr.
    /// </summary>
    public class Guide_HeroForm : GuideBase
    {
        /// <summary>
        /// A mutable static that is read twice, once for the base constructor and once for the
        /// final Step_SyncGuideID, so both get the same id as long as nothing reassigns it between
        /// those reads.
        /// </summary>
        public static int GUIDE_ID = 15;

        public Guide_HeroForm()
            : base(GUIDE_ID)
        {

            {
                // This group holds only Step_Login2Home, which keeps that step apart from the
                // walkthrough group appended next.
                stepMgr.AppendGroup();
                stepMgr.AppendStep(new Step_Login2Home(), ScriptRetType.CONTINUE);
            }

            {
                // Every remaining step is appended to this second group, in source order, and each
                // one passes ScriptRetType.CONTINUE.
                stepMgr.AppendGroup();

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // eAllClose comes first so that the later steps, which enable one collider id
                    // or one path each, are the only inputs opened. The eAllOpen step near the end
                    // is its counterpart.
                    s.type = (int)EColliderState.eAllClose;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_FrameOpenListener s = new Step_FrameOpenListener();
                    // Comes before the first hand prompt, whose _frameID is this same
                    // eStageHomeFrame. It is followed by the announcement condition, so both gates
                    // come before any collider is opened.
                    s.destFrameId = (int)GUIFrameID.eStageHomeFrame;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ConditionListener s = new Step_ConditionListener();
                    s.conditionCheckCB = StepCommon.WaitAnnouncementFrameClose;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableDragCamera s = new Step_EnableDragCamera();
                    // Sets camera drag to true; the step near the end with b = false is the only
                    // other camera-drag step in this guide.
                    s.b = true;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // Opens the formation collider id just before the hand prompt on FormationBtn,
                    // so the prompted target is the one opened input.
                    s._colliderID = ENewbieColliderID.eHomeFrameFormation;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ShowAssistantNHand s = new Step_ShowAssistantNHand();
                    s.sessionId = 20021;
                    s.mClickToDeactive = false;
                    s.frameEventId = GUIFrameEventID.eHome2Form;
                    s._frameID = GUIFrameID.eStageHomeFrame;
                    // hand_root is relative to the frame named by _frameID (the home frame),
                    // unlike the _name and list paths below, which start at UIRoot.
                    s.hand_root = "Anchor_RB/Pop/PanelV/GrpV/FormationBtn";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // This id is enabled here and again after the Grid1 and Grid2 steps, with
                    // nothing in this file disabling it between those two points.
                    s._colliderID = ENewbieColliderID.eEditBattleFormChangeHeroBig3;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EventListener s = new Step_EventListener();
                    // Two waits run back to back, the load-finished event and then the
                    // eChangeFormArmy frame opening. Both must pass before anything under
                    // EditBattleForm(Clone) is addressed.
                    s.desEventId = EEventID.eFormLoadFinshed;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_FrameOpenListener s = new Step_FrameOpenListener();
                    s.destFrameId = (int)GUIFrameID.eChangeFormArmy;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableGoAllCollider s = new Step_EnableGoAllCollider();
                    // These are full scene paths, and the "(Clone)" suffix is the name Unity gives
                    // an instantiated prefab, so renaming the prefab or moving Form0 breaks the
                    // lookup. Only Grid1 and Grid2 get _b = false here, which leaves Grid3 for the
                    // hand prompt.
                    s._name = "UIRoot/Anchor/Panel/FrameNode/EditBattleForm(Clone)/Form0/Grid1/CardBack/background/cardPos";
                    s._b = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableGoAllCollider s = new Step_EnableGoAllCollider();
                    s._name = "UIRoot/Anchor/Panel/FrameNode/EditBattleForm(Clone)/Form0/Grid2/CardBack/background/cardPos";
                    s._b = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                //卡牌 1,2 先不开

                {
                    // Re-enables the same collider id after the two grid steps, immediately before
                    // the hand prompt on Grid3.
                    Step_EnableColliders s = new Step_EnableColliders();
                    s._colliderID = ENewbieColliderID.eEditBattleFormChangeHeroBig3;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ShowAssistantNHand s = new Step_ShowAssistantNHand();
                    s.sessionId = 0;
                    s.mClickToDeactive = false;
                    s.frameEventId = GUIFrameEventID.eFormFrameChangeTeam;
                    s._frameID = GUIFrameID.eChangeFormArmy;
                    // Points at Form0/Grid3 relative to eChangeFormArmy, which is the one slot of
                    // the three left out of the _b = false steps above.
                    s.hand_root = "Form0/Grid3";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ConditionListener s = new Step_ConditionListener();
                    // Gates on the battle card list being loaded before its ScrollView is
                    // addressed by path in the next steps.
                    s.conditionCheckCB = StepCommon.WaitBattleCardListLoaded;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableListDrag s = new Step_EnableListDrag();
                    // Sets list drag to false; the matching step with b = true near the end uses
                    // this exact path, so the two strings must stay in step.
                    s.name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)Battle/ScrollView";
                    s.b = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ShowAssistantNShowHandOnListItem s = new Step_ShowAssistantNShowHandOnListItem();
                    s.right = true;
                    s.show_mode = true;
                    s.sessionId = 0;
                    s.mClickToDeactive = true;
                    // _index is 1, list_name is the Grid under the ScrollView disabled above, and
                    // OnShowHand is attached as the onShowHand callback. This is the only hand
                    // step in this guide with mClickToDeactive set to true.
                    s._index = 1;
                    s.frameEventId = GUIFrameEventID.eCardListCardSelect;
                    s.list_name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)Battle/ScrollView/Grid";
                    s.onShowHand = OnShowHand;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EventListener s = new Step_EventListener();
                    // Waits for a second load-finished event before the slot paths are set again.
                    s.desEventId = EEventID.eFormLoadFinshed;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableGoAllCollider s = new Step_EnableGoAllCollider();
                    // Repeats the Grid1 and Grid2 steps after that second event, and this time
                    // Grid3 is added, so all three cardPos paths under Form0 end up with _b =
                    // false.
                    s._name = "UIRoot/Anchor/Panel/FrameNode/EditBattleForm(Clone)/Form0/Grid1/CardBack/background/cardPos";
                    s._b = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableGoAllCollider s = new Step_EnableGoAllCollider();
                    s._name = "UIRoot/Anchor/Panel/FrameNode/EditBattleForm(Clone)/Form0/Grid2/CardBack/background/cardPos";
                    s._b = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableGoAllCollider s = new Step_EnableGoAllCollider();
                    s._name = "UIRoot/Anchor/Panel/FrameNode/EditBattleForm(Clone)/Form0/Grid3/CardBack/background/cardPos";
                    s._b = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // Opens only the close collider id, ahead of the hand prompt on the close
                    // button.
                    s._colliderID = ENewbieColliderID.eEditBattleFormClose;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

 

                {
                    Step_ShowAssistantNHand s = new Step_ShowAssistantNHand();
                    s.sessionId = 0;
                    s.mClickToDeactive = false;
                    s.frameEventId = GUIFrameEventID.eChangeFormBottom;
                    s._frameID = GUIFrameID.eChangeFormArmy;
                    // Relative to eChangeFormArmy, the same frame as the Grid3 prompt, but tied to
                    // the eChangeFormBottom frame event.
                    s.hand_root = "AnchorR/closeBtn";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableListDrag s = new Step_EnableListDrag();
                    s.name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)Battle/ScrollView";
                    // Undoes the b = false step on the same ScrollView path.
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
                    s._name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)Battle";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
                {
                    Step_EnableGoAllCollider s = new Step_EnableGoAllCollider();
                    // Form0 is an ancestor of all three cardPos paths set to false earlier, and
                    // this is the only later step in the file that names that subtree with _b =
                    // true.
                    s._name = "UIRoot/Anchor/Panel/FrameNode/EditBattleForm(Clone)/Form0";
                    s._b = true;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
                {
                    Step_EnableDragCamera s = new Step_EnableDragCamera();
                    // Turns camera drag back off, the counterpart of the b = true step near the
                    // start.
                    s.b = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                // This is the last step, so the guide id is synced only after every prompt and
                // every restore step above it.
                stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID), ScriptRetType.CONTINUE);

            }
        }

        /// <summary>
        /// Returns true in every case, because this is its only return. Whatever reads the result
        /// is the step that holds the callback.
        /// </summary>
        bool OnShowHand()
        {
            // The path extends the list_name given to the list-item step with
            // ItemNode/White_Prefab(Clone)/Card/Portrait. GameObject.Find only finds active
            // objects, so the portrait must be active under that exact path when this runs.
            GameObject card = GameObject.Find("UIRoot/Anchor/Panel/FrameNode/CardList(Clone)Battle/ScrollView/Grid/ItemNode/White_Prefab(Clone)/Card/Portrait");
            // Resets local scale to 1 and sets the UITexture size to 135 by 135, so the portrait
            // is drawn at 135 x 135 units whatever scale it had before. The component is read with
            // GetComponent, so the object must carry a UITexture.
            card.transform.localScale = new Vector3(1, 1, 1);
            UITexture text = card.GetComponent<UITexture>();
            text.width = 135;
            text.height = 135;
            return true;
        }

    }

}
