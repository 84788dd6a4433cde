/*
 * Shows and edits the player's battle formation of up to five card slots, and shows the team skill
 * that the formation's card hand unlocks. InitBattleTeam draws every slot from GetFormTeams and
 * caches the slot-to-role map and total force per formation type in allFormDic and allForceDic.
 * Picking a card in the role list leads to ChangeLegion, which asks the server to swap the card.
 * When the server accepts, ChangeLegion updates the local form and the cached slot, then redraws
 * it. ReFreshUIPoker scores the cached hand with Formula_cs and fills the hand label, stat bonus
 * label and skill widgets. Subclasses supply the slot object paths and the card rendering.
 */
using System;
using System.Collections.Generic;
using ZensaRix;
using ZensaRix.Db;
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using SimpleJson;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.UI.Frame
{
    public class CommonChangeRoleFrame : NeedForRoleFrame
    {
        /// <summary>
        /// Cache of formations per formation type, each mapping a slot number (1 to 5) to the role
        /// placed there; filled once per type by InitBattleTeam and kept current by UpDateCard.
        /// </summary>
        protected Dictionary<FormationType, Dictionary<int, RoleData>> allFormDic = new Dictionary<FormationType, Dictionary<int, RoleData>>();//key 表示当前布阵类型   
        /// <summary>
        /// Filled once per formation type in InitBattleTeam with the player's show force; later
        /// calls keep the first value.
        /// </summary>
        protected Dictionary<FormationType, int> allForceDic = new Dictionary<FormationType, int>();//key 表示当前布阵类型 value 当前布阵 总战力
        protected Dictionary<FormationType, Dictionary<int, RoleData>> upDataDic = new Dictionary<FormationType, Dictionary<int, RoleData>>();//key 表示当前布阵类型 

        /// <summary>
        /// Set as a side effect of GetShowHand to the most recently scored hand.
        /// </summary>
        protected EShowHand texasPoker;
        private bool closeCurFrame = true;
        /// <summary>
        /// ReFreshUIPoker shows the team skill only when the team list holds exactly this many
        /// entries.
        /// </summary>
        private int MaxCardCount = 5;
        #region construct
        public CommonChangeRoleFrame(int id)
            : base(id)
        {
        }
        #endregion
        /// <summary>
        /// Backed by closeCurFrame, which starts as true.
        /// </summary>
        public override bool mCloseCurFrame
        {
            get
            {
                return closeCurFrame;
            }
            set
            {
                closeCurFrame = value;
            }
        }
        #region ClickFunc

        //修改布阵中的召唤师
        public virtual void ChangeLegion(GameObject btnGo, UnityEngine.Object obj, string command)
        {          

            int index = -9;
            int.TryParse(command, out index);
            if (index == -9)
            {
                return;
            }       
            // The command string carries the clicked slot number, which is passed on as an
            // empty-slot click.
            OnClickEmptyBtn(index);            
        }
        #endregion 
        #region 重写PositionBasedFrame和ChangePrentFrameBase
        /// <summary>
        /// Hands the role list the cached slots of the current formation type; this throws
        /// KeyNotFoundException if InitBattleTeam has not cached that type yet.
        /// </summary>
        protected override void SetRoleListFrameSelected(out Dictionary<int, RoleData> rdDic)
        {
            rdDic = allFormDic[LocalUserData.GetInstance().curFormationtype];
        }
        public override RoleListFrame.ESelectState OnSelectItem(GridContentUserData selectedItem)
        {
            UserDataForCardList udCardList = (UserDataForCardList )selectedItem;
            
            return OnSelectedLeader(udCardList);
        }
        /// <summary>
        /// Rejects the card with a localized message when IsRoleDataInForm fails, using the error
        /// code itself as the text id. Otherwise it sends the swap for the slot held in
        /// curSelectedBtnId and closes the top frame.
        /// </summary>
        public override RoleListFrame.ESelectState OnSelectedLeader(GridContentUserData item)
        {
            UserDataForCardList rd = (UserDataForCardList)item;

            ELogicErrorCode e = ELogicErrorCode.eSucceed;
            
            //包含判断
            if ((e = IsRoleDataInForm(rd)) != ELogicErrorCode.eSucceed)
            {
                // The ELogicErrorCode value is cast straight to a text id.
                MessageBox.Show(MLangMgr.Inst().GetText((int)e), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                return RoleListFrame.ESelectState.eFalse;
            }          
            //召唤师更换
            ChangeLegion(curSelectedBtnId, rd.roleData, false);

            //关闭卡牌信息对话框
            GUIFrameMgrFactory.GetInstance().BackFrame();
            return RoleListFrame.ESelectState.eTrue;
        }

        /// <summary>
        /// A role counts as the leader when it is the same object as leaderRd or carries the same
        /// card id; either side being null only matches when both are null.
        /// </summary>
        private bool IsLeader(RoleData rd)
        {
            return rd == leaderRd
                || (rd != null
                && leaderRd != null
                && rd.cardListData != null
                && leaderRd.cardListData != null
                && rd.cardListData.id == leaderRd.cardListData.id);
        }
        #endregion
        /// <summary>
        /// Sends a card swap for one slot to the server, blocking the screen until the reply
        /// arrives. A null rd sends card index -1, which empties the slot. With autoChange set,
        /// only the player form is updated; the slot UI and LoadFormCard are skipped.
        /// </summary>
        public virtual void ChangeLegion(int index, RoleData rd, bool autoChange = false)
        {
            int formId = (int)LocalUserData.GetInstance().curFormationtype;
            // The matching unblock is the first step of the reply callback, so the screen is
            // released whether the reply is a success or an error.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);

            CTSexchangeCardInForm req = new CTSexchangeCardInForm();
            // Example: putting card id 12 in slot 3 sends CardIndex 12 and FormPos 3; removing
            // from slot 3 sends CardIndex -1 and FormPos 3.
            req.CardIndex = rd == null ? -1 : rd.cardListData.id;
            req.FormPos = index;
            req.FormID = formId;
            Logger.LogMsg("cardIndex :" + req.CardIndex + " formPosId : " + index);

            SocketClient.ShareInstance().SendMsg(
            req,
            (JsonObject jd) =>
            {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);

                STCexchangeCardInForm rec = new STCexchangeCardInForm();
                rec.Parse(jd);

                // rd and index are captured by the lambda, so the reply applies to the slot and
                // card from this call.
                if (rec.code == ErrorCode.OK)
                {
                    if (rd != null)
                        rd.page = index;

                    // The player form data is updated first, so LoadFormCard and the later
                    // GetFormTeams calls see the new card.
                    Formula_cs.ChangeLegionInPlayerForm(index, rd, rec.Form);
                    if (!autoChange)
                    {
                        UpDateCard(index, rd);
                        LoadFormCard();
                    }
                }
                else
                {
                    // On failure the local cache and UI are left unchanged and the error code is
                    // passed on to the "nethint" event.
                    EventSystem.Instance().DispatchEvent("nethint", rec.code);
                }
            }
            );
        }
        //更新布阵界面上的人物unit|UI
        private void UpDateCard(int index, RoleData rd)
        {
                                 
            //更新存在的布阵列表数据
            if (rd == null)
            {               
                // A null role clears the slot; a slot missing from the cache is ignored by Remove.
                allFormDic[LocalUserData.GetInstance().curFormationtype].Remove(index);
            }
            else
            {
                // Overwrites or inserts so a slot holds only one role; this needs the current
                // formation type to be cached already.
                if (allFormDic[LocalUserData.GetInstance().curFormationtype].ContainsKey(index))
                    allFormDic[LocalUserData.GetInstance().curFormationtype][index] = rd;
                else
                    allFormDic[LocalUserData.GetInstance().curFormationtype].Add(index, rd);
            }
            

            //更新UI信息
            GameObject leGoRoot = GetRoot().transform.FindChild(string.Format(mGoPath_ChangeBtn, index)).gameObject;
            // The slot's old card object is removed before the new one is rendered.
            ClearChild(leGoRoot);
            ReFreshCard(leGoRoot, rd, index);

            // Sent after every single-slot change, as InitBattleTeam does after a full load.
            IEventFactory.GetInstance().SendEvent(new Event_FormLoadFinshed());
        }
        /// <summary>
        /// 找到布阵中空缺的位置
        /// </summary>
        /// <returns>不存在空位置，则返回-1，否则，返回对应的空位置</returns>
        public int GetEmptyPos()
        {
            // Slots are taken from each role's page, not from its list position, since the list
            // may contain null entries.
            List<RoleData> rdList = GetFormTeams();
            if (rdList == null)
            {
                Logger.LogWarning("Error:rdList is null");
                return -1;
            }
            //整理出真正的队伍
            Dictionary<int, RoleData> realTeamDic = new Dictionary<int, RoleData>();
            realTeamDic.Clear();
            //筛除掉空槽
            foreach (RoleData rd in rdList)
            {
                if (rd == null)
                    continue;
                
                // If two roles report the same page, the later one wins; only slot occupancy
                // matters here.
                if (realTeamDic.ContainsKey(rd.page))
                    realTeamDic[rd.page] = rd;
                else
                    realTeamDic.Add(rd.page, rd);
            }

            // Checks slots 1 to 5 in order. Example: pages {1, 2, 4} return 3; all five filled
            // returns -1.
            for (int pos = 1; pos < 6; pos++)
            {
                if (!realTeamDic.ContainsKey(pos))
                {
                    return pos;
                }
            }
            return -1;
        }
        protected virtual void InitBattleTeam()
        {
            List<RoleData> rdList = GetFormTeams();
            if (rdList == null)
            {
                Logger.LogWarning("Error:rdList is null");
            }

            // A null list is only logged; the foreach below still runs on it.
            if (rdList == null)
                Logger.Assert(null != rdList, this.GetType().ToString() + " rdDic is null!!!");

            //先清除所有的布阵的所有召唤师
            if (null != GetRoot())
            {
                // Slot objects are numbered 1 to 5, hence i + 1 in the path.
                for (int i = 0; i < 5; i++)
                {
                    GameObject leGoRoot = GetRoot().transform.FindChild(string.Format(mGoPath_ChangeBtn, i + 1)).gameObject;
                    ClearChild(leGoRoot);
                }
            }

            //更新布阵中的召唤师
            Dictionary<int, RoleData> realTeamDicEx = new Dictionary<int, RoleData>();
            foreach (RoleData rd in rdList)
            {
                if (rd == null || rd.cardListData == null)
                    continue;

                // Keyed by the role's page. Add throws if two roles share a page.
                realTeamDicEx.Add(rd.page, rd);

                string goPath = string.Format(mGoPath_ChangeBtn, rd.page);
                //设置选择布阵旁边的召唤师
                if (null != GetRoot())
                {
                    GameObject leGoRoot = GetRoot().transform.FindChild(goPath).gameObject;
                    ReFreshCard(leGoRoot, rd, rd.page);
                }
            }
            
            //缓存整个布阵，每次查看时从缓存中获取

            int playerTotalForce = LocalUserData.GetInstance().GetPlayerShowForce(FormationType.eMax);
            // The cache is only filled when the type is missing, so a later InitBattleTeam for the
            // same type keeps the first snapshot; UpDateCard keeps the slot cache current after
            // that.
            if (!allForceDic.ContainsKey(LocalUserData.GetInstance().curFormationtype))
                allForceDic.Add(LocalUserData.GetInstance().curFormationtype, playerTotalForce);

            if (!allFormDic.ContainsKey(LocalUserData.GetInstance().curFormationtype))
                allFormDic.Add(LocalUserData.GetInstance().curFormationtype, realTeamDicEx);


            // 发出信息
            IEventFactory.GetInstance().SendEvent(new Event_FormLoadFinshed());
        }

        //获取队伍信息虚方法
        protected virtual List<RoleData> GetFormTeams()
        {
            // Subclasses can override this to draw a different team; every scoring and layout
            // method here reads through it.
            return Formula_cs.GetBattleTeam();
        }
        /// <summary>
        /// 清除物体所有子物体
        /// </summary>
        protected virtual void ClearChild(GameObject rootGo)
        {
            
            // Only the first child (index 0) is destroyed; any further children stay.
            int count = rootGo.transform.childCount;
            if (0 < count)
            {
                GameObject childGo = rootGo.transform.GetChild(0).gameObject;
                if (null != childGo)
                {
                    // DestroyImmediate removes the child at once, so a card rendered into the same
                    // root right after does not sit next to the old one during this frame.
                    UnityEngine.Object.DestroyImmediate(childGo);
                }
            }            

        }
        
        /// <summary>
        /// 更新爆牌信息
        /// </summary>
        protected virtual void ReFreshUIPoker()
        {

            // Rechecks the root, then switches the skill widgets by team size. A full team gets
            // the hand name, a bonus line and the active team skill. Otherwise the skill area is
            // locked and the skill id is cleared.
            if (null == GetRoot())
            {
                return;
            }
            if (null != GetRoot())
            {

                List<RoleData> rdList = GetFormTeams();
                // Compares the raw list count, so null entries in the list still count toward the
                // five.
                if (MaxCardCount == rdList.Count)
                {
                    GetRoot().transform.FindChild("patterns").gameObject.SetActive(true);
                    GetRoot().transform.FindChild("skill_label").gameObject.SetActive(true);
                    GetRoot().transform.FindChild("skill_name").gameObject.SetActive(true);
                    GetRoot().transform.FindChild("Skill/Skill_Icon").gameObject.SetActive(true);

                    UICommonUtil.ShowGameObject(GetRoot(), "Unskill_label", false);
                    UICommonUtil.ShowGameObject(GetRoot(), "Skill/lock", false);
                }
                else
                {
                    GetRoot().transform.FindChild("patterns").gameObject.SetActive(false);
                    
                    GetRoot().transform.FindChild("skill_label").gameObject.SetActive(false);
                    GetRoot().transform.FindChild("skill_name").gameObject.SetActive(false);                    
                 


                    GetRoot().transform.FindChild("Skill/Skill_Icon").gameObject.SetActive(false);

                    UICommonUtil.ShowGameObject(GetRoot(), "Unskill_label", true);

                    UICommonUtil.ShowGameObject(GetRoot(), "Skill/lock", true);


                    // -1 marks that no team skill applies; the early return also skips
                    // UpdateCardSkill.
                    BattleData.GetInstance().PlayerTeamSkillID = -1;
                    return;
                }
                // Scores the cached slots for the current formation type and returns the text id
                // for the hand name.
                int texasId = GetShowHand();

                string texasStr = MLangMgr.Inst().GetText(texasId);

                Transform goTex = GetRoot().transform.FindChild(GetPokerTextGoPath());
                UILabel pokerLabel = null;
                if (null != goTex)
                {
                    pokerLabel = goTex.GetComponent(typeof(UILabel)) as UILabel;
                    pokerLabel.text = texasStr;


                    //绿字
                    goTex = GetRoot().transform.FindChild("patterns_up");
                    if (null != goTex)
                    {
                        pokerLabel = goTex.GetComponent(typeof(UILabel)) as UILabel;

                        EShowHand playerCards = GetShowHandID();

                        // Scratch record that holds the scaled bonus values for display only.
                        skill_passive_info.skill_passive_info_data data_org = new skill_passive_info.skill_passive_info_data();
                        skill_passive_info.skill_passive_info_data skillPassiveData = Formula_cs.GetPassiveSkillByID((int)playerCards);//布阵牌型id

                        if (skillPassiveData == null)
                        {
                            Logger.Assert(false, "error! skill_passive_info not found id[" + playerCards + "]");
                            return;
                        }
                        //显示布阵属性加成
                        data_org.ph_atk_enhance = (int)(skillPassiveData.ph_atk_enhance * 0.4f);
                        data_org.ph_def_enhance = (int)(skillPassiveData.ph_def_enhance * 0.4f);
                        data_org.mg_atk_enhance = (int)(skillPassiveData.mg_atk_enhance * 0.4f);
                        data_org.mg_def_enhance = (int)(skillPassiveData.mg_def_enhance * 0.4f);
                        data_org.hp_enhance = (int)(skillPassiveData.hp_enhance * 0.4f);
                        
                        pokerLabel.text = "(";
                        // The [0094ff] and [-] tags colour the number and then restore the
                        // previous colour in the label.
                        pokerLabel.text += (MLangMgr.Inst().GetTextByAlias("general_atk") + "[0094ff]+" + data_org.ph_atk_enhance + "%[-] ");
                        pokerLabel.text += (MLangMgr.Inst().GetTextByAlias("general_matk") + "[0094ff]+" + data_org.mg_atk_enhance + "%[-] ");
                        pokerLabel.text += (MLangMgr.Inst().GetTextByAlias("general_def") + "[0094ff]+" + data_org.ph_def_enhance + "%[-] ");
                        pokerLabel.text += (MLangMgr.Inst().GetTextByAlias("general_mdef") + "[0094ff]+" + data_org.mg_def_enhance + "%[-] ");
                        pokerLabel.text += (MLangMgr.Inst().GetTextByAlias("general_life") + "[0094ff]+" + data_org.hp_enhance + "%[-] ");
                        pokerLabel.text += ")";
                    }
                }
                
            }

            UpdateCardSkill();
        }
        /// <summary>
        /// Scores the hand from GetFormTeams rather than from the cache, numbering list entries
        /// from 1 in order; null entries are kept as null values. It stores the hand's active skill
        /// in BattleData and fills the skill icon, name and description.
        /// </summary>
        private void UpdateCardSkill()
        {
            List<int> list = new List<int>();
            Dictionary<int, RoleData> rdDic = new Dictionary<int, RoleData>();
            rdDic.Clear();

            List<RoleData> rdList = GetFormTeams();
            if (rdList == null)
            {
                Logger.LogWarning("Error:rdList is null");
                return;
            }
            int i = 1;
            foreach (RoleData rd in rdList)
            {
                // Keys run 1..N by list position, unlike GetShowHand, which renumbers only
                // non-null cached roles.
                rdDic.Add(i, rd);
                i++;
            }
            
                

     UtilForFrame.AddCards(rdDic);
            EShowHand playerCards = Formula_cs.CalculateShowHand(rdDic, list);

            Logger.LogMsg("playerCards : " + playerCards);
            if ( GetRoot().transform.FindChild("Skill/Skill_Icon")!=null)
            {
                // GetPassiveSkillByID is not null-checked here, unlike in ReFreshUIPoker.
                int skillID = Formula_cs.GetPassiveSkillByID( (int)playerCards).skill_active_id;

                BattleData.GetInstance().PlayerTeamSkillID = skillID;
                GetRoot().transform.FindChild("Skill/Skill_Icon").gameObject.GetComponent<UITextureWrap>().textureFileName = "UI/Textures/SkillIcon/" + Formula_cs.GetActiveSkillByID_WithOutNeg(skillID).skill_icon;
                skill_info.skill_info_data skillItemData = Formula_cs.GetSkillInfoByID(skillID);
                skill_active_info_data_Extend skillActiveInfo = Formula_cs.GetSkillActiveInfoData_Extend_Team(skillItemData);

                GetRoot().transform.FindChild("skill_name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetActiveSkillByID_WithOutNeg(skillID).skill_name);

                // The description is resolved twice. The first pass fills it from the skill table
                // entry. The second fills it from the team-adjusted values that FreshTeamSkillATK
                // sets for the current formation type.
                string skillDes = MLangMgr.Inst().GetTextById(Formula_cs.GetActiveSkillByID_WithOutNeg(skillID).skill_des, Formula_cs.GetActiveSkillByID_WithOutNeg(skillID));
                Formula_cs.FreshTeamSkillATK(ref skillActiveInfo, LocalUserData.GetInstance().curFormationtype);
                skillDes = MLangMgr.Inst().GetTextById(skillDes, skillActiveInfo);
                GetRoot().transform.FindChild("skill_label").GetComponent<UILabel>().text = skillDes;
            }            
        }
        /// <summary>
        /// The base returns an empty path; subclasses supply the real object paths.
        /// </summary>
        protected virtual string GetForceGoPath()
        {
            return string.Empty;
        }
        protected virtual string GetPokerTextGoPath()
        {
            return string.Empty;
        }
        /// <summary>
        /// Roles are renumbered 1, 2, ... in dictionary enumeration order, with null values
        /// skipped, so gaps in slots do not matter. The score is kept in texasPoker and turned into
        /// a text id by the EShowHand overload.
        /// </summary>
        protected virtual int GetShowHand()
        {
            Dictionary<int, RoleData> rdDic = new Dictionary<int, RoleData>();
            int pos = 0;
            foreach (KeyValuePair<int, RoleData> pair in allFormDic[LocalUserData.GetInstance().curFormationtype])
            {
                if (pair.Value != null)
                    rdDic.Add(++pos, pair.Value);
            }

            UtilForFrame.AddCards(rdDic);
            texasPoker = Formula_cs.CalculateShowHand(rdDic, null);
            return Formula_cs.CalculateShowHand(texasPoker);
        }
        /// <summary>
        /// Same scoring as GetShowHand, but returns the hand itself and leaves texasPoker
        /// unchanged.
        /// </summary>
        protected EShowHand GetShowHandID()
        {
            Dictionary<int, RoleData> rdDic = new Dictionary<int, RoleData>();
            int pos = 0;
            foreach (KeyValuePair<int, RoleData> pair in allFormDic[LocalUserData.GetInstance().curFormationtype])
            {
                if (pair.Value != null)
                    rdDic.Add(++pos, pair.Value);
            }

            UtilForFrame.AddCards(rdDic);
            return Formula_cs.CalculateShowHand(rdDic, null);
        }


        #region PVE And Jjc

        /// <summary>
        /// 召唤师的数据
        /// </summary>
        protected virtual void ReFreshCard(GameObject leGoRoot, RoleData rd,int pos)
        {            
        }
        //如果有召唤师更换，则必须要有此接口来更新布阵，非服务器发送的接口数据
        public virtual void LoadFormCard()
        {
        }        
        #endregion

        #region PVE&PVP差异的IconGo虚路径
        /// <summary>
        /// Format string with the slot number as {0}; the base returns an empty path and ignores
        /// assignments, so subclasses must override it.
        /// </summary>
        protected virtual string mGoPath_ChangeBtn
        {
            get{return string.Empty;}
            set { }
        }
        #endregion
    }
}
