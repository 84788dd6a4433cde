/*
 * Shows the detail panel for one PvE stage. On activation it looks up the stage chosen through
 * curStageId and curMapId in the local user's stage table. It fills labels for rewards, energy,
 * enemy power, stars, attempts left and the enemy line-up, and hands the stage to BattleData.
 * While active it listens on GUIEventMgr slots for the start, home, close, sweep and hard-reset
 * buttons, and for the sweep-settlement event; OnDeactive removes the same handlers. Sweeps go
 * through MapHandler.QuickStage and are paid with prop 7001 tickets or, when those run short, with
 * diamonds after a confirmation box. Callers must set both ids before each activation, because a
 * successful fill resets them to -1.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ZensaRix;
using ZensaRix.Db;
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.Scene;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Frame for a single PvE stage's info panel. It keeps the selected stage's StageListData
    /// between activation and the button handlers that read it.
    /// </summary>
    public class PveStageInfoFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Prefab handle kept so that OnRelease can drop the reference taken in OnLoadUIFinished.
        /// </summary>
        private AssetRef assetRef;
        /// <summary>
        /// Number of drop slots under Award/drop that ShowAwardItem fills. Reward ids beyond this
        /// count are collected but not shown.
        /// </summary>
        public int MAX_DROP_ITEM_SHOW = 6;
        /// <summary>
        /// Bound on the reflection loop in ShowAwardItem. The loop stops before this value, so it
        /// checks the suffixes 1 to 9.
        /// </summary>
        public int MAX_DROP_ITEM_ALL = 10;
        /// <summary>
        /// Reward id that ShowAwardItem treats as an empty slot, the same as zero or negative ids.
        /// </summary>
        public int NOT_USE_ID = 999999;
        /// <summary>
        /// Number of enemy slots, army1 to army5, that OnShowDialog resets and fills.
        /// </summary>
        public int MAX_SHOW_HERO = 5;
        /// <summary>
        /// Stage to show on the next activation. InitInfo needs this value and curMapId to be
        /// non-negative, and OnActive sets both back to -1 after a successful load.
        /// </summary>
        public int curStageId = -1;
        public int curMapId = -1;
        /// <summary>
        /// Holds the selected stage's config (stageInfoData) and the player's progress on it
        /// (pveStageListData). InitInfo replaces it, and almost every handler reads it.
        /// </summary>
        public StageListData stageListData = new StageListData();
        /// <summary>
        /// Stage id that ShowSelected uses to pick a level toggle. It stays -1 until InitInfo sets
        /// it.
        /// </summary>
        private int curSelectedLevelId = -1;
        /// <summary>
        /// Cap on the count for the multi-sweep button. GetMoreQuickCount lowers it to the attempts
        /// that remain.
        /// </summary>
        private int MaxQuickFight = 10;
        /// <summary>
        /// Sweep count stored by DiaBuyQuick and read by DiaBuyQuickOK, because the confirmation
        /// callback runs after the dialog closes.
        /// </summary>
        private int diaBuyCount;

        /// <summary>
        /// Distinct reward ids collected by ShowAwardItem in field order. OnShowDialog clears it
        /// before each fill.
        /// </summary>
        private List<int> rewards = new List<int>();
        /// <summary>
        /// Amounts passed to the icon builders, read by the same index as rewards. Every entry is
        /// added as 0.
        /// </summary>
        private List<int> rewardNum = new List<int>();

        public PveStageInfoFrame(int id) : base(id)
        {
        }

        /// <summary>
        /// Asks the frame manager to draw a background behind this panel.
        /// </summary>
        public override bool IsNeedShowBg()
        {
            return true;
        }

        /// <summary>
        /// Loads the prefab synchronously and builds the root at once, so the root exists as soon
        /// as loading returns.
        /// </summary>
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            OnLoadUIFinished(string.Empty, IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/PvE_GameLevelInfo.prefab", true));
        }

        /// <summary>
        /// Instantiates the prefab, adds a reference so the asset stays loaded, and makes the
        /// instance the frame root.
        /// </summary>
        private void OnLoadUIFinished(string name, AssetRef asset)
        {
            assetRef = asset;
            GameObject go = InstantiateFrame(assetRef.Asset);
            assetRef.AddRef();
            SetRoot(go);
        }

        /// <summary>
        /// Balances the AddRef taken at load. Setting the field to null stops a second Release on a
        /// repeated call.
        /// </summary>
        public override void OnRelease()
        {
            base.OnRelease();
            if (assetRef != null)
            {
                assetRef.Release();
                assetRef = null;
            }
        }

        /// <summary>
        /// Handlers are added with +=, so each OnActive must be paired with an OnDeactive.
        /// Otherwise a single button press would call the same handler twice.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int) GUIFrameEventID.eSelectMapPlay] += OnStartFight;
            GUIEventMgr.funcs[(int) GUIFrameEventID.eSelectMap2home] += OnSelectMap2home;
            GUIEventMgr.funcs[(int) GUIFrameEventID.eSelectMapInfoPanelClose] += OnPveInfoPanelClose;
            GUIEventMgr.funcs[(int) GUIFrameEventID.eQuickFight] += OnQuickFight;
            GUIEventMgr.funcs[(int) GUIFrameEventID.eBuyHardTime] += OnBuyHardTime;
            GUIEventMgr.funcs[(int) GUIFrameEventID.eResetHardPveTime] += OnResetHardPveTime;
            GUIEventMgr.EventRefreshUICB += RefreshHardTime;

            IEventFactory.GetInstance()
                .RegisterEvent(Event_SweepSettlenebtDataChanged.EVENT_ID, ShowSweepFrame);

            // Cleared first so that a failed InitInfo leaves no stale toggle id behind.
            curSelectedLevelId = -1;

            // InitInfo fails when no stage was set. OnShowDialog still runs with the current
            // stageListData, but the selection, camera and guide steps are skipped.
            bool dataIsOk = InitInfo();
            OnShowDialog();
            if (dataIsOk)
            {
                ShowSelected();
                MoveCameraToSelectIsland();
                //清除跳转信息
                curStageId = -1;
                curMapId = -1;
                ShowGuide();
            }
        }

        /// <summary>
        /// Removes exactly the handlers that OnActive added, before the base deactivation runs.
        /// </summary>
        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int) GUIFrameEventID.eSelectMapPlay] -= OnStartFight;
            GUIEventMgr.funcs[(int) GUIFrameEventID.eSelectMap2home] -= OnSelectMap2home;
            GUIEventMgr.funcs[(int) GUIFrameEventID.eSelectMapInfoPanelClose] -= OnPveInfoPanelClose;
            GUIEventMgr.funcs[(int) GUIFrameEventID.eQuickFight] -= OnQuickFight;
            GUIEventMgr.funcs[(int) GUIFrameEventID.eBuyHardTime] -= OnBuyHardTime;
            GUIEventMgr.funcs[(int) GUIFrameEventID.eResetHardPveTime] -= OnResetHardPveTime;
            GUIEventMgr.EventRefreshUICB -= RefreshHardTime;

            IEventFactory.GetInstance()
                .UnregisterEvent(Event_SweepSettlenebtDataChanged.EVENT_ID, ShowSweepFrame);

            base.OnDeactive();
        }

        /// <summary>
        /// Handles the buy-hard-attempts button in three cases. If VIP is open and no resets are
        /// allowed, it shows the lowest VIP level whose elite_count is non-zero. If a VIP upgrade
        /// applies and resetcost is -1, it shows tip 50040. Otherwise it opens the purchase
        /// confirmation.
        /// </summary>
        public void OnBuyHardTime(GameObject go, object obj, string command)
        {
            if (VIPData.GetInstance().IsOpenVIP &&
                LocalUserData.GetInstance().good.maxResetPveStageCount == 0)
            {
                // Declares vip as an int column, so the query returns rows with a numeric vip
                // value to compare.
                var searchQuery = new Dictionary<string, string> {{"vip", "int"}};
                List<vip_info.vip_info_data> vipData = vip_info.GetDataByQuery(new string[] {"elite_count"}, new string[] {"!="}, new[] {"0"}, searchQuery);
                // Tracks the minimum vip among the matching rows, e.g. rows with vip 3 and 5 give
                // 3. It stays int.MaxValue if no row matches.
                int minvipLevel = int.MaxValue;
                foreach (var data in vipData)
                {
                    if (data.vip <= minvipLevel)
                    {
                        minvipLevel = data.vip;
                    }
                }

                //vip权限不足,提示
                string lastlvlStr = MLangMgr.Inst().GetText(101164); //下一级
                string hintStr = MLangMgr.Inst().GetTextById(101160, new[] { minvipLevel.ToString(), lastlvlStr });
                MessageBox.Show(hintStr,
                EMsgBoxType.eTips);
                return;
            }

            // The tip only shows when UpgradeVIP is true and resetcost is -1 at the same time.
            // Either one alone falls through to the purchase frame.
            if (VIPData.GetInstance().UpgradeVIP() && stageListData.pveStageListData.resetcost == -1)
            {
                MessageBox.Show(MLangMgr.Inst().GetText(50040),
                EMsgBoxType.eTips);
                return;
            }

            // The setup lambda runs once the confirm frame is forwarded. It retargets the frame's
            // OK button to eResetHardPveTime, so confirming calls OnResetHardPveTime on this
            // frame.
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int) GUIFrameID.eConfirmPurchaseFrame, false,
                () =>
                {
                    ConfirmPurchaseFrame confirmFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int) GUIFrameID.eConfirmPurchaseFrame) as ConfirmPurchaseFrame;
                    // Passes the price, the attempt limit, the remaining resets (max minus used,
                    // e.g. 3 - 1 = 2) and the maximum resets.
                    confirmFrame.UpdateUI(EHomeGoodType.eBuyPveChallenge, stageListData.pveStageListData.resetcost, stageListData.stageInfoData.limits, LocalUserData.GetInstance().good.maxResetPveStageCount - stageListData.pveStageListData.reset, LocalUserData.GetInstance().good.maxResetPveStageCount);
                    ((BtnMonoHandler) confirmFrame.GetRoot().transform.Find("OKbtn").GetComponent(typeof (BtnMonoHandler))).eventID = GUIFrameEventID.eResetHardPveTime;
                });
        }

        /// <summary>
        /// Sends a reset request for the current stage's id and handles the reply in the callback.
        /// </summary>
        public void OnResetHardPveTime(GameObject go, object obj, string command)
        {
            CTSresetElitePveStage cmd = new CTSresetElitePveStage();
            cmd.StageID = stageListData.stageInfoData.id;
            SocketClient.ShareInstance().SendMsg(cmd, delegate(SimpleJson.JsonObject jd)
            {
                STCresetElitePveStage resp = new STCresetElitePveStage();
                resp.Parse(jd);
                // On success, the returned stage progress is stored locally and the attempt labels
                // are redrawn.
                if (resp.code == ErrorCode.OK)
                {
                    ReFresh(resp.PveStage);
                }
                else if (resp.code == ErrorCode.MAP_PVE_ELITE_RESET_TIMES_LIMITED)
                {
                    if (VIPData.GetInstance().UpgradeVIP())
                    {
                        MessageBox.Show(MLangMgr.Inst().GetText(50040), EMsgBoxType.eTips);
                    }
                    else
                    {
                        string hintStr = string.Empty;
                        string cancelstr = string.Empty;
                        string okStr = string.Empty;
                        VIPData.GetInstance().GetVipFrameText(101164, LocalUserData.GetInstance().myPveStages[cmd.StageID].pveStageListData.reset, ref hintStr,
                            ref cancelstr, ref okStr);
                        MessageBox.Show(hintStr, EMsgBoxType.eOkAndCancelBtn,
                            PayFrame.ClickOK, null, okStr, cancelstr);
                    }
                }
                else
                {
                    // Any other code goes to the generic network-hint event.
                    EventSystem.Instance().DispatchEvent("nethint", resp.code);
                }
            });
            // Runs right after sending, so the confirm frame closes before the reply arrives.
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// Callback for GUIEventMgr.EventRefreshUICB. It returns early if the root or the ticket
        /// label is missing, and otherwise updates the ticket count and the attempt labels.
        /// </summary>
        private void RefreshHardTime()
        {
            if (GetRoot() == null)
            {
                return;
            }
            UILabel quickLabel = GetRoot().transform.Find("Award/QuickFight_Num").GetComponent("UILabel") as UILabel;
            if (quickLabel == null)
            {
                return;
            }
            quickLabel.text = GetQuickCount().ToString();
            CommRefresh();
        }

        /// <summary>
        /// Stores the server's progress under LocalUserData.currentStageid, then redraws the labels
        /// that depend on attempts.
        /// </summary>
        public void ReFresh(playerPveStage player)
        {
            LocalUserData.GetInstance().UpdatePveStageDate(LocalUserData.GetInstance().currentStageid, player);
            CommRefresh();
        }

        /// <summary>
        /// Redraws attempts left as "left / limit", e.g. limits 10 and times 3 give "7 / 10". It
        /// also relabels the multi-sweep button. The reset button shows only on hard maps when no
        /// attempts are left and VIP is open.
        /// </summary>
        private void CommRefresh()
        {
            UILabel lab = GetRoot().transform.FindChild("Award/FightTimeNum").GetComponent(typeof(UILabel)) as UILabel;
            int curFight = stageListData.stageInfoData.limits - stageListData.pveStageListData.times;
            lab.text = curFight + " / " + stageListData.stageInfoData.limits;

            // GetMoreQuickCount returns text that is parsed back to int. A value of 0 picks text
            // 101126; any other value picks 101124 with the count filled in.
            int moreQuick = int.Parse(GetMoreQuickCount());
            var text = moreQuick == 0 ? MLangMgr.Inst().GetText(101126) : MLangMgr.Inst().GetTextById(101124, new[] { moreQuick.ToString() });
            GetRoot().transform.FindChild("Button/QuickFightX10Btn/quickfightx10").GetComponent<UILabel>().text = text;
            // EventMsg is the command string that OnQuickFight parses as the sweep count.
            GetRoot().transform.FindChild("Button/QuickFightX10Btn").GetComponent<BtnMonoHandler>().EventMsg = moreQuick.ToString();

            GetRoot().transform.FindChild("Button/reset_button").gameObject.SetActive(IGameMapFactory.GetInstance().GetCurMapDifficulty() == EStageDifficulty.eHard && curFight==0 && VIPData.GetInstance().IsOpenVIP);
        }

        /// <summary>
        /// The command carries the sweep count from the button's EventMsg. The checks run in order:
        /// the count must be positive, a count above one needs eMoreCleanOut, and then held tickets
        /// are compared with the count.
        /// </summary>
        public void OnQuickFight(GameObject go, object obj, string command)
        {
            // The command must be numeric text; SetActiveObj and CommRefresh store digits in
            // EventMsg.
            int times = int.Parse(command);
            // Zero or negative counts show the over-times error, e.g. when the multi-sweep button
            // carries 0 because no attempts remain.
            if (0 >= times)
            {
                MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePveOverTimes),
                    EMsgBoxType.eTips);
                Logger.Assert(false, "Error: OnQuickFight, invalid param command="+command);
                return;
            }

            // A single sweep skips the multi-sweep feature check.
            if (1 != times)
            {
                if (!VIPData.GetInstance().IsOpenFun(EHomeFeature.eMoreCleanOut, false))
                {
                    string hintStr = MLangMgr.Inst().GetText(70412);
                    string cancelstr = MLangMgr.Inst().GetText(910314);
                    string okStr = MLangMgr.Inst().GetText(910237);

                    MessageBox.Show(hintStr, EMsgBoxType.eOkAndCancelBtn, () =>
                    {
                        GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.ePayFrame);
                    }, null, okStr, cancelstr);
                    return;
                }
            }

            // Works out how many tickets are missing, e.g. 10 requested with 7 held gives 3. Zero
            // or below means the tickets cover the whole sweep.
            int noEnoughTimes = times - GetQuickCount();
            if (noEnoughTimes <= 0)
            {
                UtilForFrame.UnregisterLevelUp();

                // The last argument is 0 here; DiaBuyQuickOK passes 1 after the diamond
                // confirmation.
                MapHandler.QuickStage(times , BattleData.GetInstance().StageID, 0);
            }
            else
            {
                //vip未开启
                if (!VIPData.GetInstance().IsOpenVIP)
                {
                    MessageBox.Show(MLangMgr.Inst().GetText(70200),
                        EMsgBoxType.eTips);
                    return;
                }

                // With eDiamondCleanOut unlocked, the shortfall can be paid in diamonds once the
                // player confirms.
                if (VIPData.GetInstance().IsOpenFun(EHomeFeature.eDiamondCleanOut, false))
                {
                    DiaBuyQuick(times, noEnoughTimes);
                    return;
                }

                //vip数量不足,提示
                string hintStr = MLangMgr.Inst().GetText(101176);
                MessageBox.Show(hintStr, EMsgBoxType.eOkAndCancelBtn,
                    () => GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.ePayFrame));
            }
        }

        /// <summary>
        /// Returns the quantity of prop 7001 in the player's package, which is the ticket count
        /// used for sweeps. It returns 0 when the player holds none.
        /// </summary>
        private int GetQuickCount()
        {
            if (LocalUserData.GetInstance().mPlayerPackageData.proppackage.ContainsKey(7001))
            {
                return LocalUserData.GetInstance().mPlayerPackageData.proppackage[7001].cellMapNet.num;
            }
            return 0;
        }

        /// <summary>
        /// Remembers the full sweep count and shows a confirmation that names the shortfall and the
        /// total. DiaBuyQuickOK runs only if the player confirms.
        /// </summary>
        private void DiaBuyQuick(int times, int count)
        {
            diaBuyCount = times;

            string hintStr = MLangMgr.Inst().GetTextById(70227, new String[] {count.ToString(), times.ToString()});

            string hintStr2 = MLangMgr.Inst().GetTextById(910638,
                new[] {count.ToString(), MLangMgr.Inst().GetText(9002)});
            UICommonUtil.ShowMessageBoxJP(hintStr, hintStr2, () => DiaBuyQuickOK(), true);
        }

        /// <summary>
        /// Sweeps diaBuyCount times with the last argument set to 1.
        /// </summary>
        public void DiaBuyQuickOK()
        {
            MapHandler.QuickStage(diaBuyCount, BattleData.GetInstance().StageID, 1);
        }

        /// <summary>
        /// Handler for the sweep-settlement event. It acts only when the event's isError flag is
        /// true: it refreshes the ticket and attempt labels, then opens the settlement frame.
        /// </summary>
        public void ShowSweepFrame(EventDataBase evt)
        {
            UtilForFrame.UnregisterLevelUp();
            var eventData = (Event_SweepSettlenebtDataChanged)evt;
            if (eventData.isError)
            {
                RefreshHardTime();
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eSweepSettlenebtFrame, false);
            }
        }

        /// <summary>
        /// Returns false if either id is still negative. Otherwise it takes the stage from
        /// myPveStages, which is expected to contain curStageId.
        /// </summary>
        private bool InitInfo()
        {
            if (curStageId < 0 || curMapId < 0)
            {
                return false;
            }
            stageListData = LocalUserData.GetInstance().myPveStages[curStageId];
            curSelectedLevelId = curStageId;
            return true;
        }

        /// <summary>
        /// Hands the stage to the pre-battle frame and sets the formation type from pve_form. If
        /// reinforcements are locked it jumps straight in; otherwise it fetches the reinforcement
        /// list first. Nothing happens when the pre-battle frame is not available.
        /// </summary>
        private void OnStartFight(GameObject go, UnityEngine.Object obj, string command)
        {
            PveBattleBeforeFrame beforeframe = GUIFrameMgrFactory.GetInstance().GetFrame((int) GUIFrameID.ePveBattleBefore) as PveBattleBeforeFrame;
            if (beforeframe != null)
            {
                beforeframe.stageListData = stageListData;
            }

            // This starting value is replaced by the out value of IsFeatureUnlock.
            bool reinforcementUnlocked = true; //援防应该是否需要开启
            Formula_cs.IsFeatureUnlock(EHomeFeature.eReinforcements, out reinforcementUnlocked);

            if (beforeframe != null && !reinforcementUnlocked)
            {
                FormationType formtype = (FormationType)stageListData.stageInfoData.pve_form;
                LocalUserData.GetInstance().curFormationtype = formtype;

                // A defensive formation opens through IsFirstOpenFormation, which receives the
                // jump as a callback.
                if (formtype == FormationType.ePveDef)
                {
                    Formula_cs.IsFirstOpenFormation(FormationType.ePveDef, () => beforeframe.JumpPveBeforeFrame());
                }
                else
                {
                    beforeframe.JumpPveBeforeFrame();
                }
            }
            else if (beforeframe != null)
            {
                FormationType formtype = (FormationType)stageListData.stageInfoData.pve_form;
                LocalUserData.GetInstance().curFormationtype = formtype;
                // The screen stays blocked until the reply; the callback unblocks it first,
                // whatever code comes back.
                UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
                CTSlistReinforcements cts = new CTSlistReinforcements()
                {
                    Form_id = (int)LocalUserData.GetInstance().curFormationtype
                };
                SocketClient.ShareInstance().SendMsg(cts, delegate(SimpleJson.JsonObject jd)
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);

                    STClistReinforcements resp = new STClistReinforcements();
                    resp.Parse(jd);
                    if (resp.code == ErrorCode.OK)
                    {
                        // The pre-battle frame is forwarded only with a non-null list. Any other
                        // reply leaves this panel open with no message.
                        if (resp.Reinforcements != null)
                        {
                            beforeframe.foreList = resp.Reinforcements;
                            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePveBattleBefore, true);
                        }
                    }
                });

            }

        }

        /// <summary>
        /// Returns from the map view to home through StageHome.
        /// </summary>
        private void OnSelectMap2home(GameObject go, object obj, string command)
        {
            StageHome.GetInstance().ShowMap2Home();
        }

        /// <summary>
        /// Closes this panel by going back one frame; the Android back key uses it too.
        /// </summary>
        private void OnPveInfoPanelClose(GameObject go, object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// Level toggles are numbered 1 to 10 by the last digit of the stage id, with 0 mapped to
        /// 10. For example, 1023 selects level3 and 1030 selects level10.
        /// </summary>
        private void ShowSelected()
        {
            int levelId = curSelectedLevelId % 10;
            levelId = (levelId == 0 ? 10 : levelId);
            Transform tran = GetRoot().transform.Find("Levels/level" + levelId);
            if (null != tran)
            {
                var checkBox = tran.FindChild("Checkbox").GetComponent(typeof (UIToggle)) as UIToggle;
                checkBox.value = true;
            }
        }

        private void ShowGuide()
        {
        }

        private void MoveCameraToSelectIsland()
        {
        }

        /// <summary>
        /// Fills every label from stageListData, sets the stage in BattleData and builds the enemy
        /// and drop icons. It returns early when there is no root. Subclasses can override it
        /// because it is virtual.
        /// </summary>
        protected virtual void OnShowDialog()
        {
            if (stageListData == null) return;
            GameObject root = GetRoot();
            if (null == root)
            {
                return;
            }

            // DoubleOpening is called with 19 on hard maps and 18 otherwise, and the Double badge
            // follows its result.
            if (IGameMapFactory.GetInstance().GetCurMapDifficulty() == EStageDifficulty.eHard)
            {
                if (Formula_cs.DoubleOpening(19))
                    root.transform.Find("Award/drop/Double").gameObject.SetActive(true);
                else
                    root.transform.Find("Award/drop/Double").gameObject.SetActive(false);
            }
            else
            {
                if (Formula_cs.DoubleOpening(18))
                    root.transform.Find("Award/drop/Double").gameObject.SetActive(true);
                else
                    root.transform.Find("Award/drop/Double").gameObject.SetActive(false);
            }

            //背景1-1
            root.transform.Find("background/label").GetComponent<UILabel>().text =
                MLangMgr.Inst().GetTextById(101330, new[] { stageListData.stageInfoData.pos_id.ToString() }); ;

            UILabel lab = root.transform.Find("background/Tittle_Name").GetComponent("UILabel") as UILabel;
            lab.text = MLangMgr.Inst().GetText(stageListData.stageInfoData.name);

            //关卡简介
            lab = root.transform.Find("background/GameNote").GetComponent("UILabel") as UILabel;
            lab.text = MLangMgr.Inst().GetText(stageListData.stageInfoData.description);

            //金币
            lab = root.transform.Find("Award/Gold_Num").GetComponent("UILabel") as UILabel;
            // Gold, and exp below, pass through Indulge.ChangeWithIndulge and are truncated to int
            // for display.
            lab.text = ((int)Indulge.GetInstance().ChangeWithIndulge(stageListData.stageInfoData.reward_gold)).ToString();
            
            //经验
            lab = root.transform.Find("Award/Exp_Num").GetComponent("UILabel") as UILabel;
            lab.text = ((int)Indulge.GetInstance().ChangeWithIndulge(stageListData.stageInfoData.reward_exp)).ToString();

            //扫荡道具
            lab = root.transform.Find("Award/QuickFight_Num").GetComponent("UILabel") as UILabel;
            lab.text = GetQuickCount().ToString();

            //首次奖励
            rewards.Clear();
            // Both lists are cleared so that ShowAwardItem starts from empty on each fill.
            rewardNum.Clear();
            
            Logger.LogWarning("stageListData.stageInfoData.reward_item : " +
                stageListData.stageInfoData.reward_item1.ToString());
             ShowAwardItem(root);
            

            //战力
            lab = root.transform.Find("Game_Info/Fight_Num2").GetComponent("UILabel") as UILabel;
            lab.text = MathUtil.RoundUp(ref stageListData.stageInfoData.enemy_power, 2).ToString();

            //体力
            lab = root.transform.FindChild("Vitality/Vitality_Num").GetComponent(typeof(UILabel)) as UILabel;
            lab.text = stageListData.stageInfoData.energy.ToString();

            //扫荡数量显示
            lab = root.transform.FindChild("Award/FightTimeNum").GetComponent(typeof(UILabel)) as UILabel;
            // Same attempts formula as CommRefresh, e.g. limits 5 and times 5 give "0 / 5", which
            // also shows the reset button on hard maps with VIP open.
            int curFight = stageListData.stageInfoData.limits - stageListData.pveStageListData.times;
            lab.text = curFight + " / " + stageListData.stageInfoData.limits;
            
            //重置次数
            root.transform.FindChild("Button/reset_button").gameObject.SetActive(IGameMapFactory.GetInstance().GetCurMapDifficulty() == EStageDifficulty.eHard && curFight == 0 && VIPData.GetInstance().IsOpenVIP);

            //战斗 BattleData数据
            BattleData.GetInstance().SetStageInfo((ELevelType)stageListData.stageInfoData.type, stageListData);
            Logger.LogMsg("Choose PveStageLevel >>++>>  " + BattleData.GetInstance().stageType + "  levelId : " + BattleData.GetInstance().StageID);
            //显示星星
            for (int i = 1; i <= 3; ++i)   //只用检查3个星
            {
                // Star i lights when the stored star count reaches i, so a count of 2 lights Star1
                // and Star2.
                UISprite sprite = root.transform.FindChild("Star/Star" + i).GetComponent("UISprite") as UISprite;
                if (stageListData.pveStageListData != null && stageListData.pveStageListData.star >= i)
                    sprite.enabled = true;          //明显示亮度
                else
                    sprite.enabled = false;
            }

            // The sweep controls appear only for stages cleared with three stars.
            if (stageListData.pveStageListData.star >= 3)
            {
                SetActiveObj(true);
            }
            else
            {
                SetActiveObj(false);
            }

            var searchQuery = new Dictionary<string, string>
                {
                    { "show_type", "int" },
                    { "army_id", "int" },
                    { "hero_id", "int" },
                    { "level", "int" },
                    { "star", "int" },
                    { "quality", "int" },
                    { "grade", "int" },
                    { "suits", "int" },
                    { "num", "int" },
                    { "card_id", "int" },
                    { "member_num", "int" }
                };
            // Rows of this stage's enemy line-up, with the listed columns read as int.
            List<pve_form_info.pve_form_info_data> showPveformDb = Formula_cs.GetPveFormInfo(stageListData.stageInfoData.id, searchQuery);

            // All boss markers are hidden first, so slots left over from a previous stage do not
            // keep them.
            for (int i=1;i<= MAX_SHOW_HERO; ++i)
            {
                GameObject bossGo = root.transform.FindChild("Enemy/enemy_army/army" + i + "/boss").gameObject;
                bossGo.SetActive(false);
            }
            
            //显示PVE阵容
            int j = 1;
            // Here j counts filled slots and i counts rows. Hidden rows (show_type at or below
            // eHide) take no slot, and filling stops once MAX_SHOW_HERO slots are used.
            for (int i = 0; i < showPveformDb.Count; ++i)
            {
                if (j > MAX_SHOW_HERO)
                {
                    break;
                }
                pve_form_info.pve_form_info_data singleData = showPveformDb[i];
                if (singleData.show_type <= (int)EShowType.eHide)
                {
                    continue;
                }
                //是否显示Boss图标
                GameObject bossGo = root.transform.FindChild("Enemy/enemy_army/army" + j.ToString() + "/boss").gameObject;
                // Boss and little-boss rows get the marker in their slot.
                if (singleData.show_type == (int)EShowType.eShowAndBoss ||
                    singleData.show_type == (int)EShowType.eShowLittleBoss)
                {
                    bossGo.SetActive(true);
                }

                //显示卡牌
                GameObject cardRootGo = root.transform.FindChild("Enemy/enemy_army/army" + j.ToString()).gameObject;
                // The slot content depends on show_type: an enemy icon, a tower built from role
                // info, or otherwise a hero card when hero_id is non-zero.
                if (singleData.show_type == (int)EShowType.eShowEnemy)
                {
                    UICommonUtil.MakeSquareEnemyIcon(singleData, cardRootGo, true);
                }
                else if (singleData.show_type == (int)EShowType.eTower)
                {
                    UICommonUtil.MakeTower(Formula_cs.GetRoleInfo(singleData.hero_id), cardRootGo);
                }
                else if (singleData.hero_id != 0)
                {
                    AdjustYMonoHandler handler = cardRootGo.GetComponent<AdjustYMonoHandler>();
                    if (handler != null)
                    {
                        handler.AdjustY();
                    }
                    GameObject heroCard = UICommonUtil.MakeHeroCard(singleData, cardRootGo);
                    heroCard.transform.localScale = Vector3.one;
                    if (singleData.show_type == (int)EShowType.eShowAndBoss ||
                        singleData.show_type == (int)EShowType.eShowLittleBoss)
                    {
                        // Boss hero cards are drawn at 1.2 times the normal size; all other hero
                        // cards stay at scale 1.
                        heroCard.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    }
                    heroCard.transform.FindChild("Label").gameObject.SetActive(false);
                }
                // j advances for every shown row, even when no card was built (e.g. hero_id 0), so
                // that slot stays empty.
                j++;
            }
        }

        /// <summary>
        /// Reads reward_item1 to reward_item9 by reflection, so a new numbered field on the stage
        /// data adds a drop without a code change. Ids of 0 or below, or equal to NOT_USE_ID, are
        /// skipped, and a duplicate id is kept once. Up to MAX_DROP_ITEM_SHOW icons are then placed
        /// into drop1, drop2 and so on.
        /// </summary>
        protected virtual void ShowAwardItem(GameObject rootGo)
        {
            //这样写为了扩展掉落物品，不用再扩展代码
            Type stageInfoDataClassType = stageListData.stageInfoData.GetType();
            string rewardPropertyName = "reward_item";
            int rewardValue = 0;
            for (int i = 1; i < MAX_DROP_ITEM_ALL; ++i)
            {
                // GetField with only a name finds public fields only; a suffix with no matching
                // field is skipped.
                FieldInfo field = stageInfoDataClassType.GetField(rewardPropertyName + string.Empty + i);
                if (field == null)
                {
                    continue;
                }

                // The cast requires each reward_item field to hold an int.
                rewardValue = (int)field.GetValue(stageListData.stageInfoData);
                if (rewardValue <= 0 || rewardValue == NOT_USE_ID)
                {
                    continue;
                }
                if (!rewards.Contains(rewardValue))
                {
                    rewards.Add(rewardValue);
                }
                rewardNum.Add(0);
            }

            int rewardItemIdx = 1;

            // The loop runs up to min(rewards.Count, MAX_DROP_ITEM_SHOW), so 8 collected ids show
            // only 6.
            for (int i = 1; i <= (MAX_DROP_ITEM_SHOW > rewards.Count ? rewards.Count : MAX_DROP_ITEM_SHOW); ++i)
            {
                int rewardId = rewards[i - 1];
                if (rewardId <= 0)
                {
                    continue;
                }

                // rewardItemIdx advances only for ids with a known item type, so an unknown id
                // leaves no empty slot.
                GameObject iconRootGo = rootGo.transform.FindChild("Award/drop/drop" + rewardItemIdx).gameObject;
                EItemType eType = Formula_cs.GetItemType(rewardId);
                if (eType == EItemType.eNone)
                {
                    continue;
                }

                // Each callback builds one kind of icon: card data (hero, soul or soldier),
                // equipment, rune, equipment fragment, prop, blueprint item or blueprint plan.
                // GetItemDataByID chooses which one to call, and the last argument is null.
                Formula_cs.GetItemDataByID(rewardId, (obj) =>
                {
                    all_cards_info.all_cards_info_data singleAllCardData = (all_cards_info.all_cards_info_data)obj;
                    // Any other card_type builds nothing in the slot.
                    switch (singleAllCardData.card_type)
                    {
                        case (int)EItemType.eCard:
                            GameObject heroCard = UICommonUtil.MakeHeroCard(singleAllCardData, iconRootGo);
                            heroCard.transform.FindChild("Label").gameObject.SetActive(false);
                            break;
                        case (int)EItemType.eSoulCard:
                            GameObject soulCard = UICommonUtil.MakeSoulCard(singleAllCardData, rewardNum[i - 1], iconRootGo, true);
                            soulCard.transform.FindChild("Label").gameObject.SetActive(false);
                            break;
                        case (int)EItemType.eSoldierCard:
                            GameObject soldierCard = UICommonUtil.MakeSoldierCard(singleAllCardData, rewardNum[i - 1], iconRootGo, false, true);
                            soldierCard.transform.FindChild("Label").gameObject.SetActive(false);
                            break;
                        default:
                            break;
                    }
                }, (typeObj) =>
                {
                    itemInfo info = new itemInfo();
                    info.item_id = rewards[i - 1];
                    info.num = rewardNum[i - 1];
                    info.type = (int)EItemType.eEquip;
                    GameObject requipIcon = UICommonUtil.MakeEquipCardSquare(info, iconRootGo);
                    requipIcon.transform.FindChild("Label").gameObject.SetActive(false);

                }, (typeObj) =>
                {
                    GameObject runeIcon = UICommonUtil.MakeRuneSquareCard(rewards[i - 1], rewardNum[i - 1], iconRootGo, true);
                    runeIcon.transform.FindChild("Label").gameObject.SetActive(false);
                }, (typeObj) =>
                {
                    itemInfo info = new itemInfo();
                    info.item_id = rewards[i - 1];
                    info.num = rewardNum[i - 1];
                    info.type = (int)EItemType.eEquip;
                    GameObject equipFragIcon = UICommonUtil.MakeEquipFragSquare(info, iconRootGo);
                    equipFragIcon.transform.FindChild("Label").gameObject.SetActive(false);
                }, (typeObj) =>
                {
                    itemInfo info = new itemInfo();
                    info.item_id = rewards[i - 1];
                    info.num = rewardNum[i - 1];
                    info.type = (int)EItemType.eProp;
                    GameObject curIcon = UICommonUtil.MakeItemSquare(info, iconRootGo);
                    curIcon.transform.FindChild("Label").gameObject.SetActive(false);
                }, (typeObj) =>
                {
                    itemInfo info = new itemInfo();
                    info.item_id = rewards[i - 1];
                    info.num = rewardNum[i - 1];
                    info.type = (int)EItemType.eBulePrintItem;
                    GameObject curIcon = UICommonUtil.MakeMaterialSquare(info, iconRootGo);
                    curIcon.transform.FindChild("Label").gameObject.SetActive(false);
                }, (typeObj) =>
                {
                    itemInfo info = new itemInfo();
                    info.item_id = rewards[i - 1];
                    info.num = rewardNum[i - 1];
                    info.type = (int)EItemType.eBulePrintPlan;
                    GameObject curIcon = UICommonUtil.MakeMaterialSquare(info, iconRootGo);
                    curIcon.transform.FindChild("Label").gameObject.SetActive(false);
                }, null);
                rewardItemIdx++;
            }
        }

        /// <summary>
        /// Shows or hides the ticket, both sweep buttons and two background parts together. When
        /// showing them, it also sets the button labels and the counts each button sends.
        /// </summary>
        public void SetActiveObj(bool isShow)
        {
            GetRoot().transform.FindChild("Award/QuickFight_Item").gameObject.SetActive(isShow);
            GetRoot().transform.FindChild("Award/QuickFight_Num").gameObject.SetActive(isShow);
            GetRoot().transform.FindChild("background/frame_Icon").gameObject.SetActive(isShow);
            GetRoot().transform.FindChild("Button/QuickFightX1Btn").gameObject.SetActive(isShow);
            GetRoot().transform.FindChild("Button/QuickFightX10Btn").gameObject.SetActive(isShow);
            GetRoot().transform.FindChild("background/under").gameObject.SetActive(isShow);

            if (isShow)
            {
                int moreQuick = int.Parse(GetMoreQuickCount());
                var text = moreQuick == 0 ? MLangMgr.Inst().GetText(101126) : MLangMgr.Inst().GetTextById(101124, new[] { moreQuick.ToString() });
                GetRoot().transform.FindChild("Button/QuickFightX10Btn/quickfightx10").GetComponent<UILabel>().text = text;
                GetRoot().transform.FindChild("Button/QuickFightX10Btn").GetComponent<BtnMonoHandler>().EventMsg = moreQuick.ToString();

                GetRoot().transform.FindChild("Button/QuickFightX1Btn/quickfightx1").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(101123);
                // The single-sweep button always sends "1".
                GetRoot().transform.FindChild("Button/QuickFightX1Btn").GetComponent<BtnMonoHandler>().EventMsg = 1.ToString();
            }
        }

        /// <summary>
        /// Returns min(MaxQuickFight, limits - times) as text. For example, limit 10 with 7 used
        /// gives "3", and limit 20 with 0 used gives "10".
        /// </summary>
        private string GetMoreQuickCount()
        {
            int moreQuick = MaxQuickFight;
            if (MaxQuickFight > (stageListData.stageInfoData.limits - stageListData.pveStageListData.times))
            {
                moreQuick = stageListData.stageInfoData.limits - stageListData.pveStageListData.times;
            }
            return moreQuick.ToString();
        }

        /// <summary>
        /// Tells the frame manager that this frame plays its own open and close animation.
        /// </summary>
        public override bool IsCustomOpenCloseAnimation()
        {
            return true;
        }

        /// <summary>
        /// The Android back key runs the base behaviour first, then the same close handler as the
        /// close button, which backs out one frame.
        /// </summary>
        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            OnPveInfoPanelClose(null, null, string.Empty);
            return;
        }
    }
}
