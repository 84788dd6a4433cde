/*
 * Fills a skill pop-up from the PressSkill held in para. It first sets the name, icon and story
 * text, then a current-tier panel and a next-tier panel whose content depends on how the skill
 * index compares with the card's star count. OnLoadAsset starts an asynchronous prefab load. Its
 * callback creates the prefab and makes it the frame root, which Show reads through GetRoot.
 * OnActive subscribes OnClose to the frame-close event and renders, and OnDeactive removes that
 * subscription.
 */
using UnityEngine;
using ZensaRix;
using ZensaRix.MLan;
using Welvavex.Logic.UI.MonoHandler;

namespace Welvavex.Logic.UI.Frame
{
    public class PopUpSkillFrame : ZensaRix.UI.GUIFrameDefaultImpl
    {
        /// <summary>
        /// Must be set before activation. Show does nothing when it is null and otherwise casts it
        /// to PressSkill, so another PressParaBase subtype makes the cast throw.
        /// </summary>
        public Welvavex.Logic.UI.MonoHandler.PressParaBase para;

        public PopUpSkillFrame(int id) : base(id)
        {
            
        }
        public override void OnRelease()
        {
            base.OnRelease();  //This Sentence Must In The End
        }
        public override void OnActive()
        {
            base.OnActive();

            //注册close事件
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eFrame_Close] += OnClose;
            // The += above adds one more copy of the handler on each call, so every activation
            // must be paired with the removal in OnDeactive. Show then needs para set and the root
            // already created by OnLoadFinished.
            Show();
        }
        public override void OnDeactive()
        {
            //反注册close事件
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eFrame_Close] -= OnClose;
            base.OnDeactive();
        }

        /// <summary>
        /// 显示帧
        /// </summary>
        public void Show()
        {
            // A null para leaves the prefab's labels, stars and icon as they were.
            if (null != para)
            {
                // The header is filled the same way in every branch below: the name, the icon from
                // the SkillIcon folder plus the skill's icon field, and the story text.
                PressSkill p = (PressSkill)para;
                //技能名字
                GetRoot().transform.Find("Skill/name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(p.skill.skill_name);
                //技能图片
                GetRoot().transform.FindChild("Skill/Skill_Icon").gameObject.GetComponent<UITextureWrap>().textureFileName = "UI/Textures/SkillIcon/" + p.skill.skill_icon;
                //技能专属描述
                GetRoot().transform.Find("Skill/skill_text").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(p.extend.skillInfo.skill_des_story);//技能描述

                //如果显示下一阶的技能需要处理星星和描述

                if (p.skill_index <= p.rd.cardListData.star)
                {
                    //觉醒的为当前技能
                    if (p.skill_index <= 1)
                    {
                                                
                        // A skill is unlocked when skill_index is at most star. Index 1 or lower
                        // gets now_label and a next-tier preview, and higher unlocked indexes get
                        // now_label2 with no preview. For example, with star 3, index 1 lands
                        // here, index 2 takes the inner else, and index 4 is locked.
                        GetRoot().transform.Find("Skill_Now/now_label").gameObject.SetActive(true); //当前技能
                        GetRoot().transform.Find("Skill_Now/now_label2").gameObject.SetActive(false); //被动技能
                        GetRoot().transform.Find("Skill_Now/unlock_label").gameObject.SetActive(false); //未解锁

                        //现在的技能需要解锁等急显示
                        for (int i = 1; i <= p.rd.cardListData.star; ++i)
                        {
                            // Only stars 1 to star are switched on here. Higher star sprites keep
                            // whatever enabled state they already had.
                            GetRoot().transform.Find("Skill_Now/star" + i.ToString()).gameObject.GetComponent<UISprite>().enabled = true;  //说明已获得的技能星级
                        }

                        //被动技能
                        string str = MLangMgr.Inst().GetTextById(p.skill.skill_des, p.extend);
                        // Descriptions are resolved in two passes: skill_des is formatted with the
                        // current extend data, then that result is formatted again with
                        // extend.skillInfo.
                        GetRoot().transform.Find("Skill_Now/skill_txt").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(str, p.extend.skillInfo);

                        //下一阶技能
                        if (p.rd.cardListData.star + 1 <= 5)
                        {
                            //未达到最大星级->说明有下一阶技能可以显示
                            //下一阶技能解锁等级
                            for (int i = 1; i <= p.rd.cardListData.star + 1; ++i)
                            {
                                //下一阶技能技能星级
                                GetRoot().transform.Find("Skill_Next/star" + i.ToString()).gameObject.GetComponent<UISprite>().enabled = true;
                            }

                            //下一阶技能描述
                            ZensaRix.Db.skill_active_info_data_Extend extend_next = Logic.UData.Formula_cs.GetSkillActiveInfoData_ExtendNext(p.rd, p.skill);

                            //技能描述
                            string sk_next = MLangMgr.Inst().GetTextById(p.skill.skill_des, extend_next);
                            // The next tier formats skill_des with the data from
                            // GetSkillActiveInfoData_ExtendNext but still uses the current
                            // p.extend.skillInfo for the second pass. The preview needs star + 1 ≤
                            // 5: at star 4, stars 1 to 5 are lit, and at star 5 the else branch
                            // blanks the panel.
                            GetRoot().transform.Find("Skill_Next/skill_txt").gameObject.GetComponent<UILabel>().text
                                = MLangMgr.Inst().GetTextById(sk_next, p.extend.skillInfo);
                        }
                        else
                        {
                            //本技能已达最高星级
                            GetRoot().transform.Find("Skill_Next/next_label").gameObject.GetComponent<UILabel>().text = string.Empty;
                            GetRoot().transform.Find("Skill_Next/skill_txt").gameObject.GetComponent<UILabel>().text = string.Empty;
                        }
                    }
                    else
                    {
                        //是暴击和必杀
                        GetRoot().transform.Find("Skill_Now/now_label").gameObject.SetActive(false); //当前技能
                        GetRoot().transform.Find("Skill_Now/now_label2").gameObject.SetActive(true); //被动技能
                        GetRoot().transform.Find("Skill_Now/unlock_label").gameObject.SetActive(false); //未解锁

                        string str = MLangMgr.Inst().GetTextById(p.skill.skill_des, p.extend);
                        GetRoot().transform.Find("Skill_Now/skill_txt").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(str, p.extend.skillInfo);

                        GetRoot().transform.Find("Skill_Next/next_label").gameObject.GetComponent<UILabel>().text = string.Empty;
                        GetRoot().transform.Find("Skill_Next/skill_txt").gameObject.GetComponent<UILabel>().text = string.Empty;
                        // Only this branch also blanks explan_label. The other branches leave it
                        // untouched.
                        GetRoot().transform.Find("explan_label").gameObject.GetComponent<UILabel>().text = string.Empty;
                    }
                }
                else
                {
                    //未解锁的技能需要处理的界面
                    GetRoot().transform.Find("Skill_Now/now_label").gameObject.SetActive(false); //当前技能
                    GetRoot().transform.Find("Skill_Now/now_label2").gameObject.SetActive(false); //被动技能
                    // Locked case, where skill_index is above star, for example index 3 with star
                    // 2.
                    GetRoot().transform.Find("Skill_Now/unlock_label").gameObject.SetActive(true); //未解锁

                    string str = GetRoot().transform.Find("Skill_Now/unlock_label").gameObject.GetComponent<UILabel>().text;
                    // The # is replaced in the label's current text, so the label must still hold
                    // its # template when this runs. With index 3, each # becomes "3".
                    GetRoot().transform.Find("Skill_Now/unlock_label").gameObject.GetComponent<UILabel>().text = MLangMgr.StringReplace(str, "#", new string[] { p.skill_index.ToString() });

                    //当前技能
                    {
                        // A locked skill is described with the next-tier extend data, while the
                        // current skillInfo is still used for the second pass.
                        ZensaRix.Db.skill_active_info_data_Extend extend_next = Logic.UData.Formula_cs.GetSkillActiveInfoData_ExtendNext(p.rd, p.skill);

                        //技能描述
                        string sk_now = MLangMgr.Inst().GetTextById(p.skill.skill_des, extend_next);

                        GetRoot().transform.Find("Skill_Now/skill_txt").gameObject.GetComponent<UILabel>().text
                           = MLangMgr.Inst().GetTextById(sk_now, p.extend.skillInfo);
                    }

                    //下一阶技能
                    GetRoot().transform.Find("Skill_Next/next_label").gameObject.GetComponent<UILabel>().text = string.Empty;
                    GetRoot().transform.Find("Skill_Next/skill_txt").gameObject.GetComponent<UILabel>().text = string.Empty;
                }
            }
        }

        /// <summary>
        /// 关闭框体,关闭当前模态框体
        /// </summary>
        void OnClose(GameObject go, System.Object obj, string command)
        {
            // Releases every modal frame, not only this one.
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            // The load is asynchronous, and the callback is named by string with this as its
            // target, so renaming OnLoadFinished means changing this argument too.
            ZensaRix.Res.IResFact.Inst().LoadAssetAsync(
                "UI/Prefab/Layer_Background/SkillControl.prefab",
                this,
                "OnLoadFinished",
                true);
        }
        protected virtual void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
        {
            // The instance is placed at the world origin with no rotation. Show depends on the
            // root that SetRoot stores here.
            GameObject root = Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            SetRoot(root);
        }
    }
}
