/*
 * Runs the Dott formation-editing screen. On activation it adds its close and fight handlers to
 * the shared GUI event table and opens the enemy-list frame, and on deactivation it removes both
 * handlers and closes that frame. It loads its prefab asynchronously and keeps the asset
 * referenced until OnRelease. Changing a slot sends a request to the server while the screen is
 * blocked, and a successful reply stores the new Dott formation and redraws the cards. Fight
 * checks the formation, builds a page-keyed team, chooses a team skill only when MaxCardCount
 * distinct pages are present, then records the stage data and dispatches the "battle" event.
 */
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UI;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class DottChangeFormFrame : ChangeFormFrame, RoleListFrameFreshListener
    {
        /// <summary>
        /// Fight compares the number of distinct card pages in the battle team against this value
        /// to decide whether a team skill applies.
        /// </summary>
        public const int MaxCardCount = 5;  //英雄卡牌队伍最大卡槽数

        /// <summary>
        /// Set in OnLoadFinished with an extra AddRef, and balanced by Release in OnRelease.
        /// </summary>
        AssetRef frameAsset;
        AssetRef enemyNameRef;
        string prefabPath = "UI/Prefab/Layer_Background/GuardTowerEmbattle.prefab";

        public DottChangeFormFrame(int id)
            : base(id)
        {
        }

        /// <summary>
        /// Pops the frame stack. It is bound to eCloseDottChangeForm while the frame is active and
        /// is also reached through the Android back button.
        /// </summary>
        public void FormBack(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        public override void BackBottom(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }

        public override void OnInitOnce()
        {

        }

        public override void OnActive()
        {
            base.OnActive();

            // Each += here is undone by a -= in OnDeactive. Without that, a delegate would stay in
            // the shared table and fire once more for every later activation.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseDottChangeForm] += FormBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eDottFight] += Fight;
            // The enemy-list frame is opened together with this screen, and OnDeactive closes it
            // again.
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eDottEnemyListOnChangeFormFrame, null);
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseDottChangeForm] -= FormBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eDottFight] -= Fight;
            // To close the frame.
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eDottEnemyListOnChangeFormFrame, true, null);
        }

        public override void OnLoadAsset()
        {
            // The completion callback is given by the string "OnLoadFinished" rather than by a
            // delegate.
            IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished", true);
        }

        protected override void OnLoadFinished(string name, AssetRef asset)
        {
            frameAsset = asset;
            // This extra reference keeps the asset alive while the instantiated root exists.
            // OnRelease drops it.
            frameAsset.AddRef();
            GameObject go = InstantiateFrame(asset.Asset);
            SetRoot(go);
        }

        private void OnLoadListFinish(GameObject listGo)
        {
            if (null == listGo)
            {
                Logger.Assert(false, " OnLoadListScroll:listGo is null!");
                return;
            }

            if (null == GetRoot())
            {
                Logger.Assert(false, " Frame GetRoot() is Null! ");
                return;
            }
        }

        public override void OnRelease()
        {
            // The base release runs first, and then any asset references held here are dropped and
            // nulled so that a second release does nothing.
            base.OnRelease();
            if (frameAsset != null)
            {
                frameAsset.Release();
                frameAsset = null;
            }

            if (enemyNameRef != null)
            {
                enemyNameRef.Release();
                enemyNameRef = null;
            }
        }

        #region card list frame freshed listener method

        public override void OnCardSelected(RoleData rd, GameObject go)
        {
 
        }

        /// <summary>
        /// Redraws one list item: cards in the current formation (GetFormTeams) get the select
        /// mask, the "used by formation" status text and the flag, and every other card has them
        /// cleared.
        /// </summary>
        public override void OnFreshCardListItem(GridContentUserData userData, GameObject itemGo)
        {
            if (null == itemGo)
            {
                Logger.Assert(false, "itemGo is null!  OnFreshCardListItem");
                return;
            }

            // A hard cast, so userData of any other type throws InvalidCastException. A null
            // roleData leaves the item as it was.
            UserDataForCardList cardListData = (UserDataForCardList)userData;
            RoleData rd = cardListData.roleData;
            if (null == rd)
                return;

            cardIcon cto = (cardIcon)itemGo.GetComponent(typeof(cardIcon));
            if (null == cto)
            {
                Logger.Assert(false, " cardIcon is null for itemGo! ");
                return;
            }

            if (GetFormTeams().Contains(rd))
            {
                cto.title_SelectMask.SetActive(true);
                cto.status.text = UData.Formula_cs.GetCardUsedByText((int)UData.ECardUserBy.eByFormation);
                cto.flag.gameObject.SetActive(true);
                cto.status.gameObject.SetActive(true);
            }
            else
            {
                cto.title_SelectMask.SetActive(false);
                cto.status.text = string.Empty;
                cto.flag.gameObject.SetActive(false);
            }

            //滑块
            UICommonUtil.FreshGloryCardBlood(itemGo, rd);
        }

        /// <summary>
        /// Sorts the caller's list in place with the glory comparison. A null list is reported and
        /// left alone.
        /// </summary>
        public override void OnSortCardListEnd(ref List<RoleData> sortRd)
        {
            if (null == sortRd)
            {
                Logger.Assert(false, " OnSortedCardListEnd roleData list is Null! ");
                return;
            }

            sortRd.Sort(new Comparison<RoleData>(Formula_cs.SortedCardsByGlory));
        }
        #endregion end card list frame freshed liestener method 

        public override void ChangeLegion(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            base.ChangeLegion(btnGo, obj, command);
        }

        /// <summary>
        /// index is the formation slot. A null card sends CardIndex 0 for that slot. Input stays
        /// blocked until the server answers.
        /// </summary>
        public override void ChangeLegion(int index, RoleData rd, bool autoChange = false)
        {
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            //发送给服务器
            CTSsetGloryForm ctsInstance = new CTSsetGloryForm();
            ctsInstance.CardIndex = (rd == null) ? 0 : rd.cardListData.id;
            ctsInstance.ChangePos = index;

            Logger.LogMsg("cardIndex :" + ctsInstance.CardIndex + " formPosId : " + index);

            SocketClient.ShareInstance().SendMsg(ctsInstance, (jd) =>
            {
                // The block is lifted before the reply is parsed, so it is lifted for failure
                // codes as well as for success.
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STCsetGloryForm stcInstance = new STCsetGloryForm();
                stcInstance.Parse(jd);
                if (stcInstance.code == ErrorCode.OK)
                {
                    Logger.LogMsg(" STCsetGloryForm Succed! ");

                    // Only a reply with ErrorCode.OK updates the stored Dott formation. When
                    // autoChange is true the update is stored but the cards are not redrawn.
                    LocalUserData.GetInstance().GameActInstance.UpdateDottForm(stcInstance.GloryForm);
                    if (!autoChange)
                    {
                        LoadFormCard();
                    }
                }
                else
                {
                    // On failure the code goes out as a "nethint" event and the local formation is
                    // left unchanged.
                    EventSystem.Instance().DispatchEvent("nethint", stcInstance.code);
                }
            });
        }

        /// <summary>
        /// Wired to eDottFight. If FightEnable is false it shows eNoFightForm and stops. Otherwise
        /// it refreshes the enemy forms, computes the team skill and starts the battle.
        /// </summary>
        void Fight(GameObject btnGo, UnityEngine.Object obj, string command)
        {

            if (!LocalUserData.GetInstance().GameActInstance.FightEnable())
            {
                //Hero* 凑齐5个不同名英雄上阵开始战斗，得到手牌加成
                ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eNoFightForm, null);
                return;
            }

            // Passes the current stage info to NetUpdateDottEnemyForms before the team is built.
            LocalUserData.GetInstance().GameActInstance.NetUpdateDottEnemyForms(
                LocalUserData.GetInstance().GameActInstance.GetCurAllTveStageInfo());

            List<RoleData> rdList = Formula_cs.GetBattleTeam();
            if (null == rdList)
            {
                Logger.LogWarning("Error:rdList is null");
                return;
            }

            // Keys the team by page. Null entries and entries without cardListData are skipped,
            // and on a duplicate page the later card replaces the earlier one with a warning. For
            // example, pages 1, 2, 2, 3, 4 give four entries, so no team skill is set.
            Dictionary<int, RoleData> rdDic = new Dictionary<int, RoleData>();
            for (int i = 0, count = rdList.Count; i < count; i++)
            {
                if (rdList[i] == null || rdList[i].cardListData == null)
                    continue;

                if (rdDic.ContainsKey(rdList[i].page))
                {
                    Logger.LogWarning(" duplicat rd.page:" + rdList[i].page);
                    rdDic[rdList[i].page] = rdList[i];
                }
                else
                {
                    rdDic.Add(rdList[i].page, rdList[i]);
                }
            }

            // Reinforcement data is cleared before PlayerTeamSkillID is set for the new battle.
            BattleData.GetInstance().ClearReinforceData();
            if (rdDic.Count == MaxCardCount)    //加成公式
            {
                // CalculateShowHand works on the five page-keyed cards. Its result, cast to int,
                // selects a passive skill, and that skill's skill_active_id becomes the team skill
                // id.
                int skillId = Formula_cs
                    .GetPassiveSkillByID(
                    (int)Formula_cs.CalculateShowHand(rdDic, null))
                    .skill_active_id;
                string skillName = MLangMgr.Inst().GetText(Formula_cs
                    .GetActiveSkillByID_WithOutNeg(skillId).skill_name);

                BattleData.GetInstance().PlayerTeamSkillID = skillId;
            }
            else
            {
                // Fewer than MaxCardCount distinct pages means no team skill.
                BattleData.GetInstance().PlayerTeamSkillID = (int)ECardSkill.eNull;
            }

            OnGloryFightStartOk();

        }

        /// <summary>
        /// command must hold an integer stage id, because int.Parse throws on any other text. The
        /// id is written into the detail frame before it is shown, because that frame reads it when
        /// it refreshes.
        /// </summary>
        void ClickEnemy(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            int stageId = int.Parse(command);
            IDottDetailBaseFrame baseFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eDottEnemyDetailFrame) as IDottDetailBaseFrame;
            if (null == baseFrame)
            {
                Logger.Assert(false, " detail is Null! ");
                return;
            }
            baseFrame.SetdottStageId(stageId);

            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eDottEnemyDetailFrame, null);
        }

        //闯塔开始战斗
        void OnGloryFightStartOk()
        {
            // Battle stage data comes from the current Dott stage and the player's battle energy.
            BattleData.GetInstance().SetStageInfo_Dott(ELevelType.eDott,
                        LocalUserData.GetInstance().GameActInstance.GetCurDottStage(), LocalUserData.GetInstance()
                        .GameActInstance.playerBattleEnergy);

            // LOSE_HOME is set to eHomeShowDott before the "battle" event is dispatched.
            UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eHomeShowDott;
            EventSystem.Instance().DispatchEvent("battle", null);
        }

        protected override void SetRoleListFrameSelected(out Dictionary<int, RoleData> rdDic)
        {
            // The selected cards for the role list come from the glory form dictionary.
            rdDic = Formula_cs.GetGloryFormRdDic();
        }

        /// <summary>
        /// Also called after a successful slot change. It redraws the team only when the frame root
        /// exists.
        /// </summary>
        public override void LoadFormCard()
        {
            ShowPlayerLegions();
        }

        private void ShowPlayerLegions()
        {
            if (null == GetRoot())
            {
                Logger.Assert(false, this.GetType().ToString() + " FrameRoot is null!!!");
                return;
            }
            InitBattleTeam();
        }

        protected override List<RoleData> GetFormTeams()
        {
            // This list is the membership test that OnFreshCardListItem uses to mark cards.
            return Formula_cs.GetGloryForms();
        }

        //父类要block，竞技场又不要block，所以可以更改ESC导致本Frame关闭时，是否也把父类Frame给Deactive..
        //这个Property主要用于，父类ESC判断
        public override bool mCloseCurFrame
        {
            // Always false. The setter discards every write, so the getter's value never changes.
            get
            {
                return false;
            }
            set
            {
            }
        }

        #region override ChangeForm property.

        /// <summary>
        /// 英雄类基类的、更换按钮key
        /// </summary>
        protected override string mGoPath_ChangeBtn
        {
            // Format string with a {0} placeholder. The setter ignores writes, so this default
            // always applies.
            get
            {
                //默认值
                return "Grid/Grid{0}/CardBack/background/cardPos";
            }
            set
            {

            }
        }
        #endregion

        //新增界面通过键盘ESC关闭Frame
        public override int GetOccupiedDepth()
        {
            // A fixed depth of 2.
            return 2;
        }

        public override void CloseByAndroidBackBtn()
        {
            // The Android back button takes the same path as the close event, popping the frame
            // stack.
            FormBack(null, null, string.Empty);
        }
    }
}
