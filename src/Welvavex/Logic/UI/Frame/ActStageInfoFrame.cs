/*
 * Shows the detail dialog for one activity stage and hands off to the formation screen when the
 * player presses play. A caller sets stageListData and ActivityId before the frame activates.
 * OnActive then registers the play and close handlers, fills the dialog from the stage record
 * through OnShowDialog and ShowAwardItem, copies both values into actStageInfoData, and picks a
 * header texture from the activity type. Play later reads actStageInfoData, so it depends on
 * OnActive having run first. The prefab is loaded synchronously in OnLoadAsset, and its asset
 * reference is held until OnRelease.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;

using Welvavex.Logic.Util;
using ZensaRix.Time;
using ZensaRix.MLan;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using ZensaRix.NetWork;
using ZensaRix.Event;
using ZensaRix.Db;
using static ZensaRix.Db.act_form_info;
using static ZensaRix.Db.pve_form_info;
using static ZensaRix.Db.all_cards_info;
using Welvavex.Logic.UData;

using SimpleJson;
namespace Welvavex.Logic.UI.Frame
{
    public class ActStageInfoFrame : GUIFrameDefaultImpl
    {

        /// <summary>
        /// Copy of ActivityId and stageListData made in OnActive; Play reads the stage's act_form
        /// from here rather than from stageListData.
        /// </summary>
        private ActStageInfoData actStageInfoData = new ActStageInfoData();
        /// <summary>
        /// Must be set by the caller before activation; OnShowDialog draws nothing while it is
        /// null, and Play reads the same stage through actStageInfoData.
        /// </summary>
        public StageActivityInfo stageListData;

        /// <summary>
        /// Number of drop slots in the prefab (Award/drop/drop1 to drop4); ShowAwardItem fills at
        /// most this many.
        /// </summary>
        public int MAX_DROP_ITEM_SHOW = 4;
        /// <summary>
        /// Exclusive upper bound on the reward_itemN suffix scanned by reflection, so with 10 the
        /// fields reward_item1 through reward_item9 are read.
        /// </summary>
        public int MAX_DROP_ITEM_ALL = 10;
        /// <summary>
        /// Reward id that is treated like an empty slot and skipped when drops are collected.
        /// </summary>
        public int NOT_USE_ID = 999999;
        /// <summary>
        /// Number of enemy slots in the prefab, Enemy/enemy_army/army1 to army5.
        /// </summary>
        public int MAX_SHOW_HERO = 5;
        public int curStageId = -1;
        public int curMapId = -1;
        /// <summary>
        /// Key into the player's activity data: it chooses the header texture, looks up the attempt
        /// limit and is passed on to the formation frame.
        /// </summary>
        public int ActivityId = -1;
        /// <summary>
        /// Distinct drop item ids in field order, cleared and rebuilt on each OnShowDialog.
        /// </summary>
        private List<int> rewards = new List<int>();

        public ActStageInfoFrame(int id)
            : base(id)
        {

        }

        /// <summary>
        /// Reference to the loaded prefab, counted up with AddRef after instantiation and given
        /// back once in OnRelease.
        /// </summary>
        private AssetRef assetRef = null;

        /// <summary>
        /// Child path of the header texture whose file name OnActive swaps.
        /// </summary>
        private string backgroundPath = "background/window/topPic";
        private string normalPic = "UI/Textures/Activity/gui_call06";
        /// <summary>
        /// Texture used for activity type 3; every other type gets normalPic.
        /// </summary>
        private string soldierPic = "UI/Textures/Activity/GUI_10";
        public override bool IsNeedShowBg()
        {
            return true;
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            // Loads the prefab synchronously and builds the frame at once, passing an empty name
            // because OnLoadUIFinished does not use it.
            this.OnLoadUIFinished(string.Empty, IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/PvE_GameLevelInfo.prefab"));
        }

        private void OnLoadUIFinished(string name, AssetRef asset)
        {
            assetRef = asset;
            GameObject go = this.InstantiateFrame(assetRef.Asset);

            // The extra reference keeps the prefab asset alive while the instance exists;
            // OnRelease gives it back.
            assetRef.AddRef();
            this.SetRoot(go);
        }

        public override void OnRelease()
        {
            base.OnRelease();
            if (null != assetRef)
            {
                assetRef.Release();
                // Cleared so that a second OnRelease does not release the asset twice.
                assetRef = null;
            }
        }

        public override void OnActive()
        {
            base.OnActive();

            // Both registrations are undone in OnDeactive with the same delegates, so handlers do
            // not pile up over repeated activations.
            GUIEventMgr.RegisteEvent(GUIFrameEventID.eActStageInfoPlay, Play);
            GUIEventMgr.RegisteEvent(GUIFrameEventID.eSelectMapInfoPanelClose, OnPveInfoPanelClose);

            // Drawn before actStageInfoData is updated, which is harmless because OnShowDialog
            // reads stageListData and ActivityId directly.
            OnShowDialog();

            actStageInfoData.ActivityId = this.ActivityId;
            actStageInfoData.stageListData = stageListData;

            // Activity type 3 gets soldierPic as its header texture, and any other type gets
            // normalPic.
            int actType = LocalUserData.GetInstance().GameActInstance.ActivityDataDic[actStageInfoData.ActivityId].info.act_type;

            if (actType == 3)
            {
                GetRoot().transform.Find(backgroundPath).GetComponent<UITextureWrap>().textureFileName = soldierPic;
            }
            else
            {
                GetRoot().transform.Find(backgroundPath).GetComponent<UITextureWrap>().textureFileName = normalPic;
            }
        }


        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.UnRegisteEvent(GUIFrameEventID.eActStageInfoPlay, Play);
            GUIEventMgr.UnRegisteEvent(GUIFrameEventID.eSelectMapInfoPanelClose, OnPveInfoPanelClose);
        }


        /// <summary>
        /// Handler for eActStageInfoPlay. It sets the global formation type from the stage's
        /// act_form, then hands Formula_cs.IsFirstOpenFormation a callback that passes this stage
        /// and activity to the formation frame and forwards to it.
        /// </summary>
        private void Play(GameObject go, System.Object obj, string command)
        {
            LocalUserData.GetInstance().curFormationtype = (Welvavex.Logic.UData.FormationType)actStageInfoData.stageListData.stageInfoData.act_form;
            Formula_cs.IsFirstOpenFormation(LocalUserData.GetInstance().curFormationtype, () => 
            {
                ChangeFormFrame changeFormFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eChangeFormArmy) as ChangeFormFrame;
                // If the frame is missing or of another type, the fields stay unset but the
                // forward still happens.
                if (null != changeFormFrame)
                {
                    changeFormFrame.stageActivityData = this.stageListData;
                    changeFormFrame.ActivityId = this.ActivityId;
                }
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eChangeFormArmy);
            });
        }

        /// <summary>
        ///关闭副本兑换框
        /// </summary>
        private void OnPveInfoPanelClose(GameObject go, System.Object obj, string command)
        {
            // Both the close event and the Android back button leave through here, returning to
            // the previous frame in the manager.
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        private void OnBattleStart()
        {
            BattleData.GetInstance().mMapString = stageListData.stageInfoData.s_map_file;
            BattleData.GetInstance().mdirection = stageListData.stageInfoData.direction;
            BattleData.GetInstance().CurStageMapID = 0;//发包前经过处理的ID
            BattleData.GetInstance().stageType = Welvavex.Logic.UData.ELevelType.ePveActivity;
            BattleData.GetInstance().StageID = this.stageListData.stageInfoData.stage_id;
            BattleData.GetInstance().ActivityID = this.ActivityId;
            BattleData.GetInstance().goalType = (EGoal)(stageListData.stageInfoData.goal);
            BattleData.GetInstance().newExp = 0;
            BattleData.GetInstance().newGold = 0;

            //发送战斗开始数据
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSactivityStageStart stsPveStart = new CTSactivityStageStart();
            stsPveStart.StageID = stageListData.stageInfoData.stage_id;
            stsPveStart.ReinforceID = "0";
            SocketClient.ShareInstance().SendMsg(stsPveStart, (jd) =>
            {
                STCactivityStageStart stcPveStart = new STCactivityStageStart();
                stcPveStart.Parse(jd);
                if (ErrorCode.OK == stcPveStart.code)
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    LocalUserData.GetInstance().UpDataFormData(stcPveStart.Forms);
                    if (null != stcPveStart.Rewards)
                    {
                        BattleData.GetInstance().SetDropItem_BeforeBattle(stcPveStart.Rewards.items);
                    }

                    EventSystem.Instance().DispatchEvent("battle", null);
                }
                else
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    EventSystem.Instance().DispatchEvent("nethint", stcPveStart.code);
                }
            });
        }


        #region 界面
        /// <summary>
        /// Fills every label and icon of the dialog from stageListData, and does nothing when
        /// stageListData is unset or the root has not been built yet.
        /// </summary>
        protected virtual void OnShowDialog()
        {
            if (null == this.stageListData)
            {
                return;
            }
            GameObject go = base.GetRoot();
            if (null == go)
            {
                return;
            }
            UILabel label = go.transform.Find("background/Tittle_Name").GetComponent("UILabel") as UILabel;
            label.text = MLangMgr.Inst().GetText(this.stageListData.stageInfoData.name);
            label = go.transform.Find("background/GameNote").GetComponent("UILabel") as UILabel;
            label.text = MLangMgr.Inst().GetText(this.stageListData.stageInfoData.description);
            label = go.transform.Find("Award/Gold_Num").GetComponent("UILabel") as UILabel;
            // Gold and exp pass through Indulge.ChangeWithIndulge and are then cast to int, which
            // drops any fraction, so 12.7 shows as 12.
            label.text = ((int)Indulge.GetInstance().ChangeWithIndulge(this.stageListData.stageInfoData.reward_gold)).ToString();
            label = go.transform.Find("Award/Exp_Num").GetComponent("UILabel") as UILabel;
            label.text = ((int)Indulge.GetInstance().ChangeWithIndulge(this.stageListData.stageInfoData.reward_exp)).ToString();

            // Cleared before ShowAwardItem appends to it, so ids from an earlier activation do not
            // carry over.
            rewards.Clear();
            Logger.LogWarning("stageListData.stageInfoData.reward_item : " + stageListData.stageInfoData.reward_item1.ToString());
            ShowAwardItem(GetRoot());

            label = go.transform.Find("Game_Info/Fight_Num2").GetComponent("UILabel") as UILabel;
            // Enemy power is rounded up with precision 2; the field is passed by ref, so RoundUp
            // can also change the stored enemy_power.
            label.text = MathUtil.RoundUp(ref this.stageListData.stageInfoData.enemy_power, 2).ToString();
            //计算消耗体力
            label = go.transform.FindChild("Vitality/Vitality_Num").GetComponent(typeof(UILabel)) as UILabel;
            label.text = this.stageListData.stageInfoData.energy.ToString();
            
            label = go.transform.FindChild("Award/FightTimeNum").GetComponent(typeof(UILabel)) as UILabel;
            int iFightNumMax = -1;
            int iFightNumLeft = -1;
            // Both values start at -1. If the max is still -1 after the lookup, the counter and
            // its caption are hidden; otherwise the label reads left / max, for example 3 / 5.
            LocalUserData.GetInstance().GameActInstance.GetActLimitById(this.ActivityId, out iFightNumMax, out iFightNumLeft);
            if (iFightNumMax == -1)
            {
                go.transform.FindChild("Award/FightTimeNum").gameObject.SetActive(false);
                go.transform.FindChild("Award/FightTime").gameObject.SetActive(false);
            }
            else
            {
                go.transform.FindChild("Award/FightTimeNum").gameObject.SetActive(true);
                go.transform.FindChild("Award/FightTime").gameObject.SetActive(true);
                label.text = iFightNumLeft.ToString() + " / " + iFightNumMax.ToString();
            }
            // Stars and every quick-fight widget are always hidden on this dialog.
            GameObject starRootGo = go.transform.FindChild("Star").gameObject;
            starRootGo.SetActive(false);
            SetActiveObj(false);

            // Enemy formation rows for the stage's form_id, sorted by ascending show_type so that
            // lower types fill the first slots.
            List<act_form_info_data> form_list = Formula_cs.GetActFormInfoByActId(this.stageListData.stageInfoData.form_id);

            /*
             * 按showtype排序
             */
            form_list.Sort(SortPveFormDataByShowType);

            //默认都隐藏Boss图标
            for (int i = 1; i <= MAX_SHOW_HERO; i++)
            {
                // Every boss marker is reset to hidden first, so a marker from an earlier showing
                // cannot stay on a slot that now holds a non-boss.
                GameObject bossIconGo = go.transform.FindChild("Enemy" + "/enemy_army" + "/army" + i + "/boss").gameObject;
                bossIconGo.SetActive(false);
            }
            int index = 1;
            for (int i = 0, cnt = form_list.Count; i < cnt; i++)
            {
                // Slots fill in order from army1 upward, and filling stops once MAX_SHOW_HERO
                // slots are used.
                if (index > MAX_SHOW_HERO)
                {
                    break;
                }

                pve_form_info_data form = Formula_cs.GetPveFormByActFormInfo(form_list[i]);
                // Rows with a show_type of 0 or less are not displayed and do not use up a slot.
                if (0 >= form.show_type)
                {
                    continue;
                }
                GameObject bossIconGo = go.transform.FindChild("Enemy" + "/enemy_army" + "/army" + index + "/boss").gameObject;
                // Show types 2 and 5 mark a boss: the marker is turned on and the card is scaled
                // to 1.2.
                if (form.show_type == 2 || form.show_type == 5)
                {
                    bossIconGo.SetActive(true);
                }
                GameObject parentItemGo = go.transform.FindChild("Enemy" + "/enemy_army" + "/army" + index).gameObject;
                // A row whose hero_id is 0 still uses up a slot but gets no card.
                if (0 != form.hero_id)
                {
                    // The component on the slot is optional, and AdjustY runs only when it exists.
                    AdjustYMonoHandler adjustHandler = parentItemGo.GetComponent<AdjustYMonoHandler>();
                    if (null != adjustHandler)
                    {
                        adjustHandler.AdjustY();
                    }
                    GameObject itemGo = UICommonUtil.MakeHeroCard(form, parentItemGo);
                    itemGo.transform.localScale = Vector3.one;
                    if (form.show_type == 2 || form.show_type == 5)
                    {
                        itemGo.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    }
                    itemGo.transform.FindChild("Label").gameObject.SetActive(false);
                }
                index++;
            }

        }

        /// <summary>
        /// Collects up to nine reward ids from the stage record by reflection and draws icons for
        /// the first MAX_DROP_ITEM_SHOW of them. For example, reward_item1 to 4 set to 101, 0, 101,
        /// 999999 give rewards = [101], so a single icon is drawn in drop1.
        /// </summary>
        protected virtual void ShowAwardItem(GameObject rootGo)
        {
            Type type = stageListData.stageInfoData.GetType();
            string fieldName = "reward_item";
            int itemId = 0;
            for (int j = 1; j < MAX_DROP_ITEM_ALL; j++)
            {
                // Field names are built as reward_item plus the index, and a missing field is
                // skipped. The value is unboxed to int, so each field found must be an int.
                FieldInfo field = type.GetField(fieldName + string.Empty + j.ToString());
                if (field == null)
                {
                    continue;
                }
                itemId = (int)field.GetValue(stageListData.stageInfoData);
                if (itemId <= 0 || itemId == NOT_USE_ID)
                {
                    continue;
                }
                // Duplicates are dropped, and first-seen order is kept.
                if (!rewards.Contains(itemId))
                {
                    rewards.Add(itemId);
                }
            }

            int showCount = 1;
            // Runs over min(MAX_DROP_ITEM_SHOW, rewards.Count) ids; i is 1-based, so rewards[i -
            // 1] is the current id.
            for (int i = 1, cnt = (MAX_DROP_ITEM_SHOW > rewards.Count ? rewards.Count : MAX_DROP_ITEM_SHOW); i <= cnt; i++)
            {
                int id = rewards[i - 1];
                if (id <= 0)
                {
                    continue;
                }
                Logger.LogWarning("itemId : " + id.ToString());
                // showCount, not i, picks the slot, and it advances only after an icon request. An
                // id of type eNone therefore leaves its slot to the next id, but it still counts
                // toward the limit.
                GameObject iconRootGo = rootGo.transform.FindChild("Award/drop" + "/drop" + showCount).gameObject;
                EItemType type_e = Formula_cs.GetItemType(id);
                if (type_e == EItemType.eNone)
                {
                    continue;
                }
                // GetItemDataByID receives one callback per item category. The first gets an
                // all_cards_info_data and draws a hero, soul or soldier card by card_type, and
                // other card_type values draw nothing. Each icon that gets built has its Label
                // child hidden.
                Formula_cs.GetItemDataByID(id, (obj) =>
                {
                    all_cards_info_data data = (all_cards_info_data)obj;
                    switch (data.card_type)
                    {
                        case 1:
                            GameObject heroCardGo = UICommonUtil.MakeHeroCard(data, iconRootGo);
                            heroCardGo.transform.FindChild("Label").gameObject.SetActive(false);
                            break;
                        case 2:
                            GameObject soulCardGo = UICommonUtil.MakeSoulCard(data, 0, iconRootGo, true);
                            soulCardGo.transform.FindChild("Label").gameObject.SetActive(false);
                            break;
                        case 3:
                            GameObject soldierCardGo = UICommonUtil.MakeSoldierCard(data, 0, iconRootGo);
                            soldierCardGo.transform.FindChild("Label").gameObject.SetActive(false);
                            break;
                    }
                }, (obj) =>
                {
                    itemInfo buffInfo = new itemInfo();
                    buffInfo.item_id = rewards[i - 1];
                    buffInfo.num = 0;
                    buffInfo.type = 5;
                    GameObject equipIconGo = UICommonUtil.MakeEquipCardSquare(buffInfo, iconRootGo);
                    equipIconGo.transform.FindChild("Label").gameObject.SetActive(false);
                },(obj) =>
                {
                    GameObject runerIconGo = UICommonUtil.MakeRuneSquareCard(rewards[i - 1], 0, iconRootGo);
                    runerIconGo.transform.FindChild("Label").gameObject.SetActive(false);
                }, (obj) =>
                {
                    itemInfo buffInfo = new itemInfo();
                    buffInfo.item_id = rewards[i - 1];
                    buffInfo.num = 0;
                    buffInfo.type = 5;
                    GameObject equipFragIconGo = UICommonUtil.MakeEquipFragSquare(buffInfo, iconRootGo);
                    equipFragIconGo.transform.FindChild("Label").gameObject.SetActive(false);
                }, (obj) =>
                {
                    itemInfo buffInfo = new itemInfo();
                    buffInfo.item_id = rewards[i - 1];
                    buffInfo.num = 0;
                    buffInfo.type = 7;
                    GameObject soulItemIconGo = UICommonUtil.MakeItemSquare(buffInfo, iconRootGo);
                    soulItemIconGo.transform.FindChild("Label").gameObject.SetActive(false);
                }, (obj) =>
                {
                    itemInfo buffInfo = new itemInfo();
                    buffInfo.item_id = rewards[i - 1];
                    buffInfo.num = 0;
                    buffInfo.type = 15;
                    GameObject soulItemIconGo = UICommonUtil.MakeMaterialSquare(buffInfo, iconRootGo);
                    soulItemIconGo.transform.FindChild("Label").gameObject.SetActive(false);
                }, (obj) =>
                {
                    itemInfo buffInfo = new itemInfo();
                    buffInfo.item_id = rewards[i - 1];
                    buffInfo.num = 0;
                    buffInfo.type = 16;
                    GameObject soulItemIconGo = UICommonUtil.MakeMaterialSquare(buffInfo, iconRootGo);
                    soulItemIconGo.transform.FindChild("Label").gameObject.SetActive(false);
                }, (obj) =>
                {
                    // The last callback resolves the id type and leaves the drawing to
                    // DrawGiftByType.
                    EIDType eType = Formula_cs.GetIdType(rewards[i - 1]);
                    UICommonUtil.DrawGiftByType(eType, rewards[i - 1], 0, iconRootGo);
                });
                showCount++;
            }
        }

        /// <summary>
        /// Shows or hides the quick-fight item and count, the icon frame, the single-sweep and
        /// reset buttons and the under image, plus the ten-times button through ShowHidenQuick10;
        /// OnShowDialog calls it with false.
        /// </summary>
        public void SetActiveObj(bool isShow)
        {
            GetRoot().transform.FindChild("Award/QuickFight_Item").gameObject.SetActive(isShow);
            GetRoot().transform.FindChild("Award/QuickFight_Num").gameObject.SetActive(isShow);
            GetRoot().transform.FindChild("background/frame_Icon").gameObject.SetActive(isShow);
            GetRoot().transform.FindChild("Button/QuickFightX1Btn").gameObject.SetActive(isShow);
            GetRoot().transform.FindChild("background/under").gameObject.SetActive(isShow);
            GetRoot().transform.FindChild("Button/reset_button").gameObject.SetActive(isShow);
            ShowHidenQuick10(isShow);
        }

        private void ShowHidenQuick10(bool isshow)
        {
            bool hasOpened = false;
            if (VIPData.GetInstance().IsOpenFun(EHomeFeature.eMoreCleanOut, false))
            {
                hasOpened = true;
            }
            else
            {
                hasOpened = true;
            }
            // hasOpened is set true on both branches of the VIP check, so the ten-times button's
            // visibility follows isshow alone.
            GetRoot().transform.FindChild("Button/QuickFightX10Btn").gameObject.SetActive(isshow && (hasOpened));
        }


        /// <summary>
        /// Comparison for List.Sort that orders rows by ascending show_type. Equal types compare as
        /// 0, and because List.Sort is not stable, their relative order is not kept.
        /// </summary>
        public static int SortPveFormDataByShowType(act_form_info_data a, act_form_info_data b)
        {
            if (a.show_type == b.show_type)
            {
                return 0;
            }
            else if (a.show_type > b.show_type)
            {
                return 1;
            }
            return -1;
        }

        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            // The Android back button runs the base handling and then the same close path as
            // eSelectMapInfoPanelClose.
            OnPveInfoPanelClose(null, null, string.Empty);
        }
        #endregion
    }
}
