/*
 * Builds the whole tutorial in the constructor as a fixed list of steps in two groups, each step
 * appended with CONTINUE. The first group only gets the player from login to the home screen. The
 * second group shuts every collider and waits for the home frame and for the announcement check.
 * It then reopens one control at a time and shows a hand on it: the army button, a card in the
 * list, the third tab and finally skill 1's level-up button. Each frame-open or condition step
 * sits before the hand that needs its UI. After the last hand, every lock is undone and the guide
 * id is synced last.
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
    /// Tutorial that takes the player to a hero's skill tab and has them upgrade the first skill.
    /// </summary>
    public class Guide_HeroSkillLevelUp : GuideBase
    {

        /// <summary>
        /// Used both as this guide's base id and as the id recorded at the end.
        /// </summary>
        public static int GUIDE_ID = 22;

        /// <summary>
        /// GUIDE_ID is a static field rather than a constant, so a change to it before construction
        /// changes both the base id and the synced id.
        /// </summary>
        public Guide_HeroSkillLevelUp() : base (GUIDE_ID)
        {
            {
                // Group one holds only Step_Login2Home.
                stepMgr.AppendGroup();
                stepMgr.AppendStep(new Step_Login2Home(), ScriptRetType.CONTINUE);
            }

            {
                // Every remaining step, up to the id sync, is in this second group, so the locks,
                // hands and unlocks run as one sequence.
                stepMgr.AppendGroup();

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // Paired with the eAllOpen step near the end. In between, only the controls
                    // reopened one by one below can be used.
                    s.type = (int)EColliderState.eAllClose;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    // The frame cache is reset before waiting for home, unlike the other guides
                    // here.
                    Step_BackFrameCache s = new Step_BackFrameCache();
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_FrameOpenListener s = new Step_FrameOpenListener();
                    // Later steps point at home-frame buttons, so they come after this wait for
                    // the home frame to open.
                    s.destFrameId = (int)GUIFrameID.eStageHomeFrame;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ConditionListener s = new Step_ConditionListener();
                    // Placed after the home frame opens and before the first hand step, so the
                    // hand does not start before this condition holds.
                    s.conditionCheckCB = StepCommon.WaitAnnouncementFrameClose;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableDragCamera s = new Step_EnableDragCamera();
                    // The same step type runs again near the end with the opposite setting.
                    s.b = true;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // Only the army button's collider is reopened, matching HOME_BTN_ARMY, which
                    // the next hand points to.
                    s._colliderID = ENewbieColliderID.eHomeFrameArmy;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ShowAssistantNHand s = new Step_ShowAssistantNHand();
                    // The session ids 20030, 20031 and 20032 follow the order in which the hands
                    // appear; the list hand uses 0.
                    s.sessionId = 20030;
                    s.mClickToDeactive = false;
                    s.frameEventId = GUIFrameEventID.eHome2Troops;
                    s._frameID = GUIFrameID.eStageHomeFrame;
                    s.hand_root = StepCommon.HOME_BTN_ARMY;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ConditionListener s = new Step_ConditionListener();
                    // The scroll view lock and the card swap that follow both act on the card
                    // list, so they come after this wait.
                    s.conditionCheckCB = StepCommon.WaitCardListLoaded;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    // Unlike the other guides, list drag is locked before the card swap runs.
                    Step_EnableListDrag s = new Step_EnableListDrag();
                    // This scroll view path appears three times: here, in the list hand, and in
                    // the unlock near the end. All three must be kept equal.
                    s.name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView";
                    s.b = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
                //交换卡牌
                {
                    Step_Procedure step = new Step_Procedure();
                    // Runs after the list lock and before the list hand, so the hand step starts
                    // only once the swap procedure has run.
                    step.procedure = StepCommon.ExchgCardForNewbie;
                    stepMgr.AppendStep(step, ScriptRetType.CONTINUE);
                }

                {
                    Step_ShowAssistantNShowHandOnListItem s = new Step_ShowAssistantNShowHandOnListItem();
                    s.right = true;
                    s.show_mode = true;
                    s.sessionId = 0;
                    // Unlike the other hand steps in this guide, this one has mClickToDeactive set
                    // to true.
                    s.mClickToDeactive = true;
                    // The hand targets list item _index 1 in the same scroll view that was locked
                    // above.
                    s._index = 1;
                    s.frameEventId = GUIFrameEventID.eCardListCardSelect;
                    s.list_name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView";
                    s.w = 40;
                    s.h = 100f;
                    s.z = -500f;
                    s.show_hand_bg = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_FrameOpenListener s = new Step_FrameOpenListener();
                    // Waits for the card attribute frame, whose tab button the next two steps use.
                    s.destFrameId = (int)GUIFrameID.eCardAttrWithEquip;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    // Only the third tab button is unlocked, so the player can only go to the
                    // skill tab.
                    Step_EnableColliders s = new Step_EnableColliders();
                    s._colliderID = ENewbieColliderID.eNewOperateCardBannerBtn3;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_ShowAssistantNHand s = new Step_ShowAssistantNHand();
                    s.sessionId = 20031;
                    // hand_root here is a path relative to the frame, while the skill paths below
                    // are full scene paths starting at UIRoot.
                    s.mClickToDeactive = false;
                    s.frameEventId = GUIFrameEventID.eOperateCard_Tab;
                    s._frameID = GUIFrameID.eCardAttrWithEquip;
                    s.hand_root = "Tab/BannerBtn3";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    // Waits for the skill frame to open, because the skill paths below only exist
                    // after that.
                    Step_FrameOpenListener s = new Step_FrameOpenListener();
                    s.destFrameId = (int)GUIFrameID.eShowSkillLevelupFrame;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }


                {
                    {
                        // Skill 1's frame and skills 2 to 5 are disabled so the only thing left to
                        // press is skill 1's level-up button.
                        Step_EnableCollider s = new Step_EnableCollider();
                        s._name = "UIRoot/Anchor/Panel/FrameNode/skill_card(Clone)/Skill/skill1/skill1/Skill/frame";
                        s._b = false;
                        stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                    }

                    {
                        Step_EnableGoAllCollider s = new Step_EnableGoAllCollider();
                        s._b = false;
                        s._name = "UIRoot/Anchor/Panel/FrameNode/skill_card(Clone)/Skill/skill2";
                        stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                    }
                    {
                        Step_EnableGoAllCollider s = new Step_EnableGoAllCollider();
                        s._b = false;
                        s._name = "UIRoot/Anchor/Panel/FrameNode/skill_card(Clone)/Skill/skill3";
                        stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                    }
                    {
                        Step_EnableGoAllCollider s = new Step_EnableGoAllCollider();
                        s._b = false;
                        s._name = "UIRoot/Anchor/Panel/FrameNode/skill_card(Clone)/Skill/skill4";
                        stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                    }
                    {
                        Step_EnableGoAllCollider s = new Step_EnableGoAllCollider();
                        s._b = false;
                        s._name = "UIRoot/Anchor/Panel/FrameNode/skill_card(Clone)/Skill/skill5";
                        stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                    }
                }
                {
                    // The hand listens on the skill level-up frame even though the steps before
                    // waited for the skill look-up frame.
                    Step_ShowAssistantNHand s = new Step_ShowAssistantNHand();
                    s.sessionId = 20032;
                    s.mClickToDeactive = false;
                    s.frameEventId = GUIFrameEventID.eOnClickSkillLevelup;
                    s._frameID = GUIFrameID.eSkillLevelupFrame;
                    s.hand_root = "Skill/skill1/BannerBtn1";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
                {
                    // Every skill lock is reversed in the same order, so the skill screen works
                    // normally again after the guide.
                    Step_EnableCollider s = new Step_EnableCollider();
                    s._name = "UIRoot/Anchor/Panel/FrameNode/skill_card(Clone)/Skill/skill1/skill1/Skill/frame";
                    s._b = true;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    // Each unlock repeats the exact path of its lock; if a path does not match,
                    // that skill's colliders stay off after the guide.
                    Step_EnableGoAllCollider s = new Step_EnableGoAllCollider();
                    s._b = true;
                    s._name = "UIRoot/Anchor/Panel/FrameNode/skill_card(Clone)/Skill/skill2";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
                {
                    Step_EnableGoAllCollider s = new Step_EnableGoAllCollider();
                    s._b = true;
                    s._name = "UIRoot/Anchor/Panel/FrameNode/skill_card(Clone)/Skill/skill3";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
                {
                    Step_EnableGoAllCollider s = new Step_EnableGoAllCollider();
                    s._b = true;
                    s._name = "UIRoot/Anchor/Panel/FrameNode/skill_card(Clone)/Skill/skill4";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
                {
                    Step_EnableGoAllCollider s = new Step_EnableGoAllCollider();
                    s._b = true;
                    s._name = "UIRoot/Anchor/Panel/FrameNode/skill_card(Clone)/Skill/skill5";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableColliders s = new Step_EnableColliders();
                    // Reopens everything that the eAllClose step shut at the start of this group.
                    s.type = (int)EColliderState.eAllOpen;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    Step_EnableListDrag s = new Step_EnableListDrag();
                    // Lifts the list drag lock, using the same path that was locked.
                    s.name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView";
                    s.b = true;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
                {
                    Step_EnableGoAllCollider s = new Step_EnableGoAllCollider();
                    s._b = true;
                    // Also turns on every collider under the card list object as a whole.
                    s._name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)";
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }
                {
                    // The first equipment tab button is turned back on, which this guide never
                    // disabled here.
                    Step_EnableCollider s = new Step_EnableCollider();
                    s._name = "UIRoot/Anchor/Panel/FrameNode/CardEquipment(Clone)/Tab/BannerBtn1";
                    s._b = true;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                {
                    // Mirrors the camera-drag step after the announcement wait, with the setting
                    // reversed.
                    Step_EnableDragCamera s = new Step_EnableDragCamera();
                    s.b = false;
                    stepMgr.AppendStep(s, ScriptRetType.CONTINUE);
                }

                // Recorded as done only after all the UI locks have been lifted.
                stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID), ScriptRetType.CONTINUE);

            }

        }

 



    }

}
