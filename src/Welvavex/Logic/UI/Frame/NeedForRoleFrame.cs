/*
 * Drives the battle-preparation screen for five army slots. Each slot has a button whose path is
 * keyed 1 to 5, and each slot carries a fight state. Activation subscribes the click handlers and
 * fills the slot map, and deactivation undoes both. Clicking a slot opens the role list frame with
 * callbacks chosen by the slot. Slot 1 swaps the leader at once, while other slots rebuild all
 * deputy teams when the selection finishes. Both paths write teams into BattleData and then redraw
 * through UpdateBtn. Fight-state buttons cycle per slot through an index kept in curFightState.
 */
using ZensaRix.UI;
using UnityEngine;
using System;
using System.Collections.Generic;
using Welvavex.Logic.UData;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Util;
using SimpleJson;
using Welvavex.Logic;
using ZensaRix.Event;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.NetWork;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// 需要角色信息的frame
    /// </summary>
    public class NeedForRoleFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Handlers that reach the stage through a null check do nothing while this is null.
        /// </summary>
        protected Welvavex.Logic.Stage.StageBattle curStage;

        private bool CloseCurFrame;

        /// <summary>
        /// Passed to ForwardFrame when the role list opens, so it decides whether this frame closes
        /// at that point.
        /// </summary>
        public virtual bool mCloseCurFrame
        {
            set
            {
                CloseCurFrame = value;
            }

            get
            {
                return CloseCurFrame;
            }

        }

        // role的按钮的根路径
        protected string curBtnGroupPath = string.Empty;
        protected string btnPrefabRootPath = "UI/Prefab/Icon/";
        /// <summary>
        /// Maps slot ids 1 to 5 to button paths; it is filled in OnActive and cleared in
        /// OnDeactive, and the two must alternate because Dictionary.Add throws on a key already
        /// present.
        /// </summary>
        protected Dictionary<int, string> btnGoStrList = new Dictionary<int, string>();

        /// <summary>
        /// Slot clicked most recently; the value 1 switches the role list callbacks into leader
        /// mode.
        /// </summary>
        protected int curSelectedBtnId = 0;
        /// <summary>
        /// Role found in slot 1 at the last slot click; it keeps its old value when slot 1 holds no
        /// card role.
        /// </summary>
        protected RoleData leaderRd;
        protected List<int> curNewRdList = new List<int>();
        /// <summary>
        /// Wraps the role in the clicked slot, with a null roleData when the slot is empty;
        /// NeedTakeOff reads it, and OnSelectedLeader passes its role as the one being replaced.
        /// </summary>
        private UserDataForCardList curSelectedRd;
        /// <summary>
        /// Maps each deputy role to its slot number, rebuilt on every slot click, so the old teams
        /// can be removed before new ones are added.
        /// </summary>
        private Dictionary<RoleData, int> oldDeputyRd = new Dictionary<RoleData, int>();
        /// <summary>
        /// Snapshot of the card roles, filled only on the first slot click after activation;
        /// OnDeactive resets it to null so the next activation takes a fresh snapshot.
        /// </summary>
        private List<RoleData> oldRdList = null;

        public NeedForRoleFrame(int id)
            : base(id)
        {
        }

        #region btn tag 标签   对应4:3  UI屏幕 **行缩进表示UI层级
        //需要修改只要改当前UI界面左上开始 对应的路径
        protected static string layer1Top = "Top/Layer1";//公告后面的背景
        protected static string layer1TopLeft = "TopLeft/Layer1";//PlayA信息板
        protected static string layer1BottomRight = "BottomRight/Layer1";
        protected static string layer1BottomLeft = "BottomLeft/Layer1";
        protected static string layer1Bottom = "Bottom/Layer1";//界面上部按钮层
        protected static string layer2Bottom = "Bottom/Layer2";//界面底部的按钮
        protected static string layer2BottomLeft = "BottomLeft/Layer2";//界面左下  撤退和充能按钮
        protected static string layer2BottomRight = "BottomRight/Layer2";//界面右下  出站\战斗\挑战按钮
        protected static string layer1TopRight = "TopRight/Layer1";
        protected static string layer3Top = "Top/Layer3";
        /// <summary>
        /// Static initializers run in textual order, so each layer string must be declared above
        /// any path built from it, or the concatenation would read null.
        /// </summary>
        protected static string defenseIcon = layer3Top + "/icon_defence";
        protected static string offenseIcon = layer3Top + "/icon_attack";
        protected static string battleAdvance = layer3Top + "/battle_advance";
        protected static string battleTime = @"TopLeft/Layer1/Time";
        protected static string btnSpy = layer1Top +"/SpyBtn";
        /// <summary>
        /// player1 左上角名字
        /// </summary>
        protected static string playerAId = layer1TopLeft + "/PlayerAInfo/playerAid";
        /// <summary>
        /// player1 icon
        /// </summary>
        protected static string playerAIcon = layer1TopLeft + "/PlayerAInfo/playerA_Icon/icon";
        /// <summary>
        /// player1 等级
        /// </summary>
        protected static string playerALevelLable = layer1TopLeft + "/PlayerAInfo/level/num";
        /// <summary>
        /// player1 金币
        /// </summary>
        protected static string playerAGold = layer1TopLeft + "/goldA/num";
        /// <summary>
        /// player1 荣誉
        /// </summary>
        protected static string playerAHonor = layer1TopLeft + "/honorA/num";
        /// <summary>
        /// player1 战斗力
        /// </summary>
        protected static string playerAFight = layer1TopLeft + "/fighting_capacityA/num";
        /// <summary>
        /// player2 昵称
        /// </summary>
        protected static string playerBId = layer1TopRight + "/PlayerAInfo/playerAid";
        /// <summary>
        /// player2 ICon
        /// </summary>
        protected static string playerBIcon = layer1TopRight + "/PlayerBInfo/playerA_Icon/icon";
        /// <summary>
        /// player2 等级
        /// </summary>
        protected static string playerBLevelLable = layer1TopRight + "/PlayerBInfo/level/num";
        /// <summary>
        /// player2 战斗力
        /// </summary>
        protected static string playerBFight = layer1TopRight + "/fighting_capacityB/num";
        /// <summary>
        /// role中 正路1按钮
        /// </summary>
        public static string button3 = layer1Bottom + "/GroupSelectSoldierBtn/Button3";
        /// <summary>
        /// Slot 4 button path, paired with key 4 in InitArmyBtnUIGo.
        /// </summary>
        public static string button4 = layer1Bottom + "/GroupSelectSoldierBtn/Button4";
        /// <summary>
        /// role中 首发按钮
        /// </summary>
        public static string button1 = layer1Bottom + "/GroupSelectSoldierBtn/Button1";
        /// <summary>
        /// role中 背路1按钮
        /// </summary>
        public static string button2 = layer1Bottom + "/GroupSelectSoldierBtn/Button2";
        /// <summary>
        /// role中 背路2按钮
        /// </summary>
        public static string button5 = layer1Bottom + "/GroupSelectSoldierBtn/Button5";
        /// <summary>
        /// 支援按钮
        /// </summary>
        protected static string reinforceBtnCover = layer2Bottom + "/ReinforceBtn";
        /// <summary>
        /// 出站空载具
        /// </summary>
        protected static string buttom1Cover = layer2BottomLeft + "/Buttom1";
        /// <summary>
        /// Bottom-left cover path, next to buttom1Cover on the same layer.
        /// </summary>
        protected static string buttom3Cover = layer2BottomLeft + "/Buttom3";
        /// <summary>
        /// 出站载具
        /// </summary>
        protected static string buttom2Cover = layer2BottomRight + "/Buttom2";
        /// <summary>
        /// 挑战按钮
        /// </summary>
        protected static string buttom4Cover = layer2BottomRight + "/Buttom4";
        /// <summary>
        /// 英雄按钮名
        /// </summary>
        protected static string btnHero = "Hero";

        #endregion btn tag 标签

        /// <summary>
        /// The cycle order for a slot's fight-state button; curFightState holds an index into this
        /// array.
        /// </summary>
        Welvavex.Logic.BattleTeam.EFightState[] fightStates = new Welvavex.Logic.BattleTeam.EFightState[]{
                                                                Welvavex.Logic.BattleTeam.EFightState.eOffense,//进攻
                                                                Welvavex.Logic.BattleTeam.EFightState.eDefense,//防守
                                                                Welvavex.Logic.BattleTeam.EFightState.eRaid,//强袭
                                                            };//各个状态切换的顺序
        /// <summary>
        /// Index 0 to 4 holds the state index for legions 1 to 5.
        /// </summary>
        int[] curFightState = new int[5];//五个位置的当前状态
        /// <summary>
        /// Modulus for cycling, equal to the length of fightStates, so the index wraps from 2 back
        /// to 0.
        /// </summary>
        int fightStateMax = 3;//最多的状态数量


        public override void OnInitOnce()
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            // Handlers are added here and removed in OnDeactive, so each activation holds exactly
            // one subscription to each event.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormSelectSoldier] += OnSelectTypeClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleAIBtn] += OnBattleAIBtnClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattle2SelectedMap] += OnBattle2SelectedMap;
            BattleData.GetInstance().onPrepareClickBtn += OnClickEmptyBtn;            
            // Fills the slot-to-path map that UpdateBtnGo uses to find the slot buttons.
            InitArmyBtnUIGo(btnGoStrList);
        }

        public override void OnLoadAsset()
        {
        }

        public override bool OnIsReadyActive()
        {
            return base.OnIsReadyActive();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormSelectSoldier] -= OnSelectTypeClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleAIBtn] -= OnBattleAIBtnClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattle2SelectedMap] -= OnBattle2SelectedMap;
            BattleData.GetInstance().onPrepareClickBtn -= OnClickEmptyBtn;
            // Clearing the map lets the next OnActive add keys 1 to 5 again without a
            // duplicate-key exception.
            oldRdList = null;
            btnGoStrList.Clear();
        }


        public override void OnRelease()
        {
            base.OnRelease();
        }


        /// <summary>
        /// 载入完成   将frame组建 添加 到frame的组件list
        /// </summary>
        /// <param name="name"></param>
        /// <param name="asset"></param>
        protected virtual void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
        {

            // The prefab is instantiated at the origin and becomes the frame root.
            GameObject root = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            asset.AddRef();
            SetRoot(root);//需要放到这个位置上 因为updatebtn中有回写操作
        }


        /// <summary>
        /// 更新按钮
        /// </summary>
        protected virtual void UpdateBtn()
        {
            // Slot buttons are redrawn first, then each fight-state button is reset from its
            // legion's initial state.
            UpdateBtnGo();
            ReFreshBattleAIBtn();
        }

        /// <summary>
        ///  更新btn 并添加对应的按钮事件回调
        /// </summary>
        protected virtual void UpdateBtnGo()
        {
            UtilForFrame.UpdateArmyBtnUI(btnGoStrList, GetRoot(), false, false);

            // Wires the AI buttons of each slot path in the map to the current root.
            UtilForFrame.InitAIBtn(GetRoot(), btnGoStrList);
        }

        /// <summary>
        /// 将对应载具位置的按钮的全路径添加到集合里
        /// </summary>
        /// <param name="strList"></param>
        protected virtual void InitArmyBtnUIGo(Dictionary<int, string> strList)
        {
            // Keys follow the slot numbers used by curFightState, legion ids and playerRoleDic.
            strList.Add(1, button1);
            strList.Add(2, button2);
            strList.Add(3, button3);
            strList.Add(4, button4);
            strList.Add(5, button5);
        }

        /// <summary>
        /// 点击出征框
        /// </summary>
        protected void OnSelectTypeClick(GameObject go, UnityEngine.Object obj, string command)
        {
            // The screen point is computed before the command check, and z is zeroed so the stage
            // receives a flat screen position.
            Vector3 pos = NGUITools.FindCameraForLayer(go.layer).WorldToScreenPoint(go.transform.position);
            pos.z = 0;
            if (string.IsNullOrEmpty(command))
            {
                return;
            }
            if (curStage == null)
            {
                return;
            }
            // The stage handles the click using the command string and the button's screen
            // position.
            curStage.OnHeroBtnClick(command, go, pos);
        }

        /// <summary>
        /// 缩小到小地图界面     事件回调
        /// </summary>
        private void OnBattle2SelectedMap(GameObject go, UnityEngine.Object obj, string command)
        {
            // In arena mode the screen is blocked while an end message with Result -1 is sent; the
            // reply unblocks the screen and either refreshes rank history or raises a network hint
            // with the error code.
            if (BattleData.GetInstance().stageType == ELevelType.ePvpArena)
            {
                UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
                var arenaEnd = new ZensaRix.NetWork.CTSarenaEnd();
                arenaEnd.Result = -1;
                arenaEnd.TargetID = BattleData.GetInstance().PvpPlayerID;
                ZensaRix.NetWork.SocketClient.ShareInstance().SendMsg(arenaEnd, (JsonObject jd) =>
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    var arenaEndRes = new ZensaRix.NetWork.STCarenaEnd();
                    arenaEndRes.Parse(jd);
                    if (arenaEndRes.code == ZensaRix.NetWork.ErrorCode.OK)
                    {
                        LocalUserData.GetInstance().RefreshHistory(arenaEndRes.NewRank, arenaEndRes.NewMr, arenaEndRes.AwardNum, arenaEndRes.Mrc);
                        EventSystem.Instance().DispatchEvent("updataAfterBattle", null);
                    }
                    else
                    {
                        EventSystem.Instance().DispatchEvent("nethint", arenaEndRes.code);
                    }
                });
            }
            else
            {
                if (BattleData.GetInstance().stageType == ELevelType.eRob)
                {
                    // Rob stages throw here, so they never reach GoBattle2Map.
                    throw new LogicIsObsoleteException("jdoe", "Rob");
                }
                if (BattleData.GetInstance().stageType == ELevelType.ePvpLevel)
                {
                    // PvP level stages report the end through MapHandler with the stored stage id,
                    // map id and victory flag.
                    MapHandler.PvpEnd(BattleData.GetInstance().StageID, BattleData.GetInstance().CurStageMapID, BattleData.GetInstance().isVictory, 0, true, null);
                }
            }
            // Runs for every stage type except Rob, right after the arena request is sent and
            // without waiting for its reply.
            StageBattleFactory.GetCurStageBattle().GoBattle2Map();
        }

        /// <summary>
        /// 全部状态切换按钮   5个位置一起变    
        /// </summary>
        private void OnChangeAllBattleAIBtnClick(GameObject go, UnityEngine.Object obj, string command)
        {
            if (string.IsNullOrEmpty(command))
            {
                return;
            }
            // The command is a 1-based slot number and int.Parse throws on non-numeric text; for
            // example, "2" with curFightState[1] equal to 1 applies eDefense to all five slots,
            // without changing the stored indices of the other slots.
            int type = int.Parse(command);
            for (int i = 1; i <= 5; i++)
            {
                ChangeBattleAI(i, fightStates[curFightState[type - 1]], false);//不显示切换状态的提示
            }
        }

        /// <summary>
        /// 无载具中 战斗状态状态切换按钮
        /// </summary>
        private void OnBattleAIBtnClick(GameObject go, UnityEngine.Object obj, string command)
        {
            if (string.IsNullOrEmpty(command))
            {
                return;
            }
            int legionId = int.Parse(command);
            // Advances the slot's index with wraparound; for example, index 2 (eRaid) becomes (2 +
            // 1) % 3 = 0 (eOffense). A legion id outside 1 to 5 goes out of the array's range.
            curFightState[legionId - 1] = (curFightState[legionId - 1] + 1) % fightStateMax;//自增
            ChangeBattleAI(legionId, fightStates[curFightState[legionId - 1]], true);
        }

        /// <summary>
        /// 切换战斗准备界面的 战斗状态
        /// </summary>
        /// <param name="legionId">战斗位置</param>
        /// <param name="state">战斗状态</param>
        /// <param name="showTip">是否显示切换状态的提示</param>
        private void ChangeBattleAI(int legionId, EFightState state, bool showTip = false)
        {
            // Without a stage nothing changes, not even the tip.
            if (curStage != null)
            {
                curStage.OnBattleAIBtnClick(legionId, state);
                GameObject btnRootGo = null;
                // When the legion has no entry, the stage is still told but no button label is
                // redrawn.
                if (BattleData.GetInstance().mLegionDataDic.ContainsKey(legionId))
                {
                    btnRootGo = BattleData.GetInstance().mLegionDataDic[legionId].BtnGO;//获取战斗准备界面的按钮数据
                }

                if (null != btnRootGo)
                {
                    // The button child is found by name, for example "BattleAI_Btn3" for legion 3.
                    Transform btnRootTransfrom = btnRootGo.transform.FindChild("BattleAI_Btn" + legionId.ToString());

                    UILabel lblForBtn = btnRootTransfrom.FindChild("Label").GetComponent(typeof(UILabel)) as UILabel;
                    lblForBtn.text = ZensaRix.MLan.MLangMgr.Inst().GetText(UtilForFrame.GetBattleAITextByFightState(state));

                    UISprite bgBtn = btnRootTransfrom.FindChild("Background").GetComponent(typeof(UISprite)) as UISprite;
                    // The sprite table is indexed by the numeric value of the state enum.
                    bgBtn.spriteName = UtilForFrame.battleAIBtnSpriteName[(int)state];

                    BtnMonoHandler btnMHForBtn = btnRootTransfrom.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
                    Logger.Assert(null != btnMHForBtn, " BtnMonoHandler is null !! in " + btnRootTransfrom.gameObject.name);
                    // Rebinding the event and message routes the next click on this button to
                    // OnBattleAIBtnClick with this legion id.
                    btnMHForBtn.eventID = GUIFrameEventID.eBattleAIBtn;
                    btnMHForBtn.EventMsg = legionId.ToString();

                }
                if (showTip)
                {
                    MessageBox.Show(UtilForFrame.GetAITipsByFighState(state), EMsgBoxType.eTips);
                }
            }
        }



        /// <summary>
        /// 刷新战斗准备界面的 战斗状态按钮
        /// </summary>
        protected void ReFreshBattleAIBtn()
        {
            // Only player A's legions are read; slots without a legion are skipped and keep their
            // previous index.
            for (int i = 1; i <= 5; i++)
            {
                Legion legion = IBattleTeamFactory.GetInstance().GetLegionById(CoDef.EPlayerSide.ePlayerA, i);

                if (legion == null)
                    continue;
                EFightState eState = legion.mLegionInitFightState;
                Logger.LogWarning("LegionFightState>>>  " + eState);
                ChangeBattleAI(i, eState, false);
                // The enum value minus one is stored as the cycle index, so the next click
                // advances from the legion's own starting state; this depends on the enum's values
                // lining up with the order of fightStates.
                curFightState[i - 1] = (int)eState - 1;
            }
        }

        #region 出战列表
        /// <summary>
        /// 点击按钮时候  出现出战列表
        /// </summary>
        /// <param name="btnId"></param>
        public void OnClickEmptyBtn(int btnId)
        {
            // The role list frame is reused, so its old selection is cleared before it is filled
            // again below.
            var RoleFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eRoleListForBattle) as RoleListForBattle;
            RoleFrame.ClearSelected();
            RoleFrame.GetID = Welvavex.Logic.UI.Frame.RoleListFrame.EFrameState.eRoleBattle;

            curSelectedBtnId = btnId;
            RoleFrame.EnableShowAlone();
            // Slot 1 picks a leader at once through OnSelectItem and has no finish callback, and
            // going over the limit only logs; other slots commit through OnSelectFinnsh and show a
            // tip when over the limit.
            if (curSelectedBtnId == 1)
            {
                RoleFrame.onSelectItemCheckCB = OnSelectItem;
                RoleFrame.onSelectFinishCB = null;
                RoleFrame.onOverMaxNumSelectedCB = OnOverMaxNumSelected_Only;
                RoleFrame.maxNumOfSelected = 7;
            }
            else
            {
                RoleFrame.onSelectFinishCB = OnSelectFinnsh;
                RoleFrame.onOverMaxNumSelectedCB = OnOverMaxNumSelected;
                RoleFrame.onSelectItemCheckCB = OnSelectItem;
                RoleFrame.maxNumOfSelected = 7;
            }
            RoleFrame.needTakeOff = NeedTakeOff;
            Dictionary<int, RoleData> rdDic = null;
            // Slot-keyed roles come from the overridable source, which is BattleData.playerRoleDic
            // by default.
            SetRoleListFrameSelected(out rdDic);
            curSelectedRd = new UserDataForCardList();

            // An empty slot leaves roleData null, which makes NeedTakeOff return false.
            if (!rdDic.ContainsKey(btnId))
            {
                curSelectedRd.roleData = null;
            }
            else
            {
                curSelectedRd.roleData = rdDic[btnId];
            }

            oldDeputyRd.Clear();

            bool isRdListNull = false;

            if (oldRdList == null)
            {
                isRdListNull = true;
                oldRdList = new List<RoleData>();
            }
            foreach (var kvp in rdDic)
            {
                // Only roles with card data and no building data are preselected and recorded as
                // leader or deputy.
                if (kvp.Value.cardListData != null && kvp.Value.buildingInfoData == null)//去掉建筑
                {
                    if (isRdListNull)
                    {
                        oldRdList.Add(kvp.Value);
                    }
                    if (kvp.Key == 1)
                    {
                        leaderRd = kvp.Value;
                    }
                    else
                    {
                        // Dictionary.Add throws if the same RoleData sits in two deputy slots.
                        oldDeputyRd.Add(kvp.Value, kvp.Key);
                    }
                    var cardList = new UserDataForCardList();
                    RoleData rd = kvp.Value;
                    cardList.roleData = rd;
                    RoleFrame.selected.Add(cardList);
                }
            }

            Logger.LogMsg("Frame SelectedLength:" + RoleFrame.selected.Count);

            // The screen stays blocked while the role list frame is forwarded to; mCloseCurFrame
            // decides whether this frame closes.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eQuickCard);
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eRoleListForBattle, mCloseCurFrame);

        }

        /// <summary>
        /// take off function delegate
        /// 出战列表退下载具  是否需要层级判断
        /// </summary>
        /// <returns></returns>
        protected virtual bool NeedTakeOff()
        {
            FormationType FormationType = LocalUserData.GetInstance().curFormationtype;
            // An empty clicked slot never needs a take-off.
            if (curSelectedRd == null || curSelectedRd.roleData == null)
            {
                return false;
            }
            // Returns false when the current formation's list holds exactly one entry; a formation
            // missing from formDatasDic falls through to true.
            if (LocalUserData.GetInstance().formDatasDic.ContainsKey((int)FormationType) && LocalUserData.GetInstance().formDatasDic[(int)FormationType].Count == 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// judge if l is in form
        /// 判断该UserDataForCardList是否已在阵容中   在阵容中返回ELogicErrorCode.eCardUsedByFormation
        /// </summary>
        protected virtual ELogicErrorCode IsRoleDataInForm(UserDataForCardList udCard)
        {
            // A null card or a card without data counts as free to use.
            if (udCard == null || udCard.roleData == null || udCard.roleData.cardListData == null)
            {
                return ELogicErrorCode.eSucceed;
            }
            Dictionary<int, RoleData> rdDic = null;
            SetRoleListFrameSelected(out rdDic);
            if (rdDic == null)
            {
                Logger.Assert(false, " Nothing Selected! ");
                return ELogicErrorCode.eSucceed;
            }
            foreach (var rd in rdDic.Values)
            {
                if (rd == null || rd.cardListData == null)
                {
                    continue;
                }
                // Cards are matched by cardListData.id, so the same card in any slot counts as
                // already in the formation.
                if (rd.cardListData.id == udCard.roleData.cardListData.id)
                {
                    return ELogicErrorCode.eCardUsedByFormation;
                }
            }
            return ELogicErrorCode.eSucceed;
        }

        /// <summary>
        /// 设置rolelistFrame中的selected集合
        /// </summary>
        protected virtual void SetRoleListFrameSelected(out Dictionary<int, RoleData> rdDic)
        {
            // Subclasses override this to read roles from another source; the base class reads the
            // battle's player roles.
            rdDic = BattleData.GetInstance().playerRoleDic;
        }


        /// <summary>
        /// 出战列表点击事件   选择框被点出来后
        /// </summary>
        public virtual RoleListFrame.ESelectState OnSelectItem(GridContentUserData selectedItem)
        {
            // The cast throws if the grid item is not a UserDataForCardList.
            var item = (UserDataForCardList)selectedItem;
            if (curSelectedBtnId == 1)
            {//主角
                return OnSelectedLeader(item);
            }
            else
            {//副角
                // Reference comparison: only the exact leader RoleData is refused as a deputy.
                if (leaderRd == item.roleData)//试图将主角变成副角
                {
                    Logger.LogWarning("leader Can't change into Deputy!!");
                    MessageBox.Show(Logic.UData.Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eLeaderCannotUnLoad), EMsgBoxType.eTips);
                    return RoleListFrame.ESelectState.eFalse;
                }
                else
                {
                    return RoleListFrame.ESelectState.eTrue;
                }
            }
        }
        /// <summary>
        /// 出战列表点击事件 设置主角
        /// </summary>
        public virtual RoleListFrame.ESelectState OnSelectedLeader(GridContentUserData item)
        {
            var select = (UserDataForCardList)item;
            // Picking the current leader again returns eFalse and changes nothing.
            if (select.roleData != leaderRd)
            {   //删掉旧的  增加新的
                // A role that was a deputy has its old team removed first, so it doesn't end up in
                // two teams.
                if (oldDeputyRd.ContainsKey(select.roleData))
                {
                    Logic.UData.BattleData.GetInstance().RemoveBattleTeam(oldDeputyRd[select.roleData], curStage);
                }
                // The chosen role becomes team 1, replacing the role that was in the clicked slot.
                Logic.UData.BattleData.GetInstance().AddNewBattleTeam(select.roleData, curSelectedRd.roleData, 1, curStage.mCurFormId, curStage);

                // The role list closes before the slot buttons are redrawn.
                GUIFrameMgrFactory.GetInstance().BackFrame();
                UpdateBtn();
            }
            else
            {
                return RoleListFrame.ESelectState.eFalse;
            }
            return RoleListFrame.ESelectState.eTrue;
        }

        /// <summary>
        /// 出战列表点击事件  选择终点
        /// </summary>
        protected virtual void OnSelectFinnsh(List<GridContentUserData> selected)
        {
            // Every old deputy team is removed before the selection is re-added, so the final
            // numbering depends only on the selection order.
            foreach (var rd in oldDeputyRd)
            {//先干掉旧的联军号码
                Logic.UData.BattleData.GetInstance().RemoveBattleTeam(rd.Value, curStage);
            }
            // Pre-increment gives the first deputy number 2; for example, a selection of [leader,
            // A, B] gives A team 2 and B team 3, with the leader skipped.
            int dep = 1;
            foreach (var select in selected)
            {
                var udCard = (UserDataForCardList)select;
                if (udCard.roleData == leaderRd)
                {
                    continue;
                }
                Logic.UData.BattleData.GetInstance().AddNewBattleTeam(udCard.roleData, null, ++dep, curStage.mCurFormId, curStage);   // 新增联军号码
            }

            // Clearing the map stops a second finish, without reopening the list, from removing
            // teams again.
            oldDeputyRd.Clear();

            //更新界面显示                               
            UpdateBtn();
        }


        /// <summary>
        /// 选择坦克数量超出的回调   
        /// </summary>
        private bool OnOverMaxNumSelected_Only(int max)
        {
            // Returns false like OnOverMaxNumSelected, but only logs, with no tip, for the
            // leader-only list.
            Logger.LogWarning("battle only selected card over max!  : " + max);
            return false;
        }

        /// <summary>
        /// 选择坦克数量超出的回调   已选满  便多点了
        /// </summary>
        private bool OnOverMaxNumSelected(int max)
        {
            Logger.LogWarning("battle selected card over max!  : " + max);
            MessageBox.Show(Logic.UData.Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eSeltectedBattleCardOverMax), EMsgBoxType.eTips);
            return false;

        }
        #endregion

        /// <summary>
        /// 退出战斗准备界面并保存当前界面
        /// </summary>
        public virtual void SaveForm()
        {
            // Saves player A's current formation through the stage; curStage must be set.
            curStage.SaveCurForm(EPlayerSide.ePlayerA, true);
        }
    }
}
