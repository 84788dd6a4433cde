/*
 * Shows a card-skill help panel with ten fixed skills and details for the selected one. On
 * activation it subscribes OpenSkillInfo to skill clicks and shows the first skill. Each click
 * carries a 1-based slot number as its command string, and ShowSkill fills that skill's name,
 * description, icon and story and moves the highlight to its slot. When prefabPath is the
 * RingHelpFrame prefab, activation stops after the base call and no skill is shown.
 */
using ZensaRix.UI;
using System;
using ZensaRix.Res;
using UnityEngine;
using Welvavex.Logic.UData;
using Welvavex.Logic.Scene;
using ZensaRix.Util;
using ZensaRix.Db;
using ZensaRix.MLan;

namespace Welvavex.Logic.UI.Frame
{
    public class PokerHelper : CommonFrame
    {
        public PokerHelper( int id ) : base ( id )
        {
            prefabPath = "UI/Prefab/Layer_Background/CardSkillFrame.prefab";           
        }

        public override void OnActive()
        {
            base.OnActive();
            if(prefabPath == "UI/Prefab/Layer_Background/RingHelpFrame.prefab"){
                return;
            }

            GUIEventMgr.funcs[(int)GUIFrameEventID.eShowSkillInfo] += OpenSkillInfo;
            // The index is reset before the first skill is drawn, so after each activation a click
            // on slot 1 still redraws it.
            team_skill_index = -1;
            ShowSkill(1);
        }

        void ShowAllSkillName() { 
            if (GetRoot() != null)
            {
                for (int i = 0; i < 10; i++)
                {
                    // Fills main/Skill1/Name through main/Skill10/Name from the matching
                    // skill_list entries.
                    GetRoot().transform.Find("main/Skill" + (i + 1).ToString() + "/Name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetActiveSkillByID_WithOutNeg(skill_list[i]).skill_name);
                }
            }
        }
        /// <summary>
        /// Skill IDs for slots 1 to 10 in order; ShowSkill and ShowAllSkillName index this array,
        /// so it must hold ten entries.
        /// </summary>
        private int[] skill_list = new int[] { 201100, 201200, 201300, 201400, 201500, 201600, 201700, 201800, 201900, 202000 };
        /// <summary>
        /// Last slot shown through OpenSkillInfo; -1 means none.
        /// </summary>
        private int team_skill_index = -1;
        /// <summary>
        /// index is 1-based, so 1 reads skill_list[0], and values outside 1 to 10 throw. All
        /// highlights are cleared before the chosen one is turned on.
        /// </summary>
        void ShowSkill(int index = 1) {
            ClearSkillEffect();
            int skillid = skill_list[index - 1];

            //显示技能名
            GetRoot().transform.Find(SKILL_NAME).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetActiveSkillByID_WithOutNeg(skillid).skill_name);
            //显示技能说明
            ZensaRix.Db.skill_info.skill_info_data skillinfo = Formula_cs.GetActiveSkillByID_WithOutNeg(skillid);
            // The short description goes through two substitution passes: first with the skill
            // data, then with the extended data after FreshTeamSkillATK applies the current
            // formation type.
            skill_active_info_data_Extend activeinfoextend = Formula_cs.GetSkillActiveInfoData_Extend_Team(skillinfo);
            Formula_cs.FreshTeamSkillATK(ref activeinfoextend, LocalUserData.GetInstance().curFormationtype);
            string actionTeamInfoFormat = MLangMgr.Inst().GetTextById(Formula_cs.GetActiveSkillByID_WithOutNeg(skillid).skill_des_short, skillinfo);
            actionTeamInfoFormat = MLangMgr.Inst().GetTextById(actionTeamInfoFormat, activeinfoextend);
            GetRoot().transform.Find(skill_active_info).gameObject.GetComponent<UILabel>().text = actionTeamInfoFormat;
            //显示技能icon
            GetRoot().transform.FindChild(SKILL_ICON).gameObject.GetComponent<UITextureWrap>().textureFileName = "UI/Textures/SkillIcon/" + Formula_cs.GetActiveSkillByID_WithOutNeg(skillid).skill_icon;
            //显示技能额外说明
            GetRoot().transform.Find("Skill/explan01").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetActiveSkillByID_WithOutNeg(skillid).skill_des_story);

            //显示高亮
            GetRoot().transform.Find("main/Skill" + index.ToString() + "/Card_selectEffect02").gameObject.SetActive(true);
        }

        private void ClearSkillCardPatterns() {
            // Hides Down/CardPatterns1 through Down/CardPatterns10.
            for (int i = 1; i <= 10;i++ )
            {
                GetRoot().transform.Find(SKILL_CARDPATTERNS + i.ToString()).gameObject.SetActive(false);
            }
        }

        private void ClearSkillEffect() {
            for (int i = 1; i <= 10; i++)
            {
                GetRoot().transform.Find("main/Skill" + i.ToString() + "/Card_selectEffect02").gameObject.SetActive(false);
            }
        }


        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShowSkillInfo] -= OpenSkillInfo;
            base.OnDeactive();
        }

        private const String SKILL_NAME = "Skill/name";
        private const String skill_active_info = "Skill/explan";
        private const String SKILL_CARDPATTERNS = "Down/CardPatterns";
        private const String SKILL_ICON = "Skill/Skill_Icon";

        private const String SKILL_CARDPATTERNS_INFO = "Skill/text4";

        public void OpenSkillInfo(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // The command is parsed as the slot number, so a non-numeric command throws. A click
            // on the slot already shown does nothing.
            int index = int.Parse(command);
            if (index != team_skill_index)
            {
                team_skill_index = index;
                ShowSkill(index);

            }
        }

        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            // After the base handling, closes through FormBack with no button or object.
            FormBack(null, null ,string.Empty);
        }
    }
}
