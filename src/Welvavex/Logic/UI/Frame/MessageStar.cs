/*
 * Shows the result of raising a hero card's star level. It covers fight power, HP, portrait,
 * quality frame, star rows, and the active skill unlocked at the new star level. Callers fill the
 * public fields, including rd for skill text, and then activate the frame. OnActive subscribes the
 * close handler and calls RefInfo. RefInfo writes everything from oldData and newData into the
 * prefab at GUIFrameConstant.MessageBox_Star_PrefabPath.
 */
using ZensaRix.Db;
using ZensaRix.MLan;
using ZensaRix.Res;
using UnityEngine;
using ZensaRix.Util;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using ZensaRix.Event;

namespace Welvavex.Logic.UI.Frame
{
    public class MessageStar : GUIFrameDefaultImpl
    {
        public card_list.card_list_data oldData;
        public card_list.card_list_data newData;
        public int oldForce;
        public int newForce;
        /// <summary>
        /// RefInfo does not read this field. It computes its own skillID from newData.star.
        /// </summary>
        public int skillId;
        /// <summary>
        /// Passed to GetSkillActiveInfoData_Extend to supply the role-specific values used in the
        /// skill description.
        /// </summary>
        public RoleData rd;
        public MessageStar(int id)
            : base(id)
        {

        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMessagePromptClose] += this.OnBack;
            RefInfo();
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMessagePromptClose] -= this.OnBack;
            base.OnDeactive();
        }
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync(GUIFrameConstant.MessageBox_Star_PrefabPath, this, "OnLoadFinished", true);
        }
        private void OnLoadFinished(string name, AssetRef asset)
        {
            asset.AddRef();
            GameObject frameObj = InstantiateFrame(asset.Asset);
            SetRoot(frameObj);
        }

        public void OnBack(GameObject go, Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eMessageStar, true);
        }

        public void RefInfo()
        {
            GetRoot().transform.FindChild("Label3/fight_num1").GetComponent<UILabel>().text = oldForce.ToString();
            GetRoot().transform.FindChild("Label3/fight_num2").GetComponent<UILabel>().text = newForce.ToString();
            GetRoot().transform.FindChild("Label2/hp_num1").GetComponent<UILabel>().text = oldData.hp.ToString();
            GetRoot().transform.FindChild("Label2/hp_num2").GetComponent<UILabel>().text = newData.hp.ToString();
            // Both portraits use the icon of oldData's hero, because the hero does not change when
            // it gains a star.
            string icon = UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(oldData.hero_id).icon_name, UtilForFrame.EHeadIconSize.eLarge);
            GetRoot().transform.FindChild("Photo/Icon1").GetComponent<UITextureWrap>().textureFileName = icon;
            GetRoot().transform.FindChild("Photo/Icon2").GetComponent<UITextureWrap>().textureFileName = icon;
            // Only quality drives the frame under each portrait here. There is no grade, unlike
            // MessageEvolve.
            GetRoot().transform.FindChild("Photo/photo1").GetComponent<EquipUnderHandler>().SetState(oldData.quality);
            GetRoot().transform.FindChild("Photo/photo2").GetComponent<EquipUnderHandler>().SetState(newData.quality);
            // The skill is looked up from the new star count and the hero's role info. A result of
            // 0 or less means no skill is shown for that star level.
            int skillID = Formula_cs.GetSkillId(newData.star, Formula_cs.GetRoleInfo(oldData.hero_id));
            if (0 < skillID)
            {
                skill_info.skill_info_data skill_data = Formula_cs.GetActiveSkillByID_WithOutNeg(skillID);
                GetRoot().transform.FindChild("Skill/skill_name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(skill_data.skill_name);
                skill_active_info_data_Extend skillNameData_Extend = Formula_cs.GetSkillActiveInfoData_Extend(rd, skill_data);
                // The description is filled in two passes. The first resolves skill_des with the
                // role-specific extended data. The resulting text is then formatted again with the
                // skill's own data before being shown.
                string description = MLangMgr.Inst().GetTextById(skill_data.skill_des, skillNameData_Extend);
                GetRoot().transform.FindChild("Skill/skill_description").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(description, skill_data);
                // skill_icon is added to the fixed texture folder path to form the file name.
                GetRoot().transform.FindChild("Skill/skill_Icon").GetComponent<UITextureWrap>().textureFileName = "UI/Textures/SkillIcon/" + skill_data.skill_icon;
            }
            else
            {
                // The Skill node is only ever deactivated in this frame. Once it is hidden, a
                // later activation that does have a skill runs the first branch on a hidden node.
                GetRoot().transform.FindChild("Skill").gameObject.SetActive(false);
            }
            // Draws each star row from the star count on its own side of the comparison.
            UtilForFrame.ShowCardStart(GetRoot().transform.FindChild("Photo/star1").gameObject, oldData.star);
            UtilForFrame.ShowCardStart(GetRoot().transform.FindChild("Photo/star2").gameObject, newData.star);
        }


    }
}
