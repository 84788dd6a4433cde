/*
 * Shows the details of one PvP stage, which either the player or another player occupies, and
 * handles the gather, attack, refresh and quit-occupation actions for it. OnLoadAsset picks one of
 * two prefabs from the stage's occupation status and records the choice in type. OnLoadUIFinished
 * then makes that prefab the frame root. OnActive hooks the handlers into shared GUIEventMgr slots
 * and event 0x220, then fills the view through OnShow; OnDeactive removes the same handlers.
 * stageListData is read by every handler, so it has to hold the stage before OnLoadAsset runs.
 */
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
using SimpleJson;
using System;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// One frame instance serves both occupation states, but the root it loads fits only the state
    /// seen at load time.
    /// </summary>
    public class PvpStageInfoFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Public so the opener can fill it. ShowChangeFormation passes this same object on to
        /// ChangeFormFrame.
        /// </summary>
        public StageListData stageListData = new StageListData();
        /// <summary>
        /// Stays -1 until OnLoadAsset sets it: 1 for the own-occupied prefab, 2 for the enemy
        /// prefab. OnShow compares it with the current status and closes the frame when they no
        /// longer match.
        /// </summary>
        private int type = -1;

        public PvpStageInfoFrame(int id) : base(id)
        {
        }

        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            // The Android back button goes through the same close path as the close-panel event.
            this.OnFrame_Close(null, null, string.Empty);
        }

        private void OnClickBtn_RefreshPvpStage(GameObject go, UnityEngine.Object obj, string command)
        {
            int num = 0;
            // The price in the confirmation text is read back from the refresh button label that
            // OnShow filled, so it matches what the player saw.
            string str = base.GetRoot().transform.Find("Button/Refresh_button/Gold_Num").gameObject.GetComponent<UILabel>().text;
            EMoneyType type;
            // Only the money type is used here. It picks the currency word and whether the box is
            // flagged as needing diamonds.
            Formula_cs.GetPvpStageRefreshMoney(this.stageListData, out num, out type);
            string text = string.Empty;
            bool isDiamondNecessary = false;
            if (type == EMoneyType.eGold)
            {
                text = MLangMgr.Inst().GetText(0x2329);
            }
            else
            {
                text = MLangMgr.Inst().GetText(0x232a);
                isDiamondNecessary = true;
            }
            // The two texts take the currency word and the price in opposite argument orders.
            string msg = MLangMgr.Inst().GetTextById(0xde565, new string[] { text, str });
            string str3 = MLangMgr.Inst().GetTextById(0xde52e, new string[] { str, text });
            // The refresh request is sent only if the player confirms. The stage id is read from
            // stageListData when the callback runs, not when the box opens.
            UICommonUtil.ShowMessageBoxJP(msg, str3, delegate {
                CardHandler.RefreshPvpStage(this.stageListData.pvpStageListData.stage_id);
            }, isDiamondNecessary);
        }

        private void OnClickBtn_SelectMap2home(GameObject go, UnityEngine.Object obj, string command)
        {
            StageHome.GetInstance().ShowMap2Home();
        }

        private void OnFrame_Close(GameObject go, UnityEngine.Object obj, string command)
        {
            // The arguments are ignored, so the back button and OnShow can call this with nulls.
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }

        public override void OnActive()
        {
            base.OnActive();
            // Delegate.Combine appends to the static slot and keeps other subscribers. Each
            // handler added here needs the matching Delegate.Remove in OnDeactive. A second
            // OnActive without OnDeactive in between would add it twice.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectMapPlay] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectMapPlay], new GUIEventMgr.EventFunction(this.OnSelectMapPlay));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectMap2home] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectMap2home], new GUIEventMgr.EventFunction(this.OnClickBtn_SelectMap2home));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eRefreshPvpStage] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eRefreshPvpStage], new GUIEventMgr.EventFunction(this.OnClickBtn_RefreshPvpStage));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectMapInfoPanelClose] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectMapInfoPanelClose], new GUIEventMgr.EventFunction(this.OnFrame_Close));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eQuitOccupy] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eQuitOccupy], new GUIEventMgr.EventFunction(this.OnQuitOccupy));
            // Data-change event 0x220 re-runs OnShow, so the view follows updates to the stage.
            IEventFactory.GetInstance().RegisterEvent(0x220, new Void_EventDataBase(this.OnPvpStageDataChanged));
            // If the prefab has not finished loading, the root is still null and OnShow draws
            // nothing; the view is filled later by OnShow calls, such as those from event 0x220.
            this.OnShow();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            // A new delegate on the same instance and method compares equal, so Delegate.Remove
            // finds and drops the one added in OnActive.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectMapPlay] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectMapPlay], new GUIEventMgr.EventFunction(this.OnSelectMapPlay));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectMap2home] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectMap2home], new GUIEventMgr.EventFunction(this.OnClickBtn_SelectMap2home));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eRefreshPvpStage] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eRefreshPvpStage], new GUIEventMgr.EventFunction(this.OnClickBtn_RefreshPvpStage));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectMapInfoPanelClose] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectMapInfoPanelClose], new GUIEventMgr.EventFunction(this.OnFrame_Close));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eQuitOccupy] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eQuitOccupy], new GUIEventMgr.EventFunction(this.OnQuitOccupy));
            IEventFactory.GetInstance().UnregisterEvent(0x220, new Void_EventDataBase(this.OnPvpStageDataChanged));
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            string str = string.Empty;
            // For an unknown status the assert fires, str stays empty, no load starts, and type
            // keeps its earlier value.
            switch (((EPvpOccupyStatus) this.stageListData.pvpStageListData.status))
            {
                case EPvpOccupyStatus.eOurOccupied:
                    this.type = 1;
                    str = "UI/Prefab/Layer_Background/PvP_GameLevelInfo_Self.prefab";
                    break;

                case EPvpOccupyStatus.eOtherOccupied:
                    this.type = 2;
                    str = "UI/Prefab/Layer_Background/PvP_GameLevelInfo_Enemy.prefab";
                    break;

                default:
                    Logger.Assert(false, "error! unknown data pvp_stage_list_data.status = " + this.stageListData.pvpStageListData.status.ToString());
                    break;
            }
            if (!string.IsNullOrEmpty(str))
            {
                // The callback is given by name as a string, so renaming OnLoadUIFinished would
                // break the load callback without a compile error.
                IResFact.Inst().LoadAssetAsync(str, this, "OnLoadUIFinished", true, ELoadAsyncChannel.LowerPriority);
            }
        }

        private void OnLoadUIFinished(string name, AssetRef asset)
        {
            GameObject root = base.InstantiateFrame(asset.Asset);
            // The reference is taken after the frame object is instantiated from the asset.
            asset.AddRef();
            base.SetRoot(root);
        }

        private void OnPvpStageDataChanged(EventDataBase data)
        {
            this.OnShow();
        }

        private void OnQuitOccupy(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // A stage_id of 0 is treated the same as missing data: a warning is logged and no
            // request is sent.
            if (this.stageListData == null || this.stageListData.pvpStageListData.stage_id == 0)
            {
                Logger.LogWarning("Error:stageListData is null");
            }
            else
            {
                // The request carries stageInfoData.id, while the guard above checks
                // pvpStageListData.stage_id.
                CTSevacuateOccupationalStage request = new CTSevacuateOccupationalStage {
                    StageID = this.stageListData.stageInfoData.id
                };
                // The screen is blocked before sending. The response callback unblocks first
                // thing, so both the success and the error branch release it.
                UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
                SocketClient.ShareInstance().SendMsg(request, delegate (JsonObject jd) {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    STCevacuateOccupationalStage stage = new STCevacuateOccupationalStage();
                    stage.Parse(jd);
                    if (stage.code == ErrorCode.OK)
                    {
                        // On success the returned PvpStage is stored locally and the frame is
                        // closed. Any other code is dispatched as a "nethint" event.
                        LocalUserData.GetInstance().NetPvpstage(stage.PvpStage);
                        GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
                    }
                    else
                    {
                        EventSystem.Instance().DispatchEvent("nethint", stage.code);
                    }
                });
            }
        }

        private void OnSelectMapPlay(GameObject go, UnityEngine.Object obj, string command)
        {
            // The own-occupied path gathers. The enemy-occupied path either starts an attack or
            // explains why the player cannot.
            switch (((EPvpOccupyStatus) this.stageListData.pvpStageListData.status))
            {
                case EPvpOccupyStatus.eOurOccupied:
                    // After the break, map_id is set to 0x13 at the end of the method.
                    MapHandler.GatherStage(this.stageListData);
                    break;

                case EPvpOccupyStatus.eOtherOccupied:
                    // The occupy count is compared with the VIP limit. With 2 occupied and a limit
                    // of 3 the attack goes ahead; with 3 of 3 it falls through to the VIP
                    // messages.
                    if (IGameMapFactory.GetInstance().GetMineOccupyCount() < UData.VIPData.GetInstance().GetMaxMineCount())
                    {
                        // Config row 1 supplies the formation type. Without that row the method
                        // returns before any formation is set.
                        mine_config_info.mine_config_info_data dataById = mine_config_info.GetDataById(1);
                        if (dataById == null)
                        {
                            Logger.LogWarning("Error:mineData is null; mine_config_info.mine_config_info_data not id;id=1");
                            return;
                        }
                        LocalUserData.GetInstance().curFormationtype = (FormationType) dataById.mine_atk_from;
                        // ShowChangeFormation is passed as the callback that opens the formation
                        // screen.
                        Formula_cs.IsFirstOpenFormation(FormationType.ePvpAct, new Void_Void(this.ShowChangeFormation));
                        break;
                    }
                    // A player already at the top VIP level gets only a tip. Anyone else is
                    // offered the pay frame, which opens if they press OK.
                    if (LocalUserData.GetInstance().userListData.vip == VIPData.GetInstance().MaxVip)
                    {
                        MessageBox.Show(MLangMgr.Inst().GetText(0xde5b7), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                    }
                    else
                    {
                        MessageBox.Show(MLangMgr.Inst().GetText(0x112b8), EMsgBoxType.eOkAndCancelBtn, delegate {
                            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePayFrame, true, null);
                        }, null, string.Empty, string.Empty, false);
                    }
                    // Both message branches return here, so map_id below is not changed for them.
                    return;

                default:
                    Logger.Assert(false, "unknow data pvp_stage_list_data.status = " + this.stageListData.pvpStageListData.status.ToString());
                    break;
            }
            // Reached after gathering, after the formation path, and after the default assert.
            this.stageListData.stageInfoData.map_id = 0x13;
        }

        private void OnShow()
        {
            // Nothing is drawn until the root exists, which is before the asset load or when the
            // load never started.
            if (this.stageListData != null)
            {
                GameObject root = base.GetRoot();
                if (null != root)
                {
                    UILabel component = null;
                    // Looked up once and passed to both ShowStageProductInfo calls.
                    UILabel component3 = root.transform.FindChild("Award/pipe2/attack_txt4").GetComponent<UILabel>();
                    switch (((EPvpOccupyStatus) this.stageListData.pvpStageListData.status))
                    {
                        case EPvpOccupyStatus.eOurOccupied:
                        {
                            // The status turned into own-occupied while the enemy prefab is
                            // loaded. The frame closes instead of drawing into the wrong layout.
                            if (this.type == 2)
                            {
                                this.OnFrame_Close(null, null, string.Empty);
                                return;
                            }
                            Transform transform = root.transform.FindChild("PlayerInfo");
                            // The player name and the defense-formation force are written only
                            // when the PlayerInfo child exists.
                            if (null != transform)
                            {
                                UILabel label2 = transform.FindChild("name").GetComponent<UILabel>();
                                label2.text = LocalUserData.GetInstance().userListData.user_name;
                                component = transform.FindChild("Fight_Num").GetComponent("UILabel") as UILabel;
                                component.text = LocalUserData.GetInstance().GetPlayerShowForce(FormationType.ePvpDef).ToString();
                            }
                            UILabel capacity = root.transform.FindChild("Award/pipe1/attack_txt2").GetComponent<UILabel>();
                            UISlider curCapSlider = root.transform.FindChild("Award/pipe1/Progress Bar").GetComponent<UISlider>();
                            // The pipe display is drawn here without the currency icons. The
                            // shared call after the switch draws it again with the icons.
                            this.ShowStageProductInfo(this.stageListData, curCapSlider, capacity, null, null, component3);
                            string playerHeadIcon = UtilForFrame.GetPlayerHeadIcon();
                            UITextureWrap wrap = root.transform.Find("PlayerInfo/Army").GetComponent("UITextureWrap") as UITextureWrap;
                            wrap.textureFileName = playerHeadIcon;
                            break;
                        }
                        case EPvpOccupyStatus.eOtherOccupied:
                        {
                            // The reverse mismatch: the own prefab is loaded but another player
                            // now holds the stage, so the frame closes.
                            if (this.type == 1)
                            {
                                this.OnFrame_Close(null, null, string.Empty);
                                return;
                            }
                            else
                            {
                                int num = 0;
                                EMoneyType type = EMoneyType.eNone;
                                UILabel label3 = root.transform.Find("EnemyInfo/name").GetComponent<UILabel>();
                                label3.text = this.stageListData.pvpStageListData.s_player_name;
                                component = root.transform.Find("EnemyInfo/Fight_Num").GetComponent("UILabel") as UILabel;
                                component.text = this.stageListData.pvpStageListData.player_force.ToString();
                                UITextureWrap wrap2 = root.transform.Find("EnemyInfo/Icon/Army").GetComponent("UITextureWrap") as UITextureWrap;
                                RoleData data2 = Formula_cs.GetRoleDataByCardId(this.stageListData.pvpStageListData.player_role_id);
                                // Without role data the enemy head icon and the quality texture
                                // are left unchanged.
                                if (data2 != null)
                                {
                                    wrap2.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(data2.roleHeroInfo.icon_name, UtilForFrame.EHeadIconSize.eLarge);
                                    root.GetComponent<EquipUnderHandler>().SetTexture(data2.cardListData.quality);
                                }
                                // num is the raid reward and type its currency.
                                Formula_cs.GetPvpStageCanBeRaid(this.stageListData, out num, out type);
                                bool flag = Formula_cs.DoubleOpening(24);
                                int num2 = !flag ? 1 : 2;
                                // While DoubleOpening(24) holds, the reward is doubled, for
                                // example 150 becomes 300. The Double marker is shown to match.
                                num *= num2;
                                UISprite sprite = root.transform.Find("Award/ExpAndGold/Gold_Icon").gameObject.GetComponent<UISprite>();
                                sprite.spriteName = UICommonUtil.GetMoneyIconName(type);
                                component = root.transform.Find("Award/ExpAndGold/Gold_Num").GetComponent(typeof(UILabel)) as UILabel;
                                // The shown amount is the doubled value after
                                // Indulge.ChangeWithIndulge, cast to int.
                                component.text = ((int) Welvavex.Logic.UData.Indulge.GetInstance().ChangeWithIndulge(num)).ToString();
                                GetRoot().transform.Find("Award/ExpAndGold/Double").gameObject.SetActive(flag);
                                Transform transform3 = root.transform.Find("Button/Refresh_button");
                                component = root.transform.Find("Button/Refresh_button/Gold_Num").GetComponent(typeof(UILabel)) as UILabel;
                                sprite = root.transform.Find("Button/Refresh_button/Gold_Icon").GetComponent(typeof(UISprite)) as UISprite;
                                // The refresh button is shown only when a refresh price can be
                                // computed. The label filled here is what
                                // OnClickBtn_RefreshPvpStage later reads back as the price.
                                if (Formula_cs.GetPvpStageRefreshMoney(this.stageListData, out num, out type) == ELogicErrorCode.eSucceed)
                                {
                                    if (null != transform3)
                                    {
                                        transform3.gameObject.SetActive(true);
                                    }
                                    component.text = num.ToString();
                                    sprite.spriteName = UICommonUtil.GetMoneyIconName(type);
                                }
                                else if (null != transform3)
                                {
                                    transform3.gameObject.SetActive(false);
                                }
                            }
                            break;
                        }
                    }
                    // The stage title and the product info below are set in both states.
                    UILabel label5 = root.transform.Find("background/Tittle_Name").GetComponent("UILabel") as UILabel;
                    label5.text = MLangMgr.Inst().GetText(this.stageListData.stageInfoData.name);
                    UILabel capacitySpan = root.transform.Find("Award/pipe1/attack_txt2").GetComponent("UILabel") as UILabel;
                    UISlider slider = root.transform.FindChild("Award/pipe1/Progress Bar").gameObject.GetComponent<UISlider>();
                    Transform transform5 = root.transform.FindChild("Award/pipe2/icon_gold/Sprite");
                    // A null sprite is passed when an icon child is absent, so
                    // ShowStageProductInfo gets null rather than a failed lookup.
                    UISprite unitGoldIcon = (null != transform5) ? transform5.GetComponent<UISprite>() : null;
                    transform5 = root.transform.FindChild("Award/pipe2/icon_diamond/Sprite");
                    UISprite unitDiamondIcon = (null != transform5) ? transform5.GetComponent<UISprite>() : null;
                    this.ShowStageProductInfo(this.stageListData, slider, capacitySpan, unitGoldIcon, unitDiamondIcon, component3);
                }
            }
        }

        /// <summary>
        /// Hands this stage to the formation screen, then opens that screen.
        /// </summary>
        private void ShowChangeFormation()
        {
            ChangeFormFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eChangeFormArmy) as ChangeFormFrame;
            // If the frame does not exist yet, the forward still happens, but without
            // stageListData set on it.
            if (frame != null)
            {
                frame.stageListData = this.stageListData;
            }
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eChangeFormArmy, true, null);
        }

        /// <summary>
        /// A thin wrapper around UICommonUtil.ShowPvpStageProductInfo that always passes true for
        /// the last argument.
        /// </summary>
        private void ShowStageProductInfo(StageListData stageListData, UISlider curCapSlider, UILabel capacity, UISprite iconGold, UISprite iconDiamond, UILabel unit)
        {
            UICommonUtil.ShowPvpStageProductInfo(stageListData, curCapSlider, capacity, iconGold, iconDiamond, unit, true);
        }
    }
}
