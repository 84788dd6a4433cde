/*
 * Modal card that shows the details of one hero skill: level, icon, name, attack type, and lock
 * state. A description covers the current level and the next level. The caller sets rd and hs and
 * then calls ShowModal. OnActive reads hs through UpdataUI, so hs must be set before activation.
 * The prefab is loaded synchronously in OnLoadAsset and becomes the frame root. While active, the
 * frame holds a handler in the shared close slot and removes it again on deactivation.
 */
namespace Welvavex.Logic.UI.Frame
{
    using ZensaRix.Db;
    using ZensaRix.MLan;
    using ZensaRix.Res;
    using ZensaRix.UI;
    using ZensaRix.Util;
    using Welvavex.Logic.UData;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class ShowSkillLevelupFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Set by the caller together with hs. UpdataUI reads only hs.
        /// </summary>
        public RoleData rd;
        public heroSkill hs;
        public const int LEVEL_UP_STEP = 1;

        public ShowSkillLevelupFrame(int id):base(id)
		{
		}

        private void OnCloseSkillLevelupInfo(GameObject go, UnityEngine.Object obj, string command)
        {
        }
        public override bool IsCustomOpenCloseAnimation()
        {
            return true;
        }
        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseSkillLevelupInfo] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseSkillLevelupInfo], new GUIEventMgr.EventFunction(this.OnCloseSkillLevelupInfo));
            // The root must carry a BoxCollider. It is switched off on every activation.
            this.GetRoot().gameObject.GetComponent<BoxCollider>().enabled = false;
            this.UpdataUI();
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseSkillLevelupInfo] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseSkillLevelupInfo], new GUIEventMgr.EventFunction(this.OnCloseSkillLevelupInfo));
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The load is synchronous, so the root exists as soon as the base asset step finishes.
            // The empty name is not used by OnLoadFinished.
            this.OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/skill_card_dep.prefab", true));
        }

        protected void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject go = base.InstantiateFrame(asset.Asset);
            base.SetRoot(go);
        }

        public void UpdataUI()
        {
            // An unlocked skill hides the background sprite, and a locked one shows it.
            if (this.hs.unlock)
            {
                this.GetRoot().transform.Find("skill1/Skill/unlock/bg").gameObject.GetComponent<UISprite>().enabled = false;
            }
            else
            {
                this.GetRoot().transform.Find("skill1/Skill/unlock/bg").gameObject.GetComponent<UISprite>().enabled = true;
            }
            // Level 0 is displayed and described as level 1. For example, skill_level 0 gives n =
            // 1 and a next-level description for level 2.
            int n = (this.hs.skill_level == 0) ? 1 : this.hs.skill_level;
            Logger.LogMsg(" SkillID:" + this.hs.skill_id);
            skill_info.skill_info_data skillInfoByID = Formula_cs.GetSkillInfoByID(this.hs.skill_id);
            skill_active_info_data_Extend activeSkillByDataAndStar = Formula_cs.GetActiveSkillByDataAndStar(skillInfoByID, n);
            skill_active_info_data_Extend extend2 = Formula_cs.GetActiveSkillByDataAndStar(skillInfoByID, n + 1);
            UICommonUtil.SetCompValue("skill_txt1", MLangMgr.Inst().GetText(skillInfoByID.skill_des_story), this.GetRoot(), "UILabel");
            string str = MLangMgr.Inst().GetTextById(skillInfoByID.skill_des, activeSkillByDataAndStar);
            string str2 = string.Empty;
            string text = MLangMgr.Inst().GetText(0xc380);
            // Beyond this threshold a fixed text replaces the next-level description. For example,
            // with 100 role levels and level_limits 10, levels 90 and above get the fixed text.
            if (this.hs.skill_level >= (role_level_info.GetDataCount() - skillInfoByID.level_limits))
            {
                str2 = MLangMgr.Inst().GetText(0xde5b6);
            }
            else
            {
                str2 = MLangMgr.Inst().GetTextById(skillInfoByID.skill_des, extend2);
            }
            // The description reads current-level text, then a fixed separator text, then the
            // next-level or fixed text.
            str = (str + text) + str2;
            UICommonUtil.SetCompValue("skill_txt", str, this.GetRoot(), "UILabel");
            ((UITextureWrap) this.GetRoot().transform.FindChild("skill1/Skill/Skill_Icon").GetComponent(typeof(UITextureWrap))).isAsyncLoad = false;
            ((UITextureWrap) this.GetRoot().transform.FindChild("skill1/Skill/Skill_Icon").GetComponent(typeof(UITextureWrap))).textureFileName = "UI/Textures/SkillIcon/" + skillInfoByID.skill_icon + ".png";
            // Shows n, not the raw level, so level 0 appears as 1.
            this.GetRoot().transform.Find("skill1/Skill/skill_lv_num").gameObject.GetComponent<UILabel>().text = n.ToString();
            // The lock sprite is hidden only once the player's level reaches unlock_level.
            // Otherwise it stays as the prefab or a previous showing left it.
            if (skillInfoByID.unlock_level <= LocalUserData.GetInstance().userListData.level)
            {
                this.GetRoot().transform.Find("skill1/Skill/unlock/lock").gameObject.GetComponent<UISprite>().enabled = false;
            }
            this.GetRoot().transform.Find("skill1/Skill/skill_name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(skillInfoByID.skill_name);
            // Attack type 1 or 2 picks one of two labels. Any other value leaves the label text
            // unchanged.
            if (skillInfoByID.skill_atk_type == 1)
            {
                this.GetRoot().transform.Find("skill1/Skill/skill_type").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(0x11306);
            }
            else if (skillInfoByID.skill_atk_type == 2)
            {
                this.GetRoot().transform.Find("skill1/Skill/skill_type").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(0x11307);
            }
        }
    }
}
