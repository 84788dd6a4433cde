/*
 * Shows the current formation's cards, an optional reinforcement card, and up to four selectable
 * team skills that come from poker hands formed by those cards. Activation subscribes the GUI
 * event handlers, loads the cards, pauses battle time in battle stages and refreshes reminders;
 * deactivation removes the same handlers. LoadFormCard resets the selection, rebuilds the team,
 * then GetTeamSkill fills two parallel lists through GetShowHands: hand ids, and the card set that
 * produced each hand. ShowTeamSkill reads both lists at one index to set the player's team skill,
 * highlight the contributing cards and total their force. The prefab loads synchronously and its
 * asset reference is held until OnRelease.
 */
using System.Collections.Generic;
using UnityEngine;
using ZensaRix;
using ZensaRix.MLan;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Frame;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;
using Welvavex.Logic.Stage;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// 类似 BattleFormationFrame，可以修改更换卡牌信息
    /// </summary>
    public class EmbattleChangeFormFrame : CommonChangeRoleFrame
    {
        public bool OnlyHasEmptyRemind;
        /// <summary>
        /// Format template with a {0} slot; it is handed to the base class unformatted through
        /// mGoPath_ChangeBtn.
        /// </summary>
        private static string goPath_ChangeBtn = "Grid/Grid{0}/CardBack/background/cardPos";

        protected override string mGoPath_ChangeBtn
        {
			get
			{
				return goPath_ChangeBtn;
			}
        }

		/// <summary>
		/// Loaded synchronously in OnLoadAsset; it supplies the frame root.
		/// </summary>
		private string prefabPath = "UI/Prefab/Layer_Background/CardSkillSelectForm.prefab";

        /// <summary>
        /// Holds the loaded prefab with one extra reference from OnLoadFinished; OnRelease releases
        /// it and sets it back to null.
        /// </summary>
        private ZensaRix.Res.AssetRef frameAsset = null;

        
        /// <summary>
        /// Path from the frame root to the total force label; ShowTeamSkill finds the role, equip
        /// and ring labels under this label's parent.
        /// </summary>
        public const string forceGoPath = "fighting_capacity/value";

        /// <summary>
        /// Label under the root that receives the text of the selected hand in ShowTeamSkill.
        /// </summary>
        public const string poketTextGoPath = "patterns";

        // UI total force
        protected int totalForce = 0,
		rolesForce = 0,
		equipsForce = 0,
		ringsForce = 0;

        /// <summary>
        /// Parallel to team_skill_rds: entry i in both lists describes the same hand. Ids are
        /// unique because GetShowHands skips repeats.
        /// </summary>
        private List<int> team_skill_ids = new List<int>();
        /// <summary>
        /// Each dictionary maps a slot key to a role, with 1–5 for grid positions and 6 for the
        /// reinforcement slot Gridx. ShowTeamSkill uses the key to pick which grid to highlight.
        /// </summary>
        private List<Dictionary<int, RoleData>> team_skill_rds = new List<Dictionary<int, RoleData>>();

        /// <summary>
        /// -1 means no skill has been picked on this screen yet. It is reset on every LoadFormCard,
        /// so the first ChangeTeamSkill call always applies.
        /// </summary>
        private int team_skill_index = -1;



        public EmbattleChangeFormFrame(int id)
            : base(id)
        {

        }

        /// <summary>
        /// 显示卡牌属性界面
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void ShowPokerDescribe(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            //强制使用moveright，目的是不用UIManager中对上次打开的界面进行管理
            CommonFrame printFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePokerHelper) as CommonFrame;
            // The helper frame's prefab is set before ForwardFrame so the frame opens with the
            // card skill layout.
            printFrame.prefabPath = "UI/Prefab/Layer_Background/CardSkillFrame.prefab";
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePokerHelper, false);
        }


        /// <summary>
        /// 快速切换编制
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void FastChangeLegion(GameObject btnGo, UnityEngine.Object obj, string command)
        {

        }

        public void ShowCardAttrWithEquip(GameObject btnGo, UnityEngine.Object obj, string command)
        {
        }

        public void FormBack(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Drops this frame's entry from the recovery cache, then lets FrameRecover show what
            // it restores.
            FrameRecover.Inst().RemoveCaChe(GUIFrameID.eEmbattleChangeFormFrame);

            FrameRecover.Inst().ShowFrameRecover();
        }

        public void BackBottom(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            //此接口名字到不改变，实际功能是一级级返回
            FrameRecover.Inst().BackCache();

            // Runs after the cache steps back one level.
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }

        /// <summary>
        /// The base class receives an empty map, so no army buttons are built for this frame.
        /// </summary>
        protected override void InitArmyBtnUIGo(Dictionary<int, string> strList)
        {
            //不用请求军团按钮   
            strList.Clear();
        }

        public override void OnInitOnce()
        {

        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnActive()
        {
            base.OnActive();

            // Every handler added here must be removed in OnDeactive. Each activation adds the
            // handlers again, so a missing removal would make the handler run twice.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eChangeFormBack] += this.FormBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eChangeFormBottom] += this.BackBottom;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormFrameChangeTeam] += this.ChangeLegion;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormFrameShowPokerHelper] += this.ShowPokerDescribe;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eEmbattleForm2Reinforce] += this.EmbattleForm2Reinforce;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eChangeTeamSkill] += this.ChangeTeamSkill;

            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold] += UICommonUtil.OnBuyGold;
            // Refreshes the gold and diamond labels after a purchase.
            GUIEventMgr.EventRefreshUIAfterBuyCB += RefreshRes;

            LoadFormCard();
            // The battle clock is paused only when the current stage is a battle stage.
            if (StageMgr.Inst().GetCurStageType() == EStageType.eStageBattle) BattleData.GetInstance().PauseTime();
            this.HideReinforce();
            this.InitRemind();
        }

        private void HideReinforce()
        {
            // The lock object in the reinforcement slot is shown by default and hidden only for
            // the two boss level types.
            bool isShow = true;
            if (BattleData.GetInstance().stageType == ELevelType.ePveLBoss || BattleData.GetInstance().stageType == ELevelType.ePveMBoss)
            {
                isShow = false;
            }
            this.GetRoot().transform.FindChild("Grid/Gridx/lock").gameObject.SetActive(isShow);
        }

        private void InitRemind()
        {
            // Grid N receives HeroPosRemindParam(N) for positions 1 to 5. The reinforcement slot
            // Gridx gets no reminder.
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eForm, new HeroPosRemindParam(1), this.GetRoot().transform.FindChild("Grid/Grid1/RemindRoot").gameObject, false);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eForm, new HeroPosRemindParam(2), this.GetRoot().transform.FindChild("Grid/Grid2/RemindRoot").gameObject, false);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eForm, new HeroPosRemindParam(3), this.GetRoot().transform.FindChild("Grid/Grid3/RemindRoot").gameObject, false);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eForm, new HeroPosRemindParam(4), this.GetRoot().transform.FindChild("Grid/Grid4/RemindRoot").gameObject, false);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eForm, new HeroPosRemindParam(5), this.GetRoot().transform.FindChild("Grid/Grid5/RemindRoot").gameObject, false);
        }

        public override void OnDeactive()
        {
            base.OnDeactive();

            // Unregisters the hero position reminders before the event handlers are removed.
            RemindJudge.GetInstance().UnRegisterHeroPos();

            GUIEventMgr.funcs[(int)GUIFrameEventID.eChangeFormBack] -= this.FormBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eChangeFormBottom] -= this.BackBottom;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormFrameChangeTeam] -= this.ChangeLegion;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormFrameShowPokerHelper] -= this.ShowPokerDescribe;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eEmbattleForm2Reinforce] -= this.EmbattleForm2Reinforce;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eChangeTeamSkill] -= this.ChangeTeamSkill;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold] -= UICommonUtil.OnBuyGold;
            GUIEventMgr.EventRefreshUIAfterBuyCB -= RefreshRes;

            // Refreshes the home info once the screen stops listening.
            UICommonUtil.UpdateHomeInfo();
        }

        public void RefreshRes()
        {
            // Copies the user's current gold and diamond counts into the title labels.
            UILabel labelRmb = GetRoot().transform.FindChild("TeamCommon/Title/Gold/num").gameObject.GetComponent<UILabel>();
            labelRmb.text = LocalUserData.GetInstance().userListData.gold.ToString();
            UILabel labelGift = GetRoot().transform.FindChild("TeamCommon/Title/diamond/num").gameObject.GetComponent<UILabel>();
            labelGift.text = LocalUserData.GetInstance().userListData.diamond.ToString();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The asset is loaded synchronously and passed straight on. The name is empty because
            // OnLoadFinished does not read it.
            this.OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(prefabPath));
        }

        protected override void OnLoadFinished(string name, AssetRef asset)
        {
            this.frameAsset = asset;
            // This AddRef is balanced by the Release in OnRelease.
            this.frameAsset.AddRef();

            GameObject go = InstantiateFrame(asset.Asset);
            // After SetRoot, every later GetRoot lookup in this frame depends on this instance.
            SetRoot(go);
        }

        public override void OnRelease()
        {
            base.OnRelease();
            // Setting the field to null after Release stops a second call from releasing the asset
            // again.
            if (this.frameAsset != null)
            {
                this.frameAsset.Release();
                this.frameAsset = null;
            }
        }


        public override void LoadFormCard()
        {
            // Clears the previous pick so that ChangeTeamSkill accepts any index after a reload.
            team_skill_index = -1;

            // Runs before GetTeamSkill, which reads the current formation from allFormDic.
            InitBattleTeam();

            //获取牌型
            GetTeamSkill();

            InitRemind();
        }


        protected override void ReFreshCard(GameObject leGoRoot, RoleData rd, int pos = 0)
        {
            // A slot with no role or no card data is left as it is.
            if (rd == null || rd.cardListData == null)
            {
                return;
            }

            GameObject go = UICommonUtil.MakeCard(rd, leGoRoot);

            // 无需选中
            BoxCollider leBc = go.GetComponent(typeof(BoxCollider)) as BoxCollider;
            if (leBc != null)
            {
                leBc.enabled = false;
            }

            //无需显示出战状态
            go.transform.transform.FindChild("title/status").gameObject.GetComponent<UILabel>().text = string.Empty;
        }


        protected override string GetForceGoPath()
        {
			return forceGoPath;
        }

        protected override string GetPokerTextGoPath()
        {
			return poketTextGoPath;
        }


        #region Skills

        /// <summary>
        /// 根据编制上的英雄计算出可能的牌型,同样牌型只保留一次
        /// </summary>
        private void GetShowHands(ref List<int> lists, ref List<Dictionary<int, RoleData>> rd_lists)
        {
            // Both lists are reused between calls, so old hands are removed before new ones are
            // added.
            lists.Clear();
            rd_lists.Clear();

            //记录用户已设置编制中的上阵英雄数
            int heroNumber = 0;
            // setCardData numbers the cards 1..n in enumeration order for the hand calculation.
            // setCardDataRemind keeps the formation keys so the right grids can be highlighted.
            // Example: formation keys {2,4,5} become {1,2,3} in setCardData and stay {2,4,5} in
            // setCardDataRemind.
            Dictionary<int, RoleData> setCardData = new Dictionary<int, RoleData>();
            Dictionary<int, RoleData> setCardDataRemind = new Dictionary<int, RoleData>();
            foreach (KeyValuePair<int, RoleData> forEachData in allFormDic[LocalUserData.GetInstance().curFormationtype])
            {
                setCardData.Add(++heroNumber, forEachData.Value);
                setCardDataRemind.Add(forEachData.Key, forEachData.Value);
            }

            //判断准备出征的玩家编制中是否携带增援角色
            if (BattleData.GetInstance().friendArmyRoleData != null)
            {
                // Suit and number together identify the reinforcement card. The loop below rejects
                // it if the formation already holds a card with the same pair.
                int cardSuit = BattleData.GetInstance().friendArmyRoleData.cardInfoData.suits;
                int cardNum = BattleData.GetInstance().friendArmyRoleData.cardInfoData.number;

                //遍历判断增援英雄是否为玩家编制中的
                bool conclusionSign = true;
                foreach (KeyValuePair<int, RoleData> forEachData in allFormDic[LocalUserData.GetInstance().curFormationtype])
                {
                    if (forEachData.Value.cardInfoData.suits == cardSuit && forEachData.Value.cardInfoData.number == cardNum)
                    {
                        conclusionSign = false;
                        break;
                    }
                }

                //根据判断结果限制增援
                if (conclusionSign)
                {
                    // Draws the reinforcement card into the Gridx slot.
                    InitReinforce();

                    // With fewer than five cards, the reinforcement takes the next sequential key,
                    // and key 6 in the highlight map. Example: 3 formation cards plus the
                    // reinforcement give keys 1 to 4. With five formation cards it is added under
                    // key 6, giving six cards and sending the calculation into the removal loop
                    // below.
                    if (setCardData.Count < 5)
                    {
                        setCardData.Add(++heroNumber, BattleData.GetInstance().friendArmyRoleData);
                        setCardDataRemind.Add(6, BattleData.GetInstance().friendArmyRoleData);
                    }
                    else
                    {
                        setCardData.Add(6, BattleData.GetInstance().friendArmyRoleData);
                    }
                }
                else
                {
                    // A duplicate reinforcement is dropped. Its slot is emptied, BattleData
                    // forgets it, and the Gridx highlight layer is turned on.
                    GameObject pos = GetRoot().transform.Find("Grid/Gridx/CardBack/background/cardPos").gameObject;
                    ClearChild(pos);

                    BattleData.GetInstance().friendArmyRoleData = null;
                    GetRoot().transform.Find("Grid/Gridx/Card_selectEffect/root/meshroot/replay_layer").GetComponent<MeshRenderer>().enabled = true;
                }
            }
            else
            {
                // With no reinforcement, Gridx is highlighted only once the reinforcement feature
                // is unlocked.
                if (UICommonUtil.UnlockNewFeature(EHomeFeature.eReinforcements))
                {
                    GetRoot().transform.Find("Grid/Gridx/Card_selectEffect/root/meshroot/replay_layer").GetComponent<MeshRenderer>().enabled = true;
                }
            }

            //如果加上增援所有英雄数不超过5则直接计算牌型，否则逐张去掉后计算牌型
            if (setCardData.Count <= 5)
            {
                UtilForFrame.AddCards(setCardData);

                // One hand is computed from all cards. Its card set is copied from the highlight
                // map so that its keys match the grid numbers.
                texasPoker = Formula_cs.CalculateShowHand(setCardData, null);
                lists.Add((int)texasPoker);

                // A new dictionary keeps the stored entry separate from setCardDataRemind.
                Dictionary<int, RoleData> rdTemp = new Dictionary<int, RoleData>();
                rdTemp.Clear();
                foreach (KeyValuePair<int, RoleData> forEachData in setCardDataRemind)
                {
                    rdTemp.Add(forEachData.Key, forEachData.Value);
                }
                rd_lists.Add(rdTemp);
            }
            else
            {
                //为剩余5张牌裱函数
                Dictionary<int, RoleData> viewCardData = new Dictionary<int, RoleData>();

                //循环减牌，每次去掉一张后计算牌型
                for (int i = setCardData.Count; i >= 1; i--)
                {
                    // Each pass leaves out key i and evaluates the rest. Example with six cards:
                    // the first pass drops key 6, the reinforcement, and evaluates the five
                    // formation cards; the next passes drop keys 5 through 1 in turn.
                    viewCardData.Clear();
                    foreach (KeyValuePair<int, RoleData> forEachData in setCardData)
                    {
                        if (forEachData.Key != i)
                        {
                            viewCardData.Add(forEachData.Key, forEachData.Value);
                        }
                    }
                    texasPoker = Formula_cs.CalculateShowHand(viewCardData, null);

                    ZensaRix.Util.Logger.LogWarning("TEAM SKILL : " + (int)texasPoker);

                    //牌型不记录重复，若重复则保留最先遍历的牌型，后续去除牌的遍历结果舍弃
                    if (!lists.Contains((int)texasPoker))
                    {
                        lists.Add((int)texasPoker);

                        // The copy is required because viewCardData is cleared on the next pass.
                        // Storing it directly would make every entry point to the last set.
                        Dictionary<int, RoleData> rdTemp = new Dictionary<int, RoleData>();
                        rdTemp.Clear();
                        foreach (KeyValuePair<int, RoleData> forEachData in viewCardData)
                        {
                            rdTemp.Add(forEachData.Key, forEachData.Value);
                        }

                        rd_lists.Add(rdTemp);
                    }
                }
            }
        }

        private void InitReinforce()
        {
            RoleData rd = BattleData.GetInstance().friendArmyRoleData;
            // Needs both a reinforcement role and a loaded root.
            if (rd != null && null != GetRoot())
            {
                GameObject pos = GetRoot().transform.FindChild("Grid/Gridx/CardBack/background/cardPos").gameObject;
                ReFreshCard(pos, rd);
            }
        }

        /// <summary>
        /// 获取牌型
        /// </summary>
        private void GetTeamSkill()
        {
            // Recomputes both parallel lists from the current formation and reinforcement.
            GetShowHands(ref team_skill_ids, ref team_skill_rds);

            // Stays 0 if no hand matches the stored team skill, so the first hand is selected.
            int n = 0;

            if (team_skill_ids != null && team_skill_ids.Count >= 0)
            {
                int num = team_skill_ids.Count;
                // The screen has four skill slots. Hands past the fourth are not shown, and unused
                // slots are hidden with their names cleared.
                for (int i = 0; i < 4; i++)
                {
                    if (i < num)
                    {
                        int team_skill_id = team_skill_ids[i];
                        GetRoot().transform.Find("Skill" + (i + 1)).gameObject.SetActive(true);

                        if (GetRoot().transform.FindChild("Skill" + (i + 1) + "/Skill_Icon") != null)
                        {
                            // The passive entry maps to an active skill id. Matching it against
                            // PlayerTeamSkillID selects the skill chosen before, if it is still
                            // available.
                            int skillID = Formula_cs.GetPassiveSkillByID(team_skill_id).skill_active_id;
                            if (skillID == BattleData.GetInstance().PlayerTeamSkillID)
                            {
                                n = i;
                            }

                            GetRoot().transform.FindChild("Skill" + (i + 1) + "/Skill_Icon").gameObject.GetComponent<UITextureWrap>().textureFileName = "UI/Textures/SkillIcon/" + Formula_cs.GetActiveSkillByID_WithOutNeg(skillID).skill_icon;
                            GetRoot().transform.FindChild("skill_name" + (i + 1)).GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetActiveSkillByID_WithOutNeg(skillID).skill_name);
                        }
                    }
                    else
                    {
                        GetRoot().transform.Find("Skill" + (i + 1)).gameObject.SetActive(false);
                        GetRoot().transform.Find("skill_name" + (i + 1)).gameObject.GetComponent<UILabel>().text = string.Empty;
                    }
                }

                // The tutorial appears only when there is more than one hand to choose from and
                // the feature has not been clicked before.
                if (num > 1 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.ePokerSkill))
                {
                    int msg = Welvavex.Logic.UData.Formula_cs.GetFeatureUnlockTutorialMsg(Welvavex.Logic.UData.EHomeFeature.ePokerSkill);
                    UICommonUtil.ShowAssistant(msg);
                    UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.ePokerSkill);
                }

                // team_skill_index stays -1 here, so a later ChangeTeamSkill with this same index
                // still refreshes the screen.
                ShowTeamSkill(n);
            }
        }

        private void ShowTeamSkill(int index = 0, bool show_skill_name = false)
        {
            // The totals build up across the loop below, so they start from zero on each call.
            totalForce = 0;
            rolesForce = 0;
            equipsForce = 0;
            ringsForce = 0;

            int team_skill_id = team_skill_ids[index];
            int skillID = Formula_cs.GetPassiveSkillByID(team_skill_id).skill_active_id;
            // Writing the choice to BattleData carries it into battle and into the next
            // GetTeamSkill selection.
            BattleData.GetInstance().PlayerTeamSkillID = skillID;
            int num = Formula_cs.TeamSkillID2ShowHandTextID(skillID);
            GetRoot().transform.FindChild(poketTextGoPath).GetComponent<UILabel>().text = MLangMgr.Inst().GetText(num);
            string pokerName = MLangMgr.Inst().GetText(Formula_cs.GetActiveSkillByID_WithOutNeg(skillID).skill_name);
            GetRoot().transform.FindChild("skill_name").GetComponent<UILabel>().text = pokerName;
            GetRoot().transform.FindChild("skill_label").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(Formula_cs.GetActiveSkillByID_WithOutNeg(skillID).skill_des, Formula_cs.GetSkillActiveInfoData_Extend_Team(Formula_cs.GetActiveSkillByID_WithOutNeg(skillID)));

            Dictionary<int, RoleData> rd_array_team_skill = team_skill_rds[index];
            // All card highlights are cleared first; only the cards in the chosen set are lit
            // again.
            ClearCardEffect();
            int f, fe, fr;
            f = fe = fr = 0;
            foreach (KeyValuePair<int, RoleData> item in rd_array_team_skill)
            {
                if (item.Value == null || item.Value.cardListData == null)
                {
                    continue;
                }
                // The force is computed three ways: bare, with the equip flag and with the ring
                // flag. The differences give each part. Example: f=100, fe=130, fr=115 give role
                // 100, equip 30, ring 15, total 145.
                f = Formula_cs.GetPlayerRoleDataForce(item.Value, false, false, false);
                fe = Formula_cs.GetPlayerRoleDataForce(item.Value, true, false, false);
                fr = Formula_cs.GetPlayerRoleDataForce(item.Value, false, true, false);

                rolesForce += f;
                equipsForce += (fe - f);
                ringsForce += (fr - f);
                // Key 6 is the reinforcement, and its highlight is under Gridx instead of a
                // numbered grid.
                if (item.Key == 6)
                {
                    GetRoot().transform.Find("Grid/Gridx/Card_selectEffect/root/meshroot/replay_layer").GetComponent<MeshRenderer>().enabled = true;
                }
                else
                {
                    GetRoot().transform.Find("Grid/Grid" + item.Key + "/Card_selectEffect/root/meshroot/replay_layer").GetComponent<MeshRenderer>().enabled = true;
                }
            }

            totalForce = rolesForce + equipsForce + ringsForce;


            Transform forceTrans = GetRoot().transform.FindChild(GetForceGoPath());
            if (null != forceTrans)
            {
                UILabel forceUILabel = forceTrans.GetComponent(typeof(UILabel)) as UILabel;
                if (null != forceUILabel)
                {
                    forceUILabel.text = totalForce.ToString();
                }

                // The role, equip and ring value labels are siblings of the total label.
                Transform forceParent = forceTrans.parent;
                UICommonUtil.SetCompValue("roleValue", rolesForce, forceParent.gameObject);
                UICommonUtil.SetCompValue("equipValue", equipsForce, forceParent.gameObject);
                UICommonUtil.SetCompValue("ringValue", ringsForce, forceParent.gameObject);
            }
            else
            {
                ZensaRix.Util.Logger.LogWarning("force value label not found!");
            }

            ClearSkillEffect();
            // Only the selected skill slot keeps its selection effect; index 0 maps to Skill1.
            GetRoot().transform.Find("Skill" + (index + 1) + "/Card_selectEffect02").gameObject.SetActive(true);

            if (show_skill_name)
            {
                // The tip shows only when the user picks a skill, not on the initial load.
                MessageBox.Show(ZensaRix.MLan.MLangMgr.Inst().GetTextById(21121, pokerName), EMsgBoxType.eTips);
            }
        }

        private void ClearCardEffect()
        {
            GetRoot().transform.Find("Grid/Grid1/Card_selectEffect/root/meshroot/replay_layer").GetComponent<MeshRenderer>().enabled = false;
            GetRoot().transform.Find("Grid/Grid2/Card_selectEffect/root/meshroot/replay_layer").GetComponent<MeshRenderer>().enabled = false;
            GetRoot().transform.Find("Grid/Grid3/Card_selectEffect/root/meshroot/replay_layer").GetComponent<MeshRenderer>().enabled = false;
            GetRoot().transform.Find("Grid/Grid4/Card_selectEffect/root/meshroot/replay_layer").GetComponent<MeshRenderer>().enabled = false;
            GetRoot().transform.Find("Grid/Grid5/Card_selectEffect/root/meshroot/replay_layer").GetComponent<MeshRenderer>().enabled = false;
            GetRoot().transform.Find("Grid/Gridx/Card_selectEffect/root/meshroot/replay_layer").GetComponent<MeshRenderer>().enabled = false;
        }

        private void ClearSkillEffect()
        {
            GetRoot().transform.Find("Skill1/Card_selectEffect02").gameObject.SetActive(false);
            GetRoot().transform.Find("Skill2/Card_selectEffect02").gameObject.SetActive(false);
            GetRoot().transform.Find("Skill4/Card_selectEffect02").gameObject.SetActive(false);
            GetRoot().transform.Find("Skill3/Card_selectEffect02").gameObject.SetActive(false);
        }
        #endregion

        /// <summary>
        /// 编制刷新至增援
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        public void EmbattleForm2Reinforce(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Stops here if the reinforcement feature is still locked.
            if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eReinforcements, true))
            {
                return;
            }
            // The back step runs first. The reinforcement frame then opens flagged as entered from
            // this formation screen.
            BackBottom(null, null, string.Empty);
            ReinforceFrame fr = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eRinforceFrame) as ReinforceFrame;
            fr.form2reinforce = true;//从编制进入
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eRinforceFrame);
        }

        public void ChangeTeamSkill(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // command holds the zero-based slot index. Picking the current selection again does
            // nothing, so the tip is not repeated.
            int index = int.Parse(command);
            if (team_skill_index != index)
            {
                team_skill_index = index;
                ShowTeamSkill(index, true);
            }
        }

        public override void CloseByAndroidBackBtn()
        {
            // The Android back button closes through the base class, then steps back like the
            // bottom button.
            base.CloseByAndroidBackBtn();
            BackBottom(null, null, string.Empty);
        }
    }
}
