/*
 * Shows the five skill cards of the role on the current page and handles levelling a skill up.
 * RefreshUI rebuilds content_list and cards_list in skill order, so index 0 holds skill 1. Button
 * commands carry the 1-based skill index back into OnClickSkillLevelup and OnSkillLevelupInfo. A
 * level-up checks gold and the level limits, raises the level locally, redraws the card, plays an
 * effect, and sends the request to the server. Pressing a card opens ShowSkillLevelupFrame as a
 * modal, and releasing it closes the modal. Grid and camera work go to a ListFrameBaseComp built
 * in the constructor.
 */
namespace Welvavex.Logic.UI.Frame
{
    using ZensaRix.Db;
    using ZensaRix.Event;
    using ZensaRix.MLan;
    using ZensaRix.NetWork;
    using ZensaRix.UI;
    using ZensaRix.Util;
    using Welvavex.Logic.UData;
    using Welvavex.Logic.UI.MonoHandler;
    using Welvavex.Logic.Util;
    using SimpleJson;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class SkillLevelupFrame : RoleAttribBaseFrame
    {
        private UII_SkillLevelUpFrame uii;
        /// <summary>
        /// Card objects in skill order, kept parallel to content_list. Later refreshes of a single
        /// card only append, so indices 0 to 4 stay aligned.
        /// </summary>
        private List<GameObject> cards_list = new List<GameObject>();
        /// <summary>
        /// The skills currently shown, where index i holds skill i + 1. Click handlers read entries
        /// by command minus 1.
        /// </summary>
        private List<heroSkill> content_list = new List<heroSkill>();
        private ListFrameBaseComp listFrameComp;
        private static Action<JsonObject> apb;

        public SkillLevelupFrame(int id):base(id)
		{
            // The component receives this frame and the card prefab path. OnActive, OnLoadAsset
            // and OnRelease forward to it.
            listFrameComp = new ListFrameBaseComp( this );
            listFrameComp.framePrefabFile = "UI/Prefab/Layer_Background/skill_card.prefab";
        }

        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            // The back button also closes the card attribute frame. The cast throws if that frame
            // id holds a different type.
            TabCardEquipAttr frame = (TabCardEquipAttr) GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardAttrWithEquip);
            frame.CloseByAndroidBackBtn();
        }

        public void CloseSkillInfo(PressBase para = null)
        {
            // Press-up handler for a card. The parameter is ignored, and the info modal is closed
            // whichever card was pressed.
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eShowSkillLevelupFrame, true, null);
        }

        public override int GetOccupiedDepth()
        {
            return 2;
        }

        public void InitSkillLevelUpRemind()
        {
        }

        public override bool IsCustomOpenCloseAnimation()
        {
            return true;
        }

        private void OnClickSkillLevelup(GameObject go, UnityEngine.Object obj, string command)
        {
            int num = -1;
            // TryParse sets num to 0 on failure, so non-numeric text falls into the invalid branch
            // along with values outside 1 to 5.
            int.TryParse(command, out num);
            if ((num < 1) || (num > 5))
            {
                Logger.LogMsg("commamd Invalid !!!");
            }
            else
            {
                RoleData roleListRoleData = base.GetRoleListRoleData(this.Page);
                if (roleListRoleData != null)
                {
                    heroSkill item = this.content_list[num - 1];
                    skill_info.skill_info_data skillInfoByID = Formula_cs.GetSkillInfoByID(item.skill_id);
                    // The cost is for the next level. For example, a skill at level 3 is charged
                    // the level-4 cost of its skill_type.
                    int num2 = item.skill_level + 1;
                    skill_expend_info.skill_expend_info_data skillExpend = Formula_cs.GetSkillExpend(skillInfoByID.skill_type, num2);
                    if (LocalUserData.GetInstance().userListData.gold < skillExpend.expend_num)
                    {
                        UICommonUtil.OnNotEnoughGold();
                    }
                    else if ((item.skill_level > skillInfoByID.level_limits) && (item.skill_level >= roleListRoleData.cardListData.level))
                    {
                        // Reached when the skill level is above level_limits and already at or
                        // above the card's level.
                        MessageBox.Show(MLangMgr.Inst().GetText(0x11308), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                    }
                    else if ((roleListRoleData.cardListData.level - item.skill_level) <= skillInfoByID.level_limits)
                    {
                        // Reached when the card level is no more than level_limits above the
                        // skill. For example, card level 20 with level_limits 5 refuses skill
                        // level 15 (20 minus 15 is 5), but allows 14.
                        MessageBox.Show(MLangMgr.Inst().GetText(900056), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                    }
                    else
                    {
                        // The level is raised and redrawn before the request is sent. The response
                        // callback below does not change item.
                        item.skill_level++;
                        this.RefreshSkill(item, this.cards_list[num - 1]);
                        Transform root = this.cards_list[num - 1].transform.Find("skill1/Skill");
                        // The effect may arrive after the frame closed, so it is attached under
                        // the card's Skill node only while the root still exists. A null effect is
                        // ignored.
                        EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/FX_robtreasureframe001_effect.prefab", Vector3.zero, 0f, delegate (GameObject go_levelup_effect) {
                            if (this.GetRoot() != null)
                            {
                                if (go_levelup_effect == null)
                                {
                                    return;
                                }
                                go_levelup_effect.transform.parent = root;
                                go_levelup_effect.transform.localPosition = new Vector3(0f, 0f, 0f);
                                go_levelup_effect.SetRedererQAndLayer(root.gameObject.layer);
                                go_levelup_effect.transform.localScale = Vector3.one;
                            }
                            return;
                        });
                        // Blocks input until the response arrives. The callback unblocks first,
                        // whatever the result.
                        UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
                        CTSupgradeCardSkillLevel lvl = new CTSupgradeCardSkillLevel {
                            Card_id = roleListRoleData.cardListData.id,
                            SkillIndex = num
                        };
                        ZensaRix.NetWork.SocketClient.ShareInstance().SendMsg(lvl, jd =>{
                            UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                            STCupgradeCardSkillLevel level = new STCupgradeCardSkillLevel();
                            level.Parse(jd);
                            // Success needs no further work here. Any other code is passed to the
                            // "nethint" event with the code.
                            if (level.code == ErrorCode.OK)
                            {
                            }
                            else
                            {
                                EventSystem.Instance().DispatchEvent("nethint", level.code);
                            }
                            return;
                        });
                    }
                }
            }
        }

        private void OnSkillLevelupInfo(GameObject go, UnityEngine.Object obj, string command)
        {
            int num = -1;
            int.TryParse(command, out num);
            if ((num < 1) || (num > 5))
            {
                Logger.LogMsg("commamd Invalid !!!");
            }
            else
            {
                RoleData roleListRoleData = base.GetRoleListRoleData(this.Page);
                if (roleListRoleData != null)
                {
                    // Same modal path as ShowSkillInfo, but started by a button command rather
                    // than a press.
                    ShowSkillLevelupFrame frame = (ShowSkillLevelupFrame) GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eShowSkillLevelupFrame);
                    frame.rd = roleListRoleData;
                    frame.hs = this.content_list[num - 1];
                    GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eShowSkillLevelupFrame, null);
                }
            }
        }

        public override void OnActive()
        {
            this.listFrameComp.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOnClickSkillLevelup] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eOnClickSkillLevelup], new GUIEventMgr.EventFunction(this.OnClickSkillLevelup));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSkillLevelupInfo] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eSkillLevelupInfo], new GUIEventMgr.EventFunction(this.OnSkillLevelupInfo));
            // Shared refresh callback that keeps the gold label current. It is removed again in
            // OnDeactive.
            GUIEventMgr.EventRefreshUICB = (GUIEventMgr.EventRefreshUI) Delegate.Combine(GUIEventMgr.EventRefreshUICB, new GUIEventMgr.EventRefreshUI(this.OnEventRefreshUICB));
            // Fetched before RefreshUI because RefreshUI writes to uii.money.
            this.uii = this.root.GetComponent<UII_SkillLevelUpFrame>();
            this.RefreshUI();
        }

        public override void OnDeactive()
        {
            // Closes any open skill info modal first, so that it does not outlive this frame.
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eShowSkillLevelupFrame, true, null);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOnClickSkillLevelup] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eOnClickSkillLevelup], new GUIEventMgr.EventFunction(this.OnClickSkillLevelup));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSkillLevelupInfo] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eSkillLevelupInfo], new GUIEventMgr.EventFunction(this.OnSkillLevelupInfo));
            GUIEventMgr.EventRefreshUICB = (GUIEventMgr.EventRefreshUI) Delegate.Remove(GUIEventMgr.EventRefreshUICB, new GUIEventMgr.EventRefreshUI(this.OnEventRefreshUICB));
            base.OnDeactive();
        }

        public override void OnEventRefreshUICB()
        {
            // Updates the gold label found by the "MoneyValueNow" path, while RefreshUI writes
            // uii.money.
            this.GetRoot().transform.Find("MoneyValueNow").gameObject.GetComponent<UILabel>().text = LocalUserData.GetInstance().userListData.gold.ToString();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            this.listFrameComp.OnLoadAsset();
        }

        public override void ChangePage()
        {
            // The page selects the role through GetRoleListRoleData, so a page change rebuilds all
            // five cards.
            this.RefreshUI();
        }

        public override void OnRelease()
        {
            this.listFrameComp.OnRelease();
            base.OnRelease();
        }

        public void RefreshUI()
        {
            RoleData roleListRoleData = base.GetRoleListRoleData(this.Page);
            if (roleListRoleData != null)
            {
                // Both lists are cleared and then refilled in index order 1 to 5. This keeps the
                // skill index, the list position and the card path in step.
                this.ClearSkillItem();
                this.AddSkillItem(new heroSkill(1, roleListRoleData.roleHeroInfo.skill_id1, roleListRoleData.cardListData.skill1_level), "Skill/skill1");
                this.AddSkillItem(new heroSkill(2, roleListRoleData.roleHeroInfo.skill_id2, roleListRoleData.cardListData.skill2_level), "Skill/skill2");
                this.AddSkillItem(new heroSkill(3, roleListRoleData.roleHeroInfo.skill_id3, roleListRoleData.cardListData.skill3_level), "Skill/skill3");
                this.AddSkillItem(new heroSkill(4, roleListRoleData.roleHeroInfo.skill_id4, roleListRoleData.cardListData.skill4_level), "Skill/skill4");
                this.AddSkillItem(new heroSkill(5, roleListRoleData.roleHeroInfo.skill_id5, roleListRoleData.cardListData.skill5_level), "Skill/skill5");
                this.uii.money.text = LocalUserData.GetInstance().userListData.gold.ToString();
                // Centres after all five cards are refreshed.
                this.listFrameComp.CenterListerCamera();
            }
        }

        private void ClearSkillItem()
        {
            this.cards_list.Clear();
            this.content_list.Clear();
            this.listFrameComp.ClearGrid();
        }

        private void AddSkillItem(heroSkill data, string root)
        {
            this.content_list.Add(data);
            // The card must exist at that path under the root, or Find returns null and the
            // refresh fails.
            this.RefreshSkill(data, this.GetRoot().transform.Find(root).gameObject);
        }

        private void RefreshSkill(GridContentUserData userData, GameObject card)
        {
            UII_ThemeSkill component = card.GetComponent<UII_ThemeSkill>();
            if (null == component)
            {
                // A card without UII_ThemeSkill is not added to cards_list, which would shift the
                // indices of the later cards.
                Logger.LogWarning("error! not find UII_ThemeSkill in item of list! " + userData.dataIndex);
            }
            else
            {
                RoleData roleListRoleData = base.GetRoleListRoleData(this.Page);
                heroSkill skill = (heroSkill) userData;
                skill_info.skill_info_data skillInfoByID = Formula_cs.GetSkillInfoByID(skill.skill_id);
                TabCardEquipAttr frame = (TabCardEquipAttr) GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardAttrWithEquip);
                // For FrameType 2 or 3 the shown level is forced to 1, and the level-up button is
                // hidden further down.
                if ((frame.FrameType == 2) || (frame.FrameType == 3))
                {
                    skill.skill_level = 1;
                }
                int num = skill.skill_level + 1;
                skill_expend_info.skill_expend_info_data skillExpend = Formula_cs.GetSkillExpend(skillInfoByID.skill_type, num);
                bool flag = false;
                // A missing cost for the next level means no further level-up. The cost text and
                // money icon are cleared, and the button is hidden.
                if (skillExpend == null)
                {
                    flag = true;
                } 
                // The skill is unlocked once the card level reaches unlock_level. The result is
                // stored on the skill for ShowSkillLevelupFrame.
                bool flag2 = skillInfoByID.unlock_level <= roleListRoleData.cardListData.level;
                component.skill_name.text = MLangMgr.Inst().GetText(skillInfoByID.skill_name);
                UITextureWrap skill_icon = component.skill_icon;
                skill_icon.isAsyncLoad = false;
                skill_icon.textureFileName = "UI/Textures/SkillIcon/" + skillInfoByID.skill_icon + ".png";
                component.skill_lv_num.text = skill.skill_level.ToString();
                BtnPressMonoHandlerNew frame2 = component.frame;
                // Press-down opens the info modal for this skill, and press-up closes it.
                frame2.SetPara(new PressParaHeroSkill { hs = skill });
                frame2.AttachDelePressDown(new EventDelegatePressDownNew(this.ShowSkillInfo));
                frame2.AttachDelePressUp(new EventDelegatePressUpNew(this.CloseSkillInfo));
                skill.unlock = flag2;
                if (flag2)
                {
                    component.unlock.SetActive(false);
                    component.MoneyValue.text = flag ? string.Empty : skillExpend.expend_num.ToString();
                    component.label_unlock3.text = string.Empty;
                    // The button message is the skill's index, which returns as the command parsed
                    // in OnClickSkillLevelup.
                    component.banner_btn.GetComponent<BtnMonoHandler>().EventMsg = skill.index.ToString();
                    component.skill_lv.text = MLangMgr.Inst().GetText(0xde2f1);
                    component.banner_btn.SetActive(true);
                    component.skill_lock_text.text = MLangMgr.Inst().GetText(0xde455);
                    ((UnityEngine.Behaviour) component.MoneyIcon).enabled = true;
                    if (flag)
                    {
                        component.skill_lock_text.text = string.Empty;
                        component.MoneyValue.text = string.Empty;
                        ((UnityEngine.Behaviour) component.MoneyIcon).enabled = false;
                        component.banner_btn.SetActive(false);
                    }
                }
                else
                {
                    component.unlock.SetActive(true);
                    component.skill_lv_num.text = string.Empty;
                    component.skill_lv.text = string.Empty;
                    component.skill_lock_text.text = string.Empty;
                    component.MoneyValue.text = string.Empty;
                    ((UnityEngine.Behaviour) component.MoneyIcon).enabled = false;
                    // The lock text is formatted with the level needed to unlock the skill.
                    component.label_unlock3.text = MLangMgr.Inst().GetTextById(0xde44f, new string[] { skillInfoByID.unlock_level.ToString() });
                    component.banner_btn.SetActive(false);
                }
                if ((frame.FrameType == 2) || (frame.FrameType == 3))
                {
                    component.banner_btn.SetActive(false);
                }
                // Appended after the card is filled. Single-card refreshes after a level-up
                // therefore add entries past the fifth.
                this.cards_list.Add(component.gameObject);
            }
        }

        public void ShowSkillInfo(PressBase para)
        {
            // The parameter must be the PressParaHeroSkill attached in RefreshSkill.
            PressParaHeroSkill skill = (PressParaHeroSkill) para;
            RoleData roleListRoleData = base.GetRoleListRoleData(this.Page);
            if (roleListRoleData != null)
            {
                ShowSkillLevelupFrame frame = (ShowSkillLevelupFrame) GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eShowSkillLevelupFrame);
                frame.rd = roleListRoleData;
                frame.hs = skill.hs;
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eShowSkillLevelupFrame, null);
            }
        }
        public void updataUIbySucceed(EventBase eb)
        {
        }
        
    }
}
