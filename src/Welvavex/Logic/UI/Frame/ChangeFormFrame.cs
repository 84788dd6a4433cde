/*
 * Drives a Unity screen for editing battle formations and starting the fight that uses them. The
 * shared `LocalUserData.curFormationtype` chooses which of four card grids is visible: Form1–Form3
 * for the three preset types, Form0 for everything else. It also sets the slot path template used
 * to find card positions. OnLoadAsset loads the prefab and sets the root. OnActive then registers
 * button handlers, builds the preset grids once, fills the main grid and hands off to OnStarFight,
 * which routes to arena, PvP, activity or world-boss entry; most send a server request, fill
 * BattleData and dispatch "battle". OnDeactive removes the same handlers and resets the per-visit
 * flags.
 */
namespace Welvavex.Logic.UI.Frame
{
    using ZensaRix;
    using ZensaRix.Event;
    using ZensaRix.MLan;
    using ZensaRix.NetWork;
    using ZensaRix.Res;
    using ZensaRix.UI;
    using ZensaRix.Util;
    using Welvavex.Logic;
    using Welvavex.Logic.Frame;
    using Welvavex.Logic.NewbieGuide;
    using Welvavex.Logic.NetWork;
    using Welvavex.Logic.Stage;
    using Welvavex.Logic.UData;
    using Welvavex.Logic.Util;
    using SimpleJson;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Logger = ZensaRix.Util.Logger;

    /// <summary>
    /// Formation editor frame. OnActive makes it the freshListener of the RoleListForBattle frame,
    /// and BackBottom clears that link again. The card-list callbacks below do work only while a
    /// battle stage of type eDott is running.
    /// </summary>
    public class ChangeFormFrame : CommonChangeRoleFrame, RoleListFrameFreshListener
    {
        /// <summary>
        /// Edit mode flag. When true, ShowHidenText shows the SetFormBtn1 tabs instead of the
        /// preset picker, and BackBottom skips the reinforcement request. OnDeactive resets it to
        /// false.
        /// </summary>
        public bool isEditChange;
        private const int prefabCount = 3;
        /// <summary>
        /// A non-zero value makes ShowCardAttrWithEquip re-enable colliders and clear the hint
        /// before opening the attribute frame. ClearHint puts it back to 0.
        /// </summary>
        private int hint_index;
        /// <summary>
        /// Hint object destroyed and nulled by ClearHint.
        /// </summary>
        private GameObject hand;
        /// <summary>
        /// HidePropertyBtn shows a slot's "Btn" only when this is true and the slot holds a card.
        /// OnDeactive restores it to true.
        /// </summary>
        public bool isNeedShowAttrBtn;
        /// <summary>
        /// Makes InitAllForm build the three preset grids only on the first activation of this
        /// instance.
        /// </summary>
        private bool isFirst;
        /// <summary>
        /// Index into `arenalist.Values` read by EntryArena and StartArenaFight. It must point at
        /// an existing entry before an arena fight is started.
        /// </summary>
        public int selectArenaIndex;
        /// <summary>
        /// Copied into `BattleData.ActivityID` by EntryActivity. The constructor sets it to -1.
        /// </summary>
        public int ActivityId;
        /// <summary>
        /// Same path that GetForceGoPath returns and UpdataForce looks up.
        /// </summary>
        public const string forceGoPath = "fighting_capacity/value";
        /// <summary>
        /// Stage passed to MapHandler.PvpStart for ePvpAct. OnStarFight refuses to start when it is
        /// null.
        /// </summary>
        public StageListData stageListData = new StageListData();
        /// <summary>
        /// EntryActivity does nothing unless both this and its stageInfoData are set.
        /// </summary>
        public StageActivityInfo stageActivityData;
        /// <summary>
        /// Prefab loaded synchronously by OnLoadAsset.
        /// </summary>
        private string prefabPath;
        /// <summary>
        /// Slot path template with a {0} placeholder for the slot number. It stays empty until
        /// InitAllForm or SetGridActive assigns a grid.
        /// </summary>
        private string goPath_ChangeBtn;
        /// <summary>
        /// Asset reference counted up in OnLoadFinished and released in OnRelease.
        /// </summary>
        private AssetRef frameAsset;
        private static string goPath_ChangeBtn0 = "Form0/Grid{0}/CardBack/background/cardPos";
        private static string goPath_ChangeBtn1 = "Form1/Grid{0}/CardBack/background/cardPos";
        private static string goPath_ChangeBtn2 = "Form2/Grid{0}/CardBack/background/cardPos";
        private static string goPath_ChangeBtn3 = "Form3/Grid{0}/CardBack/background/cardPos";
        /// <summary>
        /// Same path that GetPokerTextGoPath returns.
        /// </summary>
        public const string poketTextGoPath = "patterns";

        public ChangeFormFrame(int id) : base(id)
        {
            this.isNeedShowAttrBtn = true;
            this.isFirst = true;
            this.ActivityId = -1;
            this.prefabPath = "UI/Prefab/Layer_Background/EditBattleForm.prefab";
            this.goPath_ChangeBtn = string.Empty;
        }

        /// <summary>
        /// Backing accessor for the slot template. ReFreshNeedUpDataCard and HidePropertyBtn format
        /// it with a slot number: for ePreTwo, slot 3 becomes
        /// "Form2/Grid3/CardBack/background/cardPos". SetGridActive and InitAllForm rewrite it.
        /// </summary>
        protected override string mGoPath_ChangeBtn
        {
            get
            {
                return this.goPath_ChangeBtn;
            }
            set
            {
                this.goPath_ChangeBtn = value;
            }
        }

        public override bool IsReleaseAfterDeactive()
        {
            return false;
        }

        public override bool IsNeedShowBg()
        {
            return true;
        }

        /// <summary>
        /// Empties the dictionary passed in, so the base class gets no army button paths from this
        /// frame.
        /// </summary>
        protected override void InitArmyBtnUIGo(Dictionary<int, string> strList)
        {
            strList.Clear();
        }

        /// <summary>
        /// Bottom or back button. A defensive PvP formation pops the stack through
        /// Bottom4FrameStack(false). A PvE attack formation outside edit mode goes through
        /// AgainAskReinForce, which leaves the frame only after the server answers OK. Every other
        /// case goes straight back. The arguments are not read, so CloseByAndroidBackBtn can pass
        /// nulls.
        /// </summary>
        public virtual void BackBottom(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (UData.LocalUserData.GetInstance().curFormationtype == UData.FormationType.ePvpDef)
            {
                GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
            }
            else if (!this.isEditChange && (UData.LocalUserData.GetInstance().curFormationtype == UData.FormationType.ePveAct))
            {
                this.AgainAskReinForce();
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().BackFrame();
            }
            // Detaches the listener on every route, including the reinforcement route, where this
            // happens before the server reply arrives.
            RoleListForBattle frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eRoleListForBattle) as RoleListForBattle;
            if (frame != null)
            {
                frame.freshListener = null;
            }
        }

        /// <summary>
        /// Runs when the confirm-purchase OK button is pressed, because EntryArena points that
        /// button's eventID at ebuyArenaTimes. It closes the confirm frame before sending the
        /// purchase. OK refreshes the local arena counts and shows a tip. The count-limit code
        /// leads to a VIP dialog. Any other code goes to the generic "nethint" event.
        /// </summary>
        public void BuyNumOK(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
            SocketClient.ShareInstance().SendMsg(new CTSbuyArenaTimes(), delegate (JsonObject jd) {
                STCbuyArenaTimes stimes = new STCbuyArenaTimes();
                stimes.Parse(jd);
                if (stimes.code == ErrorCode.OK)
                {
                    UData.LocalUserData.GetInstance().RefresharenaTimes(stimes.AddTimes, stimes.TotalTimes, stimes.UsedTimes);
                    MessageBox.Show(MLangMgr.Inst().GetText(910889), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                }
                else if (stimes.code == ErrorCode.ARENA_BUY_TIMES_COUNT_LIMITED)
                {
                    // When UpgradeVIP returns true a plain OK message is shown. Otherwise
                    // ShowVIPTitle builds the VIP pay dialog.
                    if (VIPData.GetInstance().UpgradeVIP())
                    {
                        MessageBox.Show(MLangMgr.Inst().GetText(50040), EMsgBoxType.eOkBtn, null, null, string.Empty, string.Empty, false);
                    }
                    else
                    {
                        this.ShowVIPTitle();
                    }
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", stimes.code);
                }
            });
        }

        /// <summary>
        /// Resets the hint counter and destroys the hint object if one exists. Calling it again is
        /// harmless, because `hand` is nulled.
        /// </summary>
        private void ClearHint()
        {
            this.hint_index = 0;
            if (this.hand != null)
            {
                UnityEngine.Object.Destroy(this.hand);
                this.hand = null;
            }
        }

        /// <summary>
        /// Starts a gold, exp or arrival activity stage. It first copies map, direction, stage id,
        /// activity id and goal from stageInfoData into the BattleData singleton, then asks the
        /// server to start the stage with ReinforceID "0". The screen stays blocked until the reply
        /// arrives.
        /// </summary>
        private void EntryActivity()
        {
            if ((this.stageActivityData != null) && (this.stageActivityData.stageInfoData != null))
            {
                // Drops any cached state recorded for the eChangeFormArmy frame, then calls
                // StartRecover on FrameRecover.
                FrameRecover.Inst().RemoveCaChe(GUIFrameID.eChangeFormArmy);
                FrameRecover.Inst().StartRecover();
                BattleData.GetInstance().mMapString = this.stageActivityData.stageInfoData.s_map_file;
                BattleData.GetInstance().mdirection = this.stageActivityData.stageInfoData.direction;
                // Zeroes the map index and the exp and gold gains so values from an earlier battle
                // do not carry into this one.
                BattleData.GetInstance().CurStageMapID = 0;
                BattleData.GetInstance().stageType = ELevelType.ePveActivity;
                BattleData.GetInstance().StageID = this.stageActivityData.stageInfoData.stage_id;
                BattleData.GetInstance().ActivityID = this.ActivityId;
                BattleData.GetInstance().goalType = (EGoal) this.stageActivityData.stageInfoData.goal;
                BattleData.GetInstance().newExp = 0;
                BattleData.GetInstance().newGold = 0;
                // Both branches of the reply callback lift this block. A new branch must lift it
                // too, or input stays blocked.
                UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
                SocketClient.ShareInstance().SendMsg(new CTSactivityStageStart { 
                    StageID = this.stageActivityData.stageInfoData.stage_id,
                    ReinforceID = "0"
                }, delegate (JsonObject jd) {
                    STCactivityStageStart start = new STCactivityStageStart();
                    start.Parse(jd);
                    if (start.code == ErrorCode.OK)
                    {
                        UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                        // Replaces local formation data with the forms the server returns before
                        // the battle starts.
                        UData.LocalUserData.GetInstance().UpDataFormData(start.Forms);
                        // Rewards may be absent, in which case no pre-battle drops are set.
                        if (start.Rewards != null)
                        {
                            BattleData.GetInstance().SetDropItem_BeforeBattle(start.Rewards.items);
                        }
                        EventSystem.Instance().DispatchEvent("battle", null);
                    }
                    else
                    {
                        UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                        EventSystem.Instance().DispatchEvent("nethint", start.code);
                    }
                });
            }
        }

        /// <summary>
        /// Asks the server to start an arena fight against the player at selectArenaIndex and
        /// unblocks the screen as soon as the reply comes. OK hands off to StartArenaFight. When no
        /// fight attempts are left, the method checks whether more attempts can still be bought.
        /// </summary>
        private void EntryArena()
        {
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            SocketClient.ShareInstance().SendMsg(new CTSarenaStart { 
                TargetID = UData.LocalUserData.GetInstance().arenalist.Values[this.selectArenaIndex].m_playerArenaRank.playerID
            }, delegate (JsonObject jd) {
                STCarenaStart start = new STCarenaStart();
                start.Parse(jd);
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                if (start.code == ErrorCode.OK)
                {
                    this.StartArenaFight();
                }
                else if (start.code == ErrorCode.ARENA_RANK_FIGHT_TIMES_USE_UP)
                {
                    // All purchases are used when buy_cnt has reached buyTotalTimes. Then a VIP
                    // pay dialog is shown if VIP is open, and an over-times error tip otherwise.
                    if (UData.LocalUserData.GetInstance().m_arenaRank.buy_cnt >= UData.LocalUserData.GetInstance().good.buyTotalTimes)
                    {
                        if (UData.VIPData.GetInstance().IsOpenVIP)
                        {
                            string str = string.Empty;
                            string str2 = string.Empty;
                            string str3 = string.Empty;
                            UData.VIPData.GetInstance().GetVipFrameText(101165, UData.LocalUserData.GetInstance().m_arenaRank.buy_cnt, ref str, ref str2, ref str3);
                            MessageBox.Show(str, EMsgBoxType.eOkAndCancelBtn, new MessageBox.OnClickMsgBtnCB(PayFrame.ClickOK), null, str3, str2, false);
                        }
                        else
                        {
                            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePveOverTimes), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                        }
                    }
                    else
                    {
                        // Purchases remain, so the confirm frame opens. The lambda fills it with
                        // the cost and the remaining count, total minus bought: a total of 5 with
                        // 2 bought shows 3 of 5.
                        GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eConfirmPurchaseFrame, false, () => {
                            ConfirmPurchaseFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eConfirmPurchaseFrame) as ConfirmPurchaseFrame;
                            int outchangeValue = 1;
                            frame.UpdateUI(EHomeGoodType.eBuyPvpChallenge, UData.LocalUserData.GetInstance().m_arenaRank.buyCost, outchangeValue, (UData.LocalUserData.GetInstance().good.buyTotalTimes - UData.LocalUserData.GetInstance().m_arenaRank.buy_cnt), UData.LocalUserData.GetInstance().good.buyTotalTimes);
                            // Routes the confirm frame's OK button to ebuyArenaTimes, which
                            // OnActive bound to BuyNumOK.
                            frame.GetRoot().transform.Find("OKbtn").GetComponent<BtnMonoHandler>().eventID = GUIFrameEventID.ebuyArenaTimes;
                        });
                    }
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", start.code);
                }
            });
        }

        /// <summary>
        /// Hands the start to the world boss frame's GoFight. No request is sent from this frame.
        /// </summary>
        private void EntryWorldBoss()
        {
            WorldBossFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eWorldBossFrame) as WorldBossFrame;
            frame.GoFight();
        }

        /// <summary>
        /// Builds a card for slot `pos` under `leGoRoot`. It returns without building when the role
        /// or its card data is null.
        /// </summary>
        protected override void ReFreshCard(GameObject leGoRoot, RoleData rd, int pos)
        {
            if ((rd == null) || (rd.cardListData == null))
            {
                return;
            }
            GameObject obj2 = UICommonUtil.MakeCard(rd, leGoRoot, true);
            BtnMonoHandler component = obj2.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            // The slot number travels in EventMsg, and eFormFrameChangeTeam delivers clicks to the
            // ChangeLegion handler registered in OnActive.
            component.EventMsg = pos.ToString();
            component.eventID = GUIFrameEventID.eFormFrameChangeTeam;
            obj2.transform.FindChild("title/status").gameObject.GetComponent<UILabel>().text = string.Empty;
            // Glory blood is drawn only during an eDott battle.
            if ((StageMgr.Inst().GetCurStageType() == EStageType.eStageBattle) && (BattleData.GetInstance().stageType == ELevelType.eDott))
            {
                UICommonUtil.FreshGloryCardBlood(obj2, rd);
            }
        }

        public override void ChangeLegion(int index, RoleData rd, bool autoChange = false)
        {
            base.ChangeLegion(index, rd, autoChange);
        }

        public virtual void OnCardSelected(RoleData rd, GameObject go)
        {
            if (StageMgr.Inst().GetCurStageType() == EStageType.eStageBattle)
            {
            }
        }

        /// <summary>
        /// In an eDott battle it sorts the list in place with Formula_cs.SortedCardsByGlory. In
        /// every other situation it leaves the list untouched. A null list raises an assertion and
        /// returns.
        /// </summary>
        public virtual void OnSortCardListEnd(ref List<RoleData> sortRd)
        {
            if (StageMgr.Inst().GetCurStageType() != EStageType.eStageBattle)
            {
                return;
            }
            if (BattleData.GetInstance().stageType != ELevelType.eDott)
            {
                return;
            }
            if (sortRd == null)
            {
                Logger.Assert(false, " OnSortedCardListEnd roleData list is Null! ");
                return;
            }
            sortRd.Sort(new Comparison<RoleData>(Formula_cs.SortedCardsByGlory));
        }

        /// <summary>
        /// Hides the preset popup, and with it the popup's collider.
        /// </summary>
        private void OnClosePickPre(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            this.SetPickPreBg(false);
        }

        /// <summary>
        /// Redraws one card-list item during an eDott battle. A role in the current glory team gets
        /// the select mask, the "used by" status text and the flag. Every other role has all three
        /// cleared. The blood bar is refreshed either way. A null item or a missing cardIcon logs
        /// an assertion and skips the item.
        /// </summary>
        public virtual void OnFreshCardListItem(GridContentUserData userData, GameObject itemGo)
        {
            if (StageMgr.Inst().GetCurStageType() == EStageType.eStageBattle)
            {
                if (BattleData.GetInstance().stageType == ELevelType.eDott)
                {
                    if (null == itemGo)
                    {
                        Logger.Assert(false, "itemGo is null!  OnFreshCardListItem");
                    }
                    else
                    {
                        RoleData roleData = (userData as UserDataForCardList).roleData;
                        if (roleData != null)
                        {
                            cardIcon component = itemGo.GetComponent(typeof(cardIcon)) as cardIcon;
                            if (null == component)
                            {
                                Logger.Assert(false, " cardIcon is null for itemGo! ");
                            }
                            else
                            {
                                // GetFormTeams returns the glory team list here, because this
                                // branch runs only in eDott.
                                if (this.GetFormTeams().Contains(roleData))
                                {
                                    component.title_SelectMask.SetActive(true);
                                    component.status.text = UData.Formula_cs.GetCardUsedByText(1);
                                    component.flag.gameObject.SetActive(true);
                                }
                                else
                                {
                                    component.title_SelectMask.SetActive(false);
                                    component.status.text = string.Empty;
                                    component.flag.gameObject.SetActive(false);
                                }
                                UICommonUtil.FreshGloryCardBlood(itemGo, roleData);
                            }
                        }
                    }
                }
            }
        }

        private void OnFormation(GameObject btnGo, UnityEngine.Object obj, string command)
        {
        }

        /// <summary>
        /// Copies a preset formation into the current formation type. The command carries the
        /// preset's type as an integer. A non-numeric command logs a warning. A preset with no
        /// stored formation data shows a message and changes nothing.
        /// </summary>
        private void OnPickPre(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            int result = -1;
            if (!int.TryParse(command, out result))
            {
                Logger.LogWarning("Error:command convert to int error;command=" + command);
            }
            else
            {
                this.SetPickPreBg(false);
                UData.FormationType type = UData.LocalUserData.GetInstance().curFormationtype;
                if (!UData.LocalUserData.GetInstance().formDatasDic.ContainsKey(result) || (UData.LocalUserData.GetInstance().formDatasDic[result].Count == 0))
                {
                    MessageBox.Show(MLangMgr.Inst().GetText(70315), EMsgBoxType.eOkBtn, null, null, string.Empty, string.Empty, false);
                }
                else
                {
                    // Clears and refills the current type's slot dictionary with the preset's
                    // slot-to-role entries, so the same dictionary instance is kept. The cached
                    // force value is copied along with it.
                    Dictionary<int, RoleData> dictionary = base.allFormDic[(UData.FormationType) result];
                    Dictionary<int, RoleData> dictionary2 = base.allFormDic[UData.LocalUserData.GetInstance().curFormationtype];
                    dictionary2.Clear();
                    foreach (KeyValuePair<int, RoleData> pair in dictionary)
                    {
                        dictionary2.Add(pair.Key, pair.Value);
                    }
                    base.allForceDic[UData.LocalUserData.GetInstance().curFormationtype] = base.allForceDic[(UData.FormationType) result];
                    // Formula_cs.CopyFormationByType receives the current type and the preset id,
                    // and is handed LoadPreForm as its callback to rebuild the grid.
                    Formula_cs.CopyFormationByType((int) UData.LocalUserData.GetInstance().curFormationtype, result, new Void_Void(this.LoadPreForm));
                }
            }
        }

        /// <summary>
        /// Toggles the preset popup's BoxCollider and its active state together.
        /// </summary>
        private void SetPickPreBg(bool show)
        {
            Transform transform = base.GetRoot().transform.FindChild("SetFormBtn/PopupFormSet");
            transform.GetComponent<BoxCollider>().enabled = show;
            transform.gameObject.SetActive(show);
        }

        /// <summary>
        /// Fight button, registered under eRewardDayGetGifts in OnActive. The current formation
        /// must have at least one stored entry, otherwise only a message is shown. The formation
        /// type then decides which entry path starts the battle.
        /// </summary>
        private void OnStarFight(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            UData.FormationType curformationtype = UData.LocalUserData.GetInstance().curFormationtype;
            if (!UData.LocalUserData.GetInstance().formDatasDic.ContainsKey((int) curformationtype) || (0 >= UData.LocalUserData.GetInstance().formDatasDic[(int) curformationtype].Count))
            {
                MessageBox.Show(MLangMgr.Inst().GetText(70313), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
            }
            else
            {
                switch (curformationtype)
                {
                    case UData.FormationType.eArenaAct:
                        this.EntryArena();
                        break;

                    case UData.FormationType.ePvpAct:
                        // With no stage data it only logs a message and does not start.
                        if (this.stageListData == null)
                        {
                            Logger.LogMsg("stageListData null");
                        }
                        else
                        {
                            // The callback writes the PvP stage info into BattleData.
                            MapHandler.PvpStart(this.stageListData, delegate {
                                BattleData.GetInstance().SetStageInfo(ELevelType.ePvpLevel, this.stageListData);
                            });
                        }
                        break;

                    // The three activity formation types share the activity stage entry.
                    case UData.FormationType.eGold:
                    case UData.FormationType.eExp:
                    case UData.FormationType.eArrival:
                        this.EntryActivity();
                        break;

                    case UData.FormationType.eWorldBoss:
                        this.EntryWorldBoss();
                        break;

                    // Types without a case here, such as defensive or preset formations, only log
                    // a warning. ShowHidenFightBtn hides the fight button for them anyway.
                    default:
                        Logger.LogWarning("Error:curtype not exist ,curtype=" + curformationtype);
                        break;
                }
            }
        }

        public override void OnInitOnce()
        {
        }

        /// <summary>
        /// Tab switch. The command carries the target formation type, and selecting the current
        /// type does nothing.
        /// </summary>
        private void OnSwitchEditForm(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            int result = -1;
            if (!int.TryParse(command, out result))
            {
                Logger.LogWarning("Error:command convert to int error;command=" + command);
            }
            else if (UData.LocalUserData.GetInstance().curFormationtype != ((UData.FormationType) result))
            {
                // Order matters here. The type is set before UpdataForce so the force is stored
                // under the new type. SetGridActive rewrites the slot template before
                // ReFreshNeedUpDataCard uses it to find card positions.
                this.SelectedTab(result);
                UData.LocalUserData.GetInstance().curFormationtype = (UData.FormationType) result;
                this.UpdataForce();
                this.SetGridActive((UData.FormationType) result);
                this.ReFreshNeedUpDataCard();
                base.ReFreshUIPoker();
            }
        }

        /// <summary>
        /// Queues every formation slot holding one of the given card ids into
        /// `base.upDataDic[type][slot]`, across all formation types. If card 7 sits in slot 2 of
        /// ePreOne and slot 4 of ePreTwo, both slots are queued. A slot already queued is not added
        /// twice.
        /// </summary>
        public void UpdateCard(List<int> idList)
        {
            for (int i = 0; i < idList.Count; i++)
            {
                int id = idList[i];
                foreach (KeyValuePair<UData.FormationType, Dictionary<int, RoleData>> formPair in base.allFormDic)
                {
                    foreach (KeyValuePair<int, RoleData> pair in formPair.Value)
                    {
                        if (pair.Value.cardListData.id == id)
                        {
                            if (base.upDataDic.ContainsKey(formPair.Key))
                            {
                                if (base.upDataDic[formPair.Key].ContainsKey(pair.Key))
                                {
                                    // This only skips the slot already queued. Scanning the
                                    // remaining slots and types continues.
                                    continue;
                                }
                                base.upDataDic[formPair.Key].Add(pair.Key, pair.Value);
                            }
                            else
                            {
                                Dictionary<int, RoleData> dictionary = new Dictionary<int, RoleData>();
                                dictionary.Add(pair.Key, pair.Value);
                                base.upDataDic.Add(formPair.Key, dictionary);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds only the queued slots of the current formation type. Each slot's old card
        /// children are cleared and ReFreshCard builds a new card. The type's queue is then
        /// removed, and the queues of other types wait until those types are shown.
        /// </summary>
        public void ReFreshNeedUpDataCard()
        {
            if (!base.upDataDic.ContainsKey(UData.LocalUserData.GetInstance().curFormationtype))
            {
                return;
            }
            Dictionary<int, RoleData> dictionary = base.upDataDic[UData.LocalUserData.GetInstance().curFormationtype];
            foreach (KeyValuePair<int, RoleData> pair in dictionary)
            {
                GameObject cardGo = base.GetRoot().transform.FindChild(string.Format(this.mGoPath_ChangeBtn, pair.Key)).gameObject;
                this.ClearChild(cardGo);
                this.ReFreshCard(cardGo, pair.Value, pair.Key);
            }
            base.upDataDic.Remove(UData.LocalUserData.GetInstance().curFormationtype);
            // LoadFormCard refreshes grid visibility, attribute buttons, the poker display and the
            // force value after the rebuild.
            this.LoadFormCard();
        }

        /// <summary>
        /// Opens the preset popup. OnActive binds this to eCloseSkillLevelupInfo.
        /// </summary>
        private void OnUsePre(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            this.SetPickPreBg(true);
        }

        /// <summary>
        /// Writes the current gold and diamond counts into the title labels, checking each label
        /// separately. OnActive adds it to EventRefreshUIAfterBuyCB.
        /// </summary>
        public void RefreshRes()
        {
            if (base.GetRoot() != null)
            {
                if (base.GetRoot().transform.FindChild("TeamCommon/Title/Gold/num") != null)
                {
                    base.GetRoot().transform.FindChild("TeamCommon/Title/Gold/num").gameObject.GetComponent<UILabel>().text = UData.LocalUserData.GetInstance().userListData.gold.ToString();
                }
                if (base.GetRoot().transform.FindChild("TeamCommon/Title/diamond/num") != null)
                {
                    base.GetRoot().transform.FindChild("TeamCommon/Title/diamond/num").gameObject.GetComponent<UILabel>().text = UData.LocalUserData.GetInstance().userListData.diamond.ToString();
                }
            }
        }

        /// <summary>
        /// Calls the base release first, then drops the prefab reference taken in OnLoadFinished.
        /// Nulling the field keeps a second call from releasing it again.
        /// </summary>
        public override void OnRelease()
        {
            base.OnRelease();
            if (this.frameAsset != null)
            {
                this.frameAsset.Release();
                this.frameAsset = null;
            }
        }

        /// <summary>
        /// On first activation, builds the three preset grids, ePreThree, ePreTwo and ePreOne. For
        /// each one it points the template at that grid, temporarily sets curFormationtype to that
        /// type, runs InitBattleTeam, sets button visibility and hides the grid.
        /// </summary>
        private void InitAllForm()
        {
            if (this.isFirst)
            {
                UData.FormationType curformationtype = UData.LocalUserData.GetInstance().curFormationtype;
                this.mGoPath_ChangeBtn = "Form3/Grid{0}/CardBack/background/cardPos";
                UData.LocalUserData.GetInstance().curFormationtype = UData.FormationType.ePreThree;
                this.InitBattleTeam();
                this.HidePropertyBtn();
                UICommonUtil.ShowGameObject(base.GetRoot(), "Form3", false);
                this.mGoPath_ChangeBtn = "Form2/Grid{0}/CardBack/background/cardPos";
                UData.LocalUserData.GetInstance().curFormationtype = UData.FormationType.ePreTwo;
                this.InitBattleTeam();
                this.HidePropertyBtn();
                UICommonUtil.ShowGameObject(base.GetRoot(), "Form2", false);
                this.mGoPath_ChangeBtn = "Form1/Grid{0}/CardBack/background/cardPos";
                UData.LocalUserData.GetInstance().curFormationtype = UData.FormationType.ePreOne;
                this.InitBattleTeam();
                this.HidePropertyBtn();
                UICommonUtil.ShowGameObject(base.GetRoot(), "Form1", false);
                // Restores the caller's formation type. The template is still left on Form1, so
                // InitMainForm's SetGridActive has to run afterwards.
                UData.LocalUserData.GetInstance().curFormationtype = curformationtype;
                this.isFirst = false;
            }
        }

        /// <summary>
        /// SetGridActive runs first so the slot template matches the current type before the team
        /// and cards are built.
        /// </summary>
        private void InitMainForm()
        {
            this.SetGridActive(UData.LocalUserData.GetInstance().curFormationtype);
            this.InitBattleTeam();
            this.LoadFormCard();
        }

        private void InitRemind()
        {
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eForm, new HeroPosRemindParam(1), base.GetRoot().transform.FindChild("Grid/Grid1/RemindRoot").gameObject, false);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eForm, new HeroPosRemindParam(2), base.GetRoot().transform.FindChild("Grid/Grid2/RemindRoot").gameObject, false);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eForm, new HeroPosRemindParam(3), base.GetRoot().transform.FindChild("Grid/Grid3/RemindRoot").gameObject, false);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eForm, new HeroPosRemindParam(4), base.GetRoot().transform.FindChild("Grid/Grid4/RemindRoot").gameObject, false);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eForm, new HeroPosRemindParam(5), base.GetRoot().transform.FindChild("Grid/Grid5/RemindRoot").gameObject, false);
        }

        /// <summary>
        /// Shows Next_button only for the six formation types OnStarFight can start. A missing
        /// button is ignored.
        /// </summary>
        private void ShowHidenFightBtn()
        {
            Transform transform = base.GetRoot().transform.FindChild("Next_button");
            if (null != transform)
            {
                UData.FormationType curformationtype = UData.LocalUserData.GetInstance().curFormationtype;
                transform.gameObject.SetActive((curformationtype == UData.FormationType.eArenaAct) || (curformationtype == UData.FormationType.ePvpAct) || (curformationtype == UData.FormationType.eGold) || (curformationtype == UData.FormationType.eExp) || (curformationtype == UData.FormationType.eWorldBoss) || (curformationtype == UData.FormationType.eArrival));
            }
        }

        /// <summary>
        /// Sets up the header area for the mode. The three preset buttons get their text 70514 with
        /// the button number substituted. Outside edit mode the preset picker is shown with its
        /// popup closed. In edit mode the SetFormBtn1 tabs are shown and the current type's tab is
        /// highlighted. If SetFormBtn is missing, it logs a warning and stops.
        /// </summary>
        private void ShowHidenText()
        {
            for (int i = 1; i <= 3; i++)
            {
                Transform transform = base.GetRoot().transform.FindChild("SetFormBtn/PopupFormSet/EditBattleBtn" + i);
                if (null != transform)
                {
                    transform.FindChild("Label").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(70514, new string[] { i.ToString() });
                }
            }
            Transform transform3 = base.GetRoot().transform.FindChild("SetFormBtn");
            if (null == transform3)
            {
                Logger.LogWarning("Error:SetFormBtn is null");
            }
            else
            {
                transform3.gameObject.SetActive(!this.isEditChange);
                base.GetRoot().transform.FindChild("SetFormBtn/PopupFormSet").gameObject.SetActive(false);
                if (this.isEditChange)
                {
                    this.SelectedTab((int) UData.LocalUserData.GetInstance().curFormationtype);
                }
                base.GetRoot().transform.FindChild("SetFormBtn1").gameObject.SetActive(this.isEditChange);
                UILabel component = base.GetRoot().transform.FindChild("TeamCommon/Title/EditBattleForm_Label").transform.GetComponent<UILabel>();
                UILabel label2 = base.GetRoot().transform.FindChild("SetFormBtn/Label").GetComponent<UILabel>();
                // Both modes use the same title. Only non-edit mode also sets the picker label.
                if (this.isEditChange)
                {
                    component.text = MLangMgr.Inst().GetText(this.GetTitle(UData.LocalUserData.GetInstance().curFormationtype));
                }
                else
                {
                    component.text = MLangMgr.Inst().GetText(this.GetTitle(UData.LocalUserData.GetInstance().curFormationtype));
                    label2.text = MLangMgr.Inst().GetText(70513);
                }
            }
        }

        /// <summary>
        /// Maps a formation type to the text id used for the title. ePveAct and ePveDef share one
        /// id. Types without a case, including the presets and eArrival, fall back to 70511.
        /// </summary>
        private int GetTitle(UData.FormationType type)
        {
            int id = 70511;
            switch (type)
            {
                case UData.FormationType.ePveAct:
                    id = 910477;
                    break;

                case UData.FormationType.ePveDef:
                    id = 910477;
                    break;

                case UData.FormationType.eArenaAct:
                    id = 910628;
                    break;

                case UData.FormationType.eArenaDef:
                    id = 910629;
                    break;

                case UData.FormationType.ePvpAct:
                    id = 910630;
                    break;

                case UData.FormationType.ePvpDef:
                    id = 910631;
                    break;

                case UData.FormationType.eGold:
                    id = 910632;
                    break;

                case UData.FormationType.eExp:
                    id = 910633;
                    break;

                case UData.FormationType.eWorldBoss:
                    id = 910634;
                    break;

                case UData.FormationType.eDott:
                    id = 100215;
                    break;
            }
            return id;
        }

        /// <summary>
        /// Activation order: base activation first, then handler registration. During a battle
        /// stage the battle clock is paused. Then come one-time preset building, the main grid,
        /// texts, the fight button and finally the list listener.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            // Delegate.Combine adds each handler to any handlers already stored for that event id.
            // Every line here has a matching Delegate.Remove in OnDeactive. Removal works with a
            // new delegate instance because delegates compare equal on target and method.
            GUIEventMgr.funcs[(int)GUIFrameEventID.ebuyArenaTimes] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.ebuyArenaTimes], new GUIEventMgr.EventFunction(this.BuyNumOK));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eChangeFormBottom] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eChangeFormBottom], new GUIEventMgr.EventFunction(this.BackBottom));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormFrameChangeTeam] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eFormFrameChangeTeam], new GUIEventMgr.EventFunction(this.ChangeLegion));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormFrameShowPokerHelper] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eFormFrameShowPokerHelper], new GUIEventMgr.EventFunction(this.ShowPokerDescribe));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseSkillLevelupInfo] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseSkillLevelupInfo], new GUIEventMgr.EventFunction(this.OnUsePre));
            // eClosePickPre receives two handlers, OnFormation here and OnClosePickPre below, and
            // both run in that order.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClosePickPre] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eClosePickPre], new GUIEventMgr.EventFunction(this.OnFormation));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClosePveBattleBefore] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eClosePveBattleBefore], new GUIEventMgr.EventFunction(this.OnPickPre));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClosePickPre] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eClosePickPre], new GUIEventMgr.EventFunction(this.OnClosePickPre));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eRewardDayGetGifts] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eRewardDayGetGifts], new GUIEventMgr.EventFunction(this.OnStarFight));
            GUIEventMgr.funcs[0x47f] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[0x47f], new GUIEventMgr.EventFunction(this.OnSwitchEditForm));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormFrameShowCardAttr] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eFormFrameShowCardAttr], new GUIEventMgr.EventFunction(this.ShowCardAttrWithEquip));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold], new GUIEventMgr.EventFunction(UICommonUtil.OnBuyGold));
            GUIEventMgr.EventRefreshUIAfterBuyCB = (GUIEventMgr.EventRefreshUIAfterBuy) Delegate.Combine(GUIEventMgr.EventRefreshUIAfterBuyCB, new GUIEventMgr.EventRefreshUIAfterBuy(this.RefreshRes));
            if (StageMgr.Inst().GetCurStageType() == EStageType.eStageBattle)
            {
                BattleData.GetInstance().PauseTime();
            }
            this.InitAllForm();
            this.InitMainForm();
            this.ShowHidenText();
            this.ShowHidenFightBtn();
            RoleListForBattle frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eRoleListForBattle) as RoleListForBattle;
            if (frame != null)
            {
                frame.freshListener = this;
            }
        }

        /// <summary>
        /// Undoes OnActive's handler registrations one for one, then updates the home info and
        /// resets the edit and attribute-button flags so the next activation starts in default
        /// mode. It also clears any hint.
        /// </summary>
        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.ebuyArenaTimes] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.ebuyArenaTimes], new GUIEventMgr.EventFunction(this.BuyNumOK));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eChangeFormBottom] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eChangeFormBottom], new GUIEventMgr.EventFunction(this.BackBottom));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormFrameChangeTeam] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eFormFrameChangeTeam], new GUIEventMgr.EventFunction(this.ChangeLegion));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormFrameShowPokerHelper] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eFormFrameShowPokerHelper], new GUIEventMgr.EventFunction(this.ShowPokerDescribe));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseSkillLevelupInfo] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseSkillLevelupInfo], new GUIEventMgr.EventFunction(this.OnUsePre));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClosePickPre] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eClosePickPre], new GUIEventMgr.EventFunction(this.OnFormation));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClosePveBattleBefore] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eClosePveBattleBefore], new GUIEventMgr.EventFunction(this.OnPickPre));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClosePickPre] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eClosePickPre], new GUIEventMgr.EventFunction(this.OnClosePickPre));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eRewardDayGetGifts] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eRewardDayGetGifts], new GUIEventMgr.EventFunction(this.OnStarFight));
            GUIEventMgr.funcs[0x47f] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[0x47f], new GUIEventMgr.EventFunction(this.OnSwitchEditForm));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormFrameShowCardAttr] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eFormFrameShowCardAttr], new GUIEventMgr.EventFunction(this.ShowCardAttrWithEquip));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold], new GUIEventMgr.EventFunction(UICommonUtil.OnBuyGold));
            GUIEventMgr.EventRefreshUIAfterBuyCB = (GUIEventMgr.EventRefreshUIAfterBuy) Delegate.Remove(GUIEventMgr.EventRefreshUIAfterBuyCB, new GUIEventMgr.EventRefreshUIAfterBuy(this.RefreshRes));
            UICommonUtil.UpdateHomeInfo();
            this.isEditChange = false;
            this.isNeedShowAttrBtn = true;
            this.ClearHint();
        }

        /// <summary>
        /// Reads the player force with eMax and stores it under the current formation type. It then
        /// writes that value to the force label and sends event 0x2a7. If the label is missing, it
        /// logs a warning and sends no event.
        /// </summary>
        private void UpdataForce()
        {
            int power = UData.LocalUserData.GetInstance().GetPlayerShowForce(UData.FormationType.eMax);
            base.allForceDic[UData.LocalUserData.GetInstance().curFormationtype] = power;
            Transform transform = base.GetRoot().transform.FindChild("fighting_capacity/value");
            if (null != transform)
            {
                UILabel component = (UILabel) transform.GetComponent(typeof(UILabel));
                if (null != component)
                {
                    component.text = base.allForceDic[UData.LocalUserData.GetInstance().curFormationtype].ToString();
                }
                IEventFactory.GetInstance().SendEvent(new EventDataBase(0x2a7));
            }
            else
            {
                Logger.LogWarning("force value label not found!");
            }
        }

        /// <summary>
        /// Makes the grid match the current type, then refreshes attribute buttons, the poker
        /// display and the force value in that order.
        /// </summary>
        public override void LoadFormCard()
        {
            this.SetGridActive(UData.LocalUserData.GetInstance().curFormationtype);
            this.HidePropertyBtn();
            base.ReFreshUIPoker();
            this.UpdataForce();
        }

        /// <summary>
        /// Always reports false. Assignments are ignored.
        /// </summary>
        public override bool mCloseCurFrame
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Asks the server for the reinforcement list of the current formation type, sending the
        /// type's integer value as Form_id. The PvE pre-battle frame is looked up before the
        /// request. The screen stays blocked until the reply. Only an OK reply leaves the frame. On
        /// any other code the frame stays open with no message.
        /// </summary>
        private void AgainAskReinForce()
        {
            PveBattleBeforeFrame beforeframe = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePveBattleBefore) as PveBattleBeforeFrame;
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSlistReinforcements cs = new CTSlistReinforcements();
            cs.Form_id = (int) UData.LocalUserData.GetInstance().curFormationtype;
            SocketClient.ShareInstance().SendMsg(cs, jd => {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STClistReinforcements reinforcements = new STClistReinforcements();
                reinforcements.Parse(jd);
                if (reinforcements.code == ErrorCode.OK)
                {
                    if (reinforcements.Reinforcements != null)
                    {
                        // Clears the old list object before swapping in the server's list, so any
                        // other holder of the old list sees it empty.
                        beforeframe.foreList.Clear();
                        beforeframe.foreList = reinforcements.Reinforcements;
                    }
                    GUIFrameMgrFactory.GetInstance().BackFrame();
                }
            });
        }

        /// <summary>
        /// Android back key: base handling, then the same route as the bottom button.
        /// </summary>
        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            this.BackBottom(null, null, string.Empty);
        }

        /// <summary>
        /// Slots 1 to 5 of the current grid. The "Btn" object is looked up three levels above
        /// cardPos, under GridN. It is shown only when cardPos has at least one child and
        /// isNeedShowAttrBtn is true. Slots whose path does not exist are skipped.
        /// </summary>
        private void HidePropertyBtn()
        {
            for (int i = 1; i <= 5; i++)
            {
                Transform transform = base.GetRoot().transform.FindChild(string.Format(this.mGoPath_ChangeBtn, i));
                if (null != transform)
                {
                    UICommonUtil.ShowGameObject(transform.parent.parent.parent.gameObject, "Btn", (transform.childCount != 0) && this.isNeedShowAttrBtn);
                }
            }
        }

        /// <summary>
        /// Callback for CopyFormationByType. It rebuilds the team, then redraws the grid and force.
        /// </summary>
        private void LoadPreForm()
        {
            this.InitBattleTeam();
            this.LoadFormCard();
        }

        /// <summary>
        /// Keeps the asset alive with AddRef until OnRelease, then instantiates it and sets the
        /// instance as the frame root.
        /// </summary>
        protected override void OnLoadFinished(string name, AssetRef asset)
        {
            this.frameAsset = asset;
            this.frameAsset.AddRef();
            GameObject root = this.InstantiateFrame(asset.Asset);
            this.SetRoot(root);
        }

        /// <summary>
        /// Loads the prefab synchronously and passes it straight to OnLoadFinished with an empty
        /// name.
        /// </summary>
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            this.OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(this.prefabPath, true));
        }

        /// <summary>
        /// During an eDott battle the team comes from Formula_cs.GetGloryForms. Everywhere else the
        /// base class decides.
        /// </summary>
        protected override List<RoleData> GetFormTeams()
        {
            List<RoleData> list = null;
            if (StageMgr.Inst().GetCurStageType() != EStageType.eStageBattle)
            {
                return base.GetFormTeams();
            }
            if (BattleData.GetInstance().stageType != ELevelType.eDott)
            {
                return base.GetFormTeams();
            }
            list = Formula_cs.GetGloryForms();
            return list;
        }

        protected override string GetForceGoPath() => 
            "fighting_capacity/value";

        protected override string GetPokerTextGoPath() => 
            "patterns";

        /// <summary>
        /// Each preset type activates exactly its own FormN grid and deactivates the other three.
        /// Every other type falls through to Form0. The slot template is rewritten to match in all
        /// cases.
        /// </summary>
        private void SetGridActive(UData.FormationType type)
        {
            switch (type)
            {
                case UData.FormationType.ePreOne:
                    this.mGoPath_ChangeBtn = "Form1/Grid{0}/CardBack/background/cardPos";
                    base.GetRoot().transform.FindChild("Form0").gameObject.SetActive(false);
                    base.GetRoot().transform.FindChild("Form1").gameObject.SetActive(true);
                    base.GetRoot().transform.FindChild("Form2").gameObject.SetActive(false);
                    base.GetRoot().transform.FindChild("Form3").gameObject.SetActive(false);
                    return;

                case UData.FormationType.ePreTwo:
                    this.mGoPath_ChangeBtn = "Form2/Grid{0}/CardBack/background/cardPos";
                    base.GetRoot().transform.FindChild("Form0").gameObject.SetActive(false);
                    base.GetRoot().transform.FindChild("Form1").gameObject.SetActive(false);
                    base.GetRoot().transform.FindChild("Form2").gameObject.SetActive(true);
                    base.GetRoot().transform.FindChild("Form3").gameObject.SetActive(false);
                    return;

                case UData.FormationType.ePreThree:
                    this.mGoPath_ChangeBtn = "Form3/Grid{0}/CardBack/background/cardPos";
                    base.GetRoot().transform.FindChild("Form0").gameObject.SetActive(false);
                    base.GetRoot().transform.FindChild("Form1").gameObject.SetActive(false);
                    base.GetRoot().transform.FindChild("Form2").gameObject.SetActive(false);
                    base.GetRoot().transform.FindChild("Form3").gameObject.SetActive(true);
                    return;
            }
            this.mGoPath_ChangeBtn = "Form0/Grid{0}/CardBack/background/cardPos";
            UICommonUtil.ShowGameObject(base.GetRoot(), "Form0", true);
            UICommonUtil.ShowGameObject(base.GetRoot(), "Form1", false);
            UICommonUtil.ShowGameObject(base.GetRoot(), "Form2", false);
            UICommonUtil.ShowGameObject(base.GetRoot(), "Form3", false);
        }

        /// <summary>
        /// Highlights the tab among EditBattleBtn0–3 whose EventMsg equals the id's text, for
        /// example "5" when id is 5, and deselects the others. Tabs or components that are missing
        /// are skipped.
        /// </summary>
        private void SelectedTab(int id)
        {
            for (int i = 0; i <= 3; i++)
            {
                Transform transform = base.GetRoot().transform.FindChild("SetFormBtn1/EditBattleBtn" + i);
                if (null != transform)
                {
                    TabSelectedMono component = transform.GetComponent<TabSelectedMono>();
                    if (!(component == null))
                    {
                        component.Selected(transform.GetComponent<BtnMonoHandler>().EventMsg == id.ToString(), true, false);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the card attribute frame for a 1-based slot number taken from the command, so
        /// command "3" sets page 2. An empty command is ignored. The frame's fields are set before
        /// ForwardFrame so they are in place when it opens.
        /// </summary>
        public void ShowCardAttrWithEquip(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (!string.IsNullOrEmpty(command))
            {
                int result = -1;
                int.TryParse(command, out result);
                if (result == -1)
                {
                    Logger.Assert(false, "ShowCardAttr with Equip command wrong : command == -1!!");
                }
                else
                {
                    if (this.hint_index != 0)
                    {
                        // Re-enables colliders through Step_EnableColliders with type 1, then
                        // removes the hint.
                        new Step_EnableColliders { type = 1 }.Enter();
                        this.ClearHint();
                    }
                    TabCardEquipAttr frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardAttrWithEquip) as TabCardEquipAttr;
                    frame.Page = result - 1;
                    frame.ContentType = 1;
                    frame.cardEquipment.page = result - 1;
                    frame.cardEquipment.curformationType = UData.LocalUserData.GetInstance().curFormationtype;
                    frame.FrameType = 1;
                    GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eCardAttrWithEquip, false, null);
                }
            }
        }

        /// <summary>
        /// Points the shared poker-helper frame at the card skill prefab before opening it.
        /// </summary>
        private void ShowPokerDescribe(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            CommonFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePokerHelper) as CommonFrame;
            frame.prefabPath = "UI/Prefab/Layer_Background/CardSkillFrame.prefab";
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePokerHelper, false, null);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Loads the arena opponent into local PvP data after ClearPvpInfo. An NPC opponent, marked
        /// by a non-empty npcForms, supplies only formations. A player opponent supplies cards,
        /// building, formation and equipment buffers.
        /// </summary>
        private void StartArenaFight()
        {
            UData.ArenaListRe data = UData.LocalUserData.GetInstance().arenalist.Values[this.selectArenaIndex];
            playerArenaRank rank = data.m_playerArenaRank;
            if ((rank.npcForms != null) && (0 < rank.npcForms.Count))
            {
                BattleData.GetInstance().pvpIsNPC = true;
                UData.LocalUserData.GetInstance().ClearPvpInfo();
                UData.LocalUserData.GetInstance().UpDataFormData(rank.npcForms);
            }
            else
            {
                BattleData.GetInstance().pvpIsNPC = false;
                UData.LocalUserData.GetInstance().ClearPvpInfo();
                UData.LocalUserData.GetInstance().NetPvpRoleDta(rank.cards);
                UData.LocalUserData.GetInstance().NewPvpBuilding(rank.building);
                UData.LocalUserData.GetInstance().NetPvpFormData(rank.form);
                BattleData.GetInstance().NetPvpRoleProBuffer(rank.eqptsBuf);
            }
            // Fixed map and attack goal for every arena fight. Exp and gold gains start at zero,
            // and a lost fight returns through eHomeShowArena.
            BattleData.GetInstance().mMapString = "Battle_Scene_02";
            BattleData.GetInstance().goalType = EGoal.eAttack;
            BattleData.GetInstance().CurStageMapID = 0;
            BattleData.GetInstance().stageType = ELevelType.ePvpArena;
            BattleData.GetInstance().newExp = 0;
            BattleData.GetInstance().newGold = 0;
            BattleData.GetInstance().arenaRank = UData.LocalUserData.GetInstance().m_arenaRank.rank;
            BattleData.GetInstance().PvpPlayerID = rank.playerID;
            UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eHomeShowArena;
            EventSystem.Instance().DispatchEvent("battle", null);
        }

        /// <summary>
        /// Builds the VIP pay dialog text for id 101165 from the arena buy count, with
        /// PayFrame.ClickOK on the OK button. It is the same dialog EntryArena shows inline.
        /// </summary>
        private void ShowVIPTitle()
        {
            string str = string.Empty;
            string str2 = string.Empty;
            string str3 = string.Empty;
            VIPData.GetInstance().GetVipFrameText(101165, UData.LocalUserData.GetInstance().m_arenaRank.buy_cnt, ref str, ref str2, ref str3);
            MessageBox.Show(str, EMsgBoxType.eOkAndCancelBtn, new MessageBox.OnClickMsgBtnCB(PayFrame.ClickOK), null, str3, str2, false);
        }
    }
}
