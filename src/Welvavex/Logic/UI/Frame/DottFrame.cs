/*
 * Drives a stage-by-stage screen: after its prefab loads asynchronously, each ReFresh reads stage,
 * tower and currency state from GameActInstance and pushes it into DottFrameMono and five stage
 * cards. Button events reach it through GUIEventMgr handlers attached in OnActive and detached in
 * OnDeactive. Card clicks and the fight button both end in ForwardDetailFrame, which branches on
 * the stage's enemy type into a reward preview, a box claim, an enemy detail or formation frame,
 * or a supply request. Server replies to box claims and resets update the stage id and call
 * ReFresh, so the screen redraws after each change.
 */
namespace Welvavex.Logic.UI.Frame
{
    using ZensaRix.UI;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using ZensaRix.MLan;
    using ZensaRix.Util;
    using Welvavex.Logic.UData;
 
	using Welvavex.Logic.Util;
    using Welvavex.Logic.NetWork;
    using ZensaRix.NetWork;
    using ZensaRix.Db;  
    using SimpleJson;
    public class DottFrame : GUIFrameDefaultImpl
    {
        protected int mActivityId;
        /// <summary>
        /// Number of stage card slots; InitEnemySquareCard fills the children Unit1 to Unit5 with
        /// the current stage and the four stages after it.
        /// </summary>
        private const int MaxWaveNum = 5;
        /// <summary>
        /// Held with an extra reference taken in OnLoadFinished until OnRelease releases it.
        /// </summary>
        private ZensaRix.Res.AssetRef frameAsset;
        private DottFrameMono frameMono;
        /// <summary>
        /// Format template read once from the first card label's original text; caching it keeps
        /// later refreshes from formatting a label that already holds a formatted string.
        /// </summary>
        private string indexText = null;
        private string prefabPath = "UI/Prefab/Layer_Background/GuardTowerUI.prefab";  
        private readonly string activityPath = "Anchor_R/activity";
        public DottFrame(int id)
            : base(id)
        {
        }

        public override bool IsNeedShowBg()
        {
            return true;
        }

        public override void OnInitOnce()
        {
        }

        /// <summary>
        /// Handlers are added with += on each activation, so OnDeactive must remove exactly the
        /// same set or a later activation would call them twice. The ReFresh at the end does
        /// nothing until the prefab has loaded and frameMono is set.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormBack] += FormBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOnClickDottItem] += OnClickEnemyItem;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOnDottFightClick] += Fight;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOpenDottRank] += OpenDottRank;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOpenGloryShop] += OpenGloryShop;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eDottReset] += ReSetDott;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShowottHelpFrame] += ShowDottHelp;
            GUIEventMgr.EventRefreshUICB += ReFresh;
            ReFresh();
        }

        /// <summary>
        /// Mirrors OnActive one for one; dropping a line here leaves that handler attached after
        /// the frame is hidden.
        /// </summary>
        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormBack] -= FormBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOnClickDottItem] -= OnClickEnemyItem;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOnDottFightClick] -= Fight;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOpenDottRank] -= OpenDottRank;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOpenGloryShop] -= OpenGloryShop;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eDottReset] -= ReSetDott;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShowottHelpFrame] -= ShowDottHelp;
            GUIEventMgr.EventRefreshUICB -= ReFresh;
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The callback is passed by name as a string with this frame as target, so renaming
            // OnLoadFinished must keep this string in step.
            ZensaRix.Res.IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished", true, ZensaRix.Res.ELoadAsyncChannel.eFrame);
        }

        /// <summary>
        /// Takes its own reference on the asset, paired with the Release in OnRelease, then
        /// instantiates the prefab, makes it the frame root and caches its DottFrameMono, which
        /// ReFresh and InitFightBtn need before they do any work.
        /// </summary>
        private void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
        {
            frameAsset = asset;
            frameAsset.AddRef();
            GameObject root=InstantiateFrame(asset.Asset);
            SetRoot(root);
            frameMono = root.GetComponent(typeof(DottFrameMono)) as DottFrameMono;
        }

        public override void OnRelease()
        {
            base.OnRelease();
            // Releases the reference taken in OnLoadFinished; clearing the field keeps a second
            // OnRelease from releasing it again.
            if (null != frameAsset)
            {
                frameAsset.Release();
                frameAsset = null;
            }
        }
        #region data
        
		private DottEnemyData GetEnemyData(int stageId)
        {
           return LocalUserData.GetInstance().GameActInstance.GetDottEnemy(stageId);
        }

        /// <summary>
        /// Casts the stage's generic table row to the stage table type so callers can read wave_id
        /// and reward fields.
        /// </summary>
        private tve_stage_info.tve_stage_info_data  GetTveData(int stageId)
        {
            return (tve_stage_info.tve_stage_info_data)(GetEnemyData(stageId).GetData());
        }

        private DottEnemyData GetCurEnemyData()
        {
            return LocalUserData.GetInstance().GameActInstance.GetDottEnemy(LocalUserData.GetInstance().GameActInstance.GetCurDottStageId());
        }

        /// <summary>
        /// Checks run in a fixed order: full clear wins over failure, and only when neither holds
        /// is the current stage's enemy type mapped to battle, box or grocer. Any other type
        /// asserts and yields eNone.
        /// </summary>
        private EDottState GetCurState()
        {
            if (LocalUserData.GetInstance().GameActInstance.AllClear())
            {
                return EDottState.eClear;
            }
            if (LocalUserData.GetInstance().GameActInstance.Failed())
            {
                return EDottState.eLose;
            }
            if (GetCurEnemyData().GetEnemyType() == EDottEnemyType.eEnemy)
            {
                return EDottState.eBattle;
            }
            else if (GetCurEnemyData().GetEnemyType() == EDottEnemyType.eBox)
            {
                return EDottState.eBox;
            }
            else if (GetCurEnemyData().GetEnemyType() == EDottEnemyType.eProvision)
            {
                return EDottState.eGrocer;
            }
            ZensaRix.Util.Logger.Assert(false," EDottState is None! ");
            return EDottState.eNone;
        }

        #endregion

        #region refresh and update

        /// <summary>
        /// Rebuilds the whole screen from GameActInstance. Stage id 0 is treated as the all-clear
        /// view and the cards, button and counters are skipped. Otherwise it fills five cards, the
        /// fight button caption, the reset counter, tower health, state text, coin count, buffs and
        /// wave name, then lets frameMono apply them with its own ReFresh.
        /// </summary>
        public void ReFresh()
        {
            // The prefab loads asynchronously, so the frame can be active before the root and
            // frameMono exist.
            if (null==GetRoot()||null==frameMono)
            {
                return;
            }

            if (LocalUserData.GetInstance().GameActInstance == null)
            {
                return;
            }

            GetRoot().transform.Find("Anchor_R/Double").gameObject.SetActive(Formula_cs.DoubleOpening(23));
            // This anchor follows the same DoubleOpening(36) check that adds extra gifts to a box
            // preview in ForwardDetailFrame.
            GetRoot().transform.Find(activityPath).gameObject.SetActive(Formula_cs.DoubleOpening(36));
            TowerBattleStatus tower = LocalUserData.GetInstance().GameActInstance.GetCurTowerInfo();
            if (0 == LocalUserData.GetInstance().GameActInstance.GetCurDottStageId())
            {
    
                frameMono.AllClear(true);

                return;
            }
            frameMono.AllClear(false);
            InitEnemySquareCard();
            InitFightBtn();
            int smallTime;
            int bigTime;
            LocalUserData.GetInstance().GameActInstance.GetDottLimitTimes(out bigTime,out smallTime);
            // Shown as small over big, for example smallTime 1 and bigTime 3 give "1/3".
            frameMono.reSetStr = smallTime + "/" + bigTime;
            // Tower hp is scaled by a hundredth for the slider: hp 75 gives 0.75. The same value
            // is written again further down from the tower read at the top.
            frameMono.bloodSliderValue = LocalUserData.GetInstance().GameActInstance.GetCurTowerInfo().gTower.hp * 0.01f;

            // towerHpStr is blanked only when the building dictionary holds PLAYER_BUILDING_ID;
            // otherwise it keeps whatever value frameMono already had.
            if(LocalUserData.GetInstance().buildingDatasDic!=null&&  LocalUserData.GetInstance().buildingDatasDic.ContainsKey(LocalUserData.PLAYER_BUILDING_ID))
            {
                 frameMono.towerHpStr = string.Empty; 
            }

            frameMono.SetTextState(GetCurState());

            frameMono.dottCoinStr = LocalUserData.GetInstance().GameActInstance.GloryIcon.ToString();


            frameMono.SetBuff(LocalUserData.GetInstance().GameActInstance.GetCurTowerInfo());

			// The wave_id of the current stage's table row becomes the displayed name; a null row
			// leaves the previous name in place.
			if(GetTveData(LocalUserData.GetInstance().GameActInstance.GetCurDottStageId())!=null)
            frameMono.dottNameStr = GetTveData(LocalUserData.GetInstance().GameActInstance.GetCurDottStageId()).wave_id.ToString();
            frameMono.bloodSliderValue = tower.gTower.hp/100.0f;

            frameMono.ReFresh();
        }


        /// <summary>
        /// A tower at zero or less hp does not fight; it is offered a reset through the same
        /// EnsureReSet used by the reset button. Otherwise the current stage goes to
        /// ForwardDetailFrame with justShow true, which for an enemy stage opens the formation
        /// frame.
        /// </summary>
        public virtual void Fight(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            TowerBattleStatus tower = LocalUserData.GetInstance().GameActInstance.GetCurTowerInfo();
            if (tower.gTower.hp <= 0)
            {
                MessageBox.Show(MLangMgr.Inst().GetText(70330), EMsgBoxType.eOkAndCancelBtn, EnsureReSet, null);
            }
            else
            {
                ForwardDetailFrame(LocalUserData.GetInstance().GameActInstance.GetCurDottStageId(), true);
            }
        }

        public virtual void OpenDottRank(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eDottRankFrame, false, null);
        }

        public virtual void OpenGloryShop(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            Welvavex.Logic.NetWork.arenaHandler.ShowRankList(0, 5);
        }

        private void ShowDottHelp(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eDottHelpFrame, false, null);
        }

        /// <summary>
        /// Refuses with a tip when EnableReSetDott says no; otherwise asks for confirmation, and
        /// only the OK button leads to EnsureReSet.
        /// </summary>
        private void ReSetDott(GameObject btnGo, UnityEngine.Object obj, string command)
        {

            if (!LocalUserData.GetInstance().GameActInstance.EnableReSetDott())
            {
                MessageBox.Show(MLangMgr.Inst().GetText(900120), EMsgBoxType.eTips,null,null);
                return;
            }

            MessageBox.Show(MLangMgr.Inst().GetText(70248), EMsgBoxType.eOkAndCancelBtn, EnsureReSet, null);
        }
        /// <summary>
        /// Sends the reset request and blocks the screen until the reply arrives. On ErrorCode.OK
        /// the new stage id is stored first, then stage info, buffs and enemy battle data are
        /// cleared, and ReFresh redraws from that state; any other code is dispatched as a
        /// "nethint" event carrying the code.
        /// </summary>
        private void EnsureReSet()
        {
            CTSresetGloryInfo cts = new CTSresetGloryInfo();
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            SocketClient.ShareInstance().SendMsg(cts, (JsonObject jd) =>
            {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STCresetGloryInfo resetInfo = new STCresetGloryInfo();
                resetInfo.Parse(jd);
                if (resetInfo.code == ErrorCode.OK)
                {
                    Logger.LogWarning("resetGloryInfo succeed!");
                    LocalUserData.GetInstance().GameActInstance.UpdateDottStageId(resetInfo.NewStageID);
                    LocalUserData.GetInstance().GameActInstance.ReSetDottInfo();
                    LocalUserData.GetInstance().GameActInstance.ReSetBuff();
                    LocalUserData.GetInstance().GameActInstance.ClearEnemyBattleInfo();
                    ReFresh();
                }
                else
                {
                    ZensaRix.Event.EventSystem.Instance().DispatchEvent("nethint", resetInfo.code);
                }
            });
        }


        public virtual void FormBack(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// The card's BtnMonoHandler carries the stage id as text, set in InitOneEnemyCard; for
        /// example "14" opens stage 14 with justShow false.
        /// </summary>
        public void OnClickEnemyItem(GameObject btnGo, UnityEngine.Object obj, string command)
        { 
            int index = -1;
            Int32.TryParse(command, out index);
            if (-1 == index)
            {
                Logger.Assert(false, " BtnMono msg:[" + command + "] is not Int32!");
                return;
            }
            ForwardDetailFrame(index);
        }

		/// <summary>
		/// Branches on the stage's enemy type. justShow is false for card clicks and true for the
		/// fight button, and only changes the enemy branch.
		/// </summary>
		private void ForwardDetailFrame(int aStageId, bool  justShow=false)
        {
            DottEnemyData eData = GetEnemyData(aStageId);
            if (eData == null)
            {
                Logger.Assert(false, " not found DottEnemyData for stageId:" + aStageId);
                return;
            }
            bool forwardFrame = false;
            GUIFrameID detailId = GUIFrameID.eNone;
            // A box at the current stage is claimed by GetCurBox and the method stops here; a box
            // at any other stage only previews its rewards.
            if (eData.GetEnemyType() == EDottEnemyType.eBox)
            {
                if (GetCurBox(aStageId))
                {
                    return;
                }
                List<int> giftIdList = new List<int>(); 
                List<int> giftNumList = new List<int>();

                // The id and count lists are built in parallel so index i of one matches index i
                // of the other: first reward_item1 with reward_num1, then reward_item2 with
                // reward_num2.
                int giftId = ((tve_stage_info.tve_stage_info_data)(LocalUserData.GetInstance().GameActInstance.GetDottEnemy(aStageId).GetData())).reward_item1;
                int giftNum = ((tve_stage_info.tve_stage_info_data)(LocalUserData.GetInstance().GameActInstance.GetDottEnemy(aStageId).GetData())).reward_num1;

                int treasureId = ((tve_stage_info.tve_stage_info_data)(LocalUserData.GetInstance().GameActInstance.GetDottEnemy(aStageId).GetData())).reward_item2;

                int treasureNum = ((tve_stage_info.tve_stage_info_data)(LocalUserData.GetInstance().GameActInstance.GetDottEnemy(aStageId).GetData())).reward_num2;

                giftIdList.Add(giftId);
                giftIdList.Add(treasureId);
                giftNumList.Add(giftNum);
                giftNumList.Add(treasureNum);

                // When DoubleOpening(36) holds, the rewards of the first done entry of welfare
                // activity 36 are appended after the two table rewards; this needs dataDic to hold
                // key 36 and its dones list to be non-empty.
                if (Formula_cs.DoubleOpening(36))
                {
                    WelfAcvitityData welfActivity = WelfareAwardData.Inst().dataDic[36];

                    List<activityDone> worlfaredDones = welfActivity.activityData.dones;
                    List<cellMap> gifts = worlfaredDones[0].rewards;
                    foreach (cellMap c in gifts)
                    {
                        giftIdList.Add(c.id);
                        giftNumList.Add(c.num);
                    }
                }

                UICommonUtil.ShowAndForwareGiftFrame(giftIdList, giftNumList, false, string.Empty, false);
            }
            else if (eData.GetEnemyType() == EDottEnemyType.eEnemy)
            {
                // From a card click the enemy detail frame is given the stage id and, with
                // forwardFrame left false, activated in place.
                if (!justShow)
                {
                    detailId = GUIFrameID.eDottEnemyDetailFrame;
                    IDottDetailBaseFrame detail = GUIFrameMgrFactory.GetInstance().GetFrame((int)detailId) as IDottDetailBaseFrame;
                    if (null == detail)
                    {
                        Logger.Assert(false, " detail is Null! ");
                        return;
                    }
                    detail.SetdottStageId(aStageId);
                    if (forwardFrame)
                    {
                        GUIFrameMgrFactory.GetInstance().ForwardFrame((int)detailId, false, null);
                    }
                    else
                    {
                        GUIFrameMgrFactory.GetInstance().Active((int)detailId);
                    }
                }
                else
                {
                    // From the fight button the current stage must be an enemy; the formation type
                    // is set to eDott before the formation frame opens.
                    if (GetCurEnemyData().GetEnemyType() != EDottEnemyType.eEnemy)
                    {
                        Logger.Assert(false, " not the enemy! ");
                        return;
                    }
                    Logger.Assert(false," FIGHT!!! ");
                    LocalUserData.GetInstance().curFormationtype = FormationType.eDott;
                    GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eDottChangeForm, false, null);
                }
            }
            else if (eData.GetEnemyType() == EDottEnemyType.eProvision)
            {
                // Only the current supply stage registers ReFresh as the supply frame's success
                // callback, so a success reported by that frame redraws this screen.
                if (aStageId == LocalUserData.GetInstance().GameActInstance.GetCurDottStageId())
                {
                    RecordSupplyCB();
                }
                detailId = GUIFrameID.eDottSupplyFrame;
                // Stage info is fetched first; inside the reply the supply frame receives the
                // stage id and the parsed reply, and only then is activated.
                CTSgetStageInfo cts = new CTSgetStageInfo();
                cts.GloryStageID = aStageId;
                UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
                IGameNetFactory.GetInstance().SendMsg(cts, (jo) =>
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    STCgetStageInfo scts = new STCgetStageInfo();
                    scts.Parse(jo);
                    IDottDetailBaseFrame detail = GUIFrameMgrFactory.GetInstance().GetFrame((int)detailId) as IDottDetailBaseFrame;
                    if (null == detail)
                    {
                        Logger.Assert(false, " detail is Null! ");
                        return;
                    }
                    detail.SetdottStageId(aStageId);
                    detail.SetSTCStageInfo(scts);
                    if (forwardFrame)
                    {
                        GUIFrameMgrFactory.GetInstance().ForwardFrame((int)detailId, false, null);
                    }
                    else
                    {
                        GUIFrameMgrFactory.GetInstance().Active((int)detailId);
                    }
                });
            }
            else
            {
                Logger.Assert(false, "TODO");
            }
        }

        /// <summary>
        /// Looks up the supply frame and stores ReFresh as its SucceedCb; asserts and stops if the
        /// frame is missing or of another type.
        /// </summary>
        private void RecordSupplyCB()
        {
            DottSupplyDetail supply = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eDottSupplyFrame) as DottSupplyDetail;
            if (supply == null)
            {
                Logger.Assert(false," RecordSupplyCB DottSupplyDetail is Null!");
                return;
            }
            supply.SucceedCb = ReFresh;
        }
        #endregion

        #region frame sub functions

        /// <summary>
        /// Returns false for any stage but the current one, so the caller previews rewards instead.
        /// For the current stage it sends the claim and returns true at once, before the reply; on
        /// ErrorCode.OK the stage id advances to NewStageID, the reward frame shows RewardItems and
        /// ReFresh redraws. Any other reply only lifts the screen block.
        /// </summary>
        private bool GetCurBox(int aStageId)
        {
            if (aStageId != LocalUserData.GetInstance().GameActInstance.GetCurDottStageId())
            {
                return false;
            }
            CTSgainBoxReward cts = new CTSgainBoxReward();
            ZensaRix.Util.Logger.LogMsg("box stageId:" + LocalUserData.GetInstance().GameActInstance.GetCurDottStageId());
            cts.GloryStageID = LocalUserData.GetInstance().GameActInstance.GetCurDottStageId();
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);   
            SocketClient.ShareInstance().SendMsg(cts, (JsonObject jd) =>
            {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STCgainBoxReward scts = new STCgainBoxReward();
                scts.Parse(jd);
                if (scts.code == ErrorCode.OK)
                {
                    LocalUserData.GetInstance().GameActInstance.UpdateDottStageId(scts.NewStageID);
                    UICommonUtil.ForwardGetGiftFrame(scts.RewardItems);
                    ReFresh();
                }
            });
            return true;
        }

        /// <summary>
        /// Needs the root and frameMono from OnLoadFinished. Box and grocer states share one button
        /// caption; every other state uses the other.
        /// </summary>
        private void InitFightBtn()
        {
            if (null == GetRoot() || null == frameMono)
            {
                return;
            }
            UILabel label = frameMono.fightBtn.transform.FindChild("Label").GetComponent<UILabel>();
            if (null == label)
            {
                ZensaRix.Util.Logger.LogWarning("error! the gameobject:'Label' is not found  or UILable is null");
                return;
            }
            if (GetCurState() == EDottState.eBox || GetCurState() == EDottState.eGrocer)
            {
                label.text = MLangMgr.Inst().GetText(910351);
            }
            else
            {
                label.text = MLangMgr.Inst().GetText(910267);
            }
        }

        /// <summary>
        /// Slot i shows stage curStageId + i: with current stage 12, Unit1 to Unit5 show stages 12
        /// to 16.
        /// </summary>
        private void InitEnemySquareCard()
        {
            for (int i = 0; i < MaxWaveNum; i++)
            {
                InitOneEnemyCard(i);
            }
        }


        /// <summary>
        /// Builds one card: finds its UnitN child, hides it when that stage has no data, makes a
        /// fresh icon that replaces the old one, marks the first card as selected and sets the
        /// label and the click payload.
        /// </summary>
        private void InitOneEnemyCard(int index)
        {
            if (null == GetRoot())
            {
                Logger.Assert(false, " GetRoot() is Null! ");
                return;
            }
            Transform root = GetRoot().transform.FindChild("Anchor_R/Unit/Unit" + (index + 1));
            if (null == root)
            {
                Logger.Assert(false," item Root is Null! ");
                return;
            }
            int curStageId = LocalUserData.GetInstance().GameActInstance.GetCurDottStageId();
            DottEnemyData eData = GetEnemyData(index + curStageId);

            // Past the last stage the slot is hidden rather than left showing an older icon.
            if (eData == null)
            {
                root.gameObject.SetActive(false);
                Logger.LogWarning(" eData is Null!! index;" + (index + curStageId));
                return;
            }
            GameObject item = UICommonUtil.MakeDottStageIcon(eData, root.gameObject);

            // GoRecord remembers the icon made on the previous ReFresh; destroying it before
            // storing the new one keeps icons from piling up under the slot on every refresh.
            GoRecord goRe = root.gameObject.GetComponent(typeof(GoRecord)) as GoRecord;

            if (null == goRe)
            {
              goRe = root.gameObject.AddComponent(typeof(GoRecord)) as GoRecord;
            }

            if (null != goRe)
            {
                if (null != goRe.goRecord)
                {
                    UnityEngine.Object.DestroyImmediate(goRe.goRecord);
                }
                goRe.goRecord = item;
            }
            if (null == item)
            {
                Logger.Assert(false," item is Null for EnemyCard! ");
                return;
            }
            item.transform.parent = root;
            // Only the first card, the current stage, is switched on; each toggle is then disabled
            // so clicks do not move the highlight.
            UIToggle toggle = item.GetComponent(typeof(UIToggle)) as UIToggle;
            if (null != toggle)
            {
                if (0 == index)
                {
                    toggle.value = true;
                }
                toggle.enabled = false;
            }
            // The indicator arrow stays only on the first card.
            if (0 != index)
            {
                Transform arrow = item.transform.FindChild("Indicator003");
                if (null != arrow)
                {
                    arrow.gameObject.SetActive(false);
                }
            }

            Transform label = root.FindChild("Label");
            if (null == label)
            {
                ZensaRix.Util.Logger.Assert(false, " DottFrame item index label is Null! ");
                return;
            }
            UILabel btnLabel = label.GetComponent(typeof(UILabel)) as UILabel;
            // The wave label is visible only for enemy stages, but its text is still set for every
            // stage.
            btnLabel.gameObject.SetActive(Welvavex.Logic.UData.EDottEnemyType.eEnemy == eData.GetEnemyType());
            if (string.IsNullOrEmpty(indexText))
            {
                indexText = btnLabel.text;
            }
            // Fills the cached template with the stage's wave_id, for example a template "Wave
            // {0}" and wave_id 3 give "Wave 3".
            btnLabel.text = string.Format(indexText, GetTveData(index + curStageId).wave_id);

            BtnMonoHandler btnMono = root.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            // The click payload is the absolute stage id, which OnClickEnemyItem parses back.
            btnMono.EventMsg = (index + curStageId).ToString();

        }

        #endregion

     	#region other functions

        public int ActivityId
        {
            set { mActivityId = value; }
            get { return mActivityId; }
        }

		#endregion

        #region android Functions
        /// <summary>
        /// Runs the base close and then FormBack with null arguments, which FormBack does not read.
        /// </summary>
        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            this.FormBack(null, null, string.Empty);
        }

        #endregion

    }
}
