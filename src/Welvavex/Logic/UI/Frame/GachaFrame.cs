/*
 * Drives the gacha (card draw) screen. It loads its prefab and fills the selection page for the
 * free, gem and soul-box draws from player and table data. The draw flow itself is handed to state
 * objects that GetState builds and ChangeState swaps. OnActive subscribes the button handlers and
 * event listeners, and OnDeactive removes the same set, ends the running state and releases the
 * hero bundle, so the two must stay paired. A pick goes through OnClickGachaSelect to a state,
 * which calls back into the public helpers here to show drawn cards in the four SubFrame2 slots
 * and to toggle buttons. For a hero card, ShowCard keeps the picked slot's role data, Card2Role
 * loads a 3D card, OnLoadFinished fills it, and ShowHero loads the model bundle whose callback
 * places the model and opens the follow-up frames.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZensaRix.UI;
using ZensaRix.NetWork;
using ZensaRix.Event;
using ZensaRix.Util;
using ZensaRix.Res;
using ZensaRix.MLan;
using Welvavex.Logic.UData;
using ZensaRix.Db;
using ZensaRix.Time;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// 抽卡界面
    /// </summary>
	public class GachaFrame : GUIFrameDefaultImpl {

        #region 数据结构
        /// <summary>
        /// Number of card slots under SubFrame2, named GachaCard1 to GachaCard4; the loops here run
        /// from 1 to this value inclusive because the slot names are 1-based.
        /// </summary>
        public const int GACHA_CARD_NUM = 4;
        /// <summary>
        /// Slot number (1-based) of the card the player picked. ShowCard keeps role data only for
        /// this slot, and CardEffect(), Card2Role() and OnLoadFinished build their node paths from
        /// it.
        /// </summary>
        private int mClickCardIdx;
        /// <summary>
        /// Running draw-flow state, or null when none is running; ChangeState always ends it before
        /// replacing it.
        /// </summary>
        private StateBase stateObj;
        public bool RoleTo3D;
        public bool CardToSoul;
        /// <summary>
        /// Count shown by the parameterless Card2SoulTips.
        /// </summary>
        public int SoulNum;
        /// <summary>
        /// Hero model instantiated from the loaded bundle and parented under the 3D card; ClearHero
        /// destroys it.
        /// </summary>
        private GameObject hero;
        /// <summary>
        /// Bundle loaded by ShowHero for the current hero model; it is unloaded before the next
        /// load and again in OnDeactive.
        /// </summary>
        private string bundleName;
        private GachaFrame.EWhereToGo mWhereToGo;
        /// <summary>
        /// Role data of the hero card in slot mClickCardIdx, written in ShowCard and read later
        /// when the 3D card and the model are built.
        /// </summary>
        private RoleData selectCardRoleData;
        /// <summary>
        /// 3D card object created in OnLoadFinished and parented under the picked slot;
        /// ClearHeroModal destroys it.
        /// </summary>
        private GameObject role;

        /// <summary>
        /// Parent node of the activity badges on the gem card; RefreshLabelByActivity shows it when
        /// either activity is open.
        /// </summary>
        private readonly string activityRootPath = "SubFrame1/SelectFrame/GachaCard2/CardBack/ratio";
        private readonly string gachaDoubleName = "gacha01";
        private readonly string gachaAddRewardName = "gacha02";
        private readonly string gachaDoubleEffectName = "Efffect";
        /// <summary>
        /// Tip label under SubFrame2 that ShowItemText fills for the gem double activity and
        /// ShowBoxItemText hides.
        /// </summary>
        private readonly string gachaOneAddRewardTextPath = "SubFrame2/label_liest02";

        /// <summary>
        /// Draw type picked last. OnClickGachaSelect sets it, and the prices, icons and labels on
        /// SubFrame2 follow it.
        /// </summary>
        private EGachaType mCurGachaType = EGachaType.eFreeGacha;

        /// <summary>
        /// 抽卡界面消失的条件。
        /// 根据关闭界面之前的behaivour,决定如何关闭抽卡界面
        /// </summary>
        public enum EWhereToGo
        {
            /// <summary>
            /// 默认是头部三种抽卡界面
            /// </summary>
            eNone = 0,
            /// <summary>
            /// eNone and eSelectType share the value 0, so either one makes OnActive open the type
            /// selection. Any other value is turned into its number and passed to
            /// OnClickGachaSelect, which casts it to EGachaType, so these numbers must match that
            /// enum's values.
            /// </summary>
            eSelectType = 0,
            eFree = 1,
            eFaith = 4,
            eDiamond = 2,
            eMax = 3
        }

        #endregion//数据结构

        /// <summary>
        /// Only forwards the frame id to the base class; setup happens in OnLoadAsset and OnActive.
        /// </summary>
        public GachaFrame(int id) : base(id)
        {
        }

        #region  Override方法

        /// <summary>
        /// Backs the same field that SetIndex and Card2Role(int) write; it must be set before
        /// ShowGacha so that ShowCard keeps the right role data.
        /// </summary>
        public int clickCardIdx
        {
            get
            {
                return mClickCardIdx;
            }
            set
            {
                mClickCardIdx = value;
            }
        }

        public EGachaType curGachaType
        {
            get { return mCurGachaType; }
        }

        public override bool IsNeedShowBg()
        {
            return true;
        }

        /// <summary>
        /// 其他界面跳转到抽卡界面时，外界要先告诉抽卡界面，状态；
        /// </summary>
        public GachaFrame.EWhereToGo whereToGo
        {
            get { return mWhereToGo; }
            // Read once in OnActive and reset to eNone in OnDeactive, so a caller jumping here
            // must set it again before each opening.
            set { mWhereToGo = value; }
        }

        public override void OnActive()
        {
            base.OnActive();

            // Button events reach their handlers through the shared GUIEventMgr table. Each +=
            // here has a matching -= in OnDeactive; without it a closed frame would keep receiving
            // the clicks.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] += OnClickCloseFrame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Back] += OnClickBackFrame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaSelect] += OnClickGachaSelect;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaTenTimes] += OnGachaTenTimes;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaHeroInfoOpen] += OnGachaHeroInfo;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold] += UICommonUtil.OnBuyGold;

            GUIEventMgr.EventRefreshUIAfterBuyCB += RefreshRes;
            GUIEventMgr.EventRefreshUICB += RefreshRes;

            // Free-draw countdowns and hot soul-box updates arrive as events and rewrite labels on
            // the selection page.
            IEventFactory.GetInstance().RegisterEvent(Event_FreeGachaTimeOut.EVENT_ID, OnFreeGachaTimeOut);
            IEventFactory.GetInstance().RegisterEvent(Event_UpdateFreeGachaTime.EVENT_ID, OnUpdateFreeGachaTime);
            IEventFactory.GetInstance().RegisterEvent(Event_UpdateGachaBox.EVENT_ID, OnUpdateGachaBox);

            ZensaRix.Event.EventSystem.Instance().RegistEventListener("NewbieGachaEnd", UICommonUtil.NewbieGachaEnd);

            // The selection page is refreshed before any state starts, so it shows the current
            // locks, activity badges and soul-box cards.
            RefreshGemGacha();
            RefreshSoulBoxUI();

            // With no target the type selection opens. Otherwise the stored target is replayed as
            // a selection click: for example eDiamond (2) becomes the command "2", which is parsed
            // and cast to EGachaType 2. If a lock or cost check fails there, no state starts and
            // stateObj stays null.
            if (whereToGo == EWhereToGo.eNone)
            {
                ChangeState(EGachaFrameState.eSelectTypeFrame);
            }
            else
            {
                OnClickGachaSelect(null, null, ((int)whereToGo).ToString());
            }
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] -= OnClickCloseFrame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Back] -= OnClickBackFrame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaSelect] -= OnClickGachaSelect;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaTenTimes] -= OnGachaTenTimes;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaHeroInfoOpen] -= OnGachaHeroInfo;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold] -= UICommonUtil.OnBuyGold;

            GUIEventMgr.EventRefreshUIAfterBuyCB -= RefreshRes;
            GUIEventMgr.EventRefreshUICB -= RefreshRes;

            IEventFactory.GetInstance().UnregisterEvent(Event_FreeGachaTimeOut.EVENT_ID, OnFreeGachaTimeOut);
            IEventFactory.GetInstance().UnregisterEvent(Event_UpdateFreeGachaTime.EVENT_ID, OnUpdateFreeGachaTime);
            IEventFactory.GetInstance().UnregisterEvent(Event_UpdateGachaBox.EVENT_ID, OnUpdateGachaBox);
            // Passing eMax ends the running state and leaves stateObj null, since GetState has no
            // state for that value.
            ChangeState(EGachaFrameState.eMax);
            // Reset so that the next activation opens on the selection page unless a caller sets a
            // new target.
            whereToGo = EWhereToGo.eNone;
            ZensaRix.Event.EventSystem.Instance().UnregistEventListener("NewbieGachaEnd", UICommonUtil.NewbieGachaEnd);

            //新手引导事件，跳转到引导抽卡界面
            IEventFactory.GetInstance().SendEvent(new Event_GachaFree());

            // The hero bundle and its model are released together, so no 3D hero stays behind once
            // the frame closes.
            DownloadManager.Instance.UnloadBundle(bundleName);
            ClearHero();

            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            // The prefab is loaded synchronously and handed straight to OnLoadUIFinished, so the
            // root exists when OnLoadAsset returns; the empty name is not read there.
            OnLoadUIFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(
                "UI/Prefab/Layer_Background/GachaFrame.prefab", true));
        }

        private void OnLoadUIFinished(string name, AssetRef asset)
        {

            GameObject go = InstantiateFrame(asset.Asset);
            // AddRef keeps the loaded asset referenced while the frame's instance exists.
            asset.AddRef();

            SetRoot(go);
        }

        #endregion//Override方法

        #region  对外接口

        /// <summary>
        /// 抽卡按钮的刷新
        /// 新手期免费抽卡按钮屏蔽。
        /// </summary>
        private void RefreshGemGacha()
        {
            // While the gem draw is still locked, the four lock sprites on its one and ten buttons
            // are switched on; this method only ever turns them on. The activity badges are
            // refreshed afterwards in either case.
            bool isUnlock = UICommonUtil.UnlockNewFeature(EHomeFeature.eDiamondGacha, false);
            if (!isUnlock)
            {
                //解锁钻石抽卡
                GetRoot().transform.Find("SubFrame1/SelectFrame/GachaCard2/CardBack/OneBtn/lock/lock_bk").gameObject.GetComponent<UISprite>().enabled = true;
                GetRoot().transform.Find("SubFrame1/SelectFrame/GachaCard2/CardBack/OneBtn/lock/lock").gameObject.GetComponent<UISprite>().enabled = true;
                GetRoot().transform.Find("SubFrame1/SelectFrame/GachaCard2/CardBack/TenBtn/lock/lock_bk").gameObject.GetComponent<UISprite>().enabled = true;
                GetRoot().transform.Find("SubFrame1/SelectFrame/GachaCard2/CardBack/TenBtn/lock/lock").gameObject.GetComponent<UISprite>().enabled = true;
            }

            RefreshLabelByActivity();
        }

        private void RefreshLabelByActivity()
        {
            var label1 = GetRoot().transform.Find(string.Format("{0}/{1}",activityRootPath, gachaDoubleName));
            var label2 = GetRoot().transform.Find(string.Format("{0}/{1}", activityRootPath, gachaAddRewardName));
            var effectGo = GetRoot().transform.Find(string.Format("{0}/{1}", activityRootPath, gachaDoubleEffectName));
            // bOpen1 follows the GachaAddReward activity and drives the gacha01 label and its
            // effect; bOpen2 follows GacheDouble and drives gacha02. For example, with only
            // GacheDouble open the parent and gacha02 are shown, and gacha01 and the effect are
            // hidden.
            var bOpen1 = Formula_cs.DoubleOpening((int)TabType.GachaAddReward);
            var bOpen2 = Formula_cs.DoubleOpening((int)TabType.GacheDouble);

            GetRoot().transform.Find(activityRootPath).gameObject.SetActive(bOpen1 || bOpen2);

            label1.gameObject.SetActive(bOpen1);
            effectGo.gameObject.SetActive(bOpen1);
            label2.gameObject.SetActive(bOpen2);
        }

        private void RefreshSoulBoxUI()
        {
            // Nothing is filled while the fate draw is locked. Once it is unlocked, the texts, the
            // price from the soul-box gacha table row and the hot cards are all set.
            if (Formula_cs.IsFeatureUnlock(EHomeFeature.eFateGacha))
            {
                var label1 = GetRoot().transform.Find("SubFrame1/SelectFrame/GachaCard3/CardBack/label_week").gameObject.GetComponent<UILabel>();
                label1.text = MLangMgr.Inst().GetText(100512);
                var label2 = GetRoot().transform.Find("SubFrame1/SelectFrame/GachaCard3/CardBack/label_day").gameObject.GetComponent<UILabel>();
                label2.text = MLangMgr.Inst().GetText(100513);
                var label3 = GetRoot().transform.Find("SubFrame1/SelectFrame/GachaCard3/CardBack/gacha_frame_faith").gameObject.GetComponent<UILabel>();
                label3.text = MLangMgr.Inst().GetText(100077);
                var label4 = GetRoot().transform.Find("SubFrame1/SelectFrame/GachaCard3/CardBack/SoulBoxBtn/Label").gameObject.GetComponent<UILabel>();
                label4.text = MLangMgr.Inst().GetText(100509);
                var label5 = GetRoot().transform.Find("SubFrame1/SelectFrame/GachaCard3/CardBack/SoulBoxBtn/MoneyValue").gameObject.GetComponent<UILabel>();
                label5.text = Formula_cs.GetGachaByType((int)EGachaType.eSoulBoxGacha).gacha_price.ToString();

                // Null is passed because OnUpdateGachaBox reads only LocalUserData and ignores its
                // argument.
                OnUpdateGachaBox(null);
            }
        }

        private void OnUpdateGachaBox(EventDataBase data)
        {
            // The week slot and the three day slots are rebuilt from gacha_box. Each slot is
            // cleared first so the new card replaces the old one, and only the week card is shown
            // with the last flag set to true.
            var week = LocalUserData.GetInstance().gacha_box.week_hot;
            var day1 = LocalUserData.GetInstance().gacha_box.day_hot1;
            var day2 = LocalUserData.GetInstance().gacha_box.day_hot2;
            var day3 = LocalUserData.GetInstance().gacha_box.day_hot3;

            var roleWeek = GetRoot().transform.Find("SubFrame1/SelectFrame/GachaCard3/CardBack/RootWeek").gameObject;
            ClearGachaBox(roleWeek.transform);
            UICommonUtil.ShowCard(week,roleWeek,0,true);

            var roleDay1 = GetRoot().transform.Find("SubFrame1/SelectFrame/GachaCard3/CardBack/RootDay1").gameObject;
            ClearGachaBox(roleDay1.transform);
            UICommonUtil.ShowCard(day1,roleDay1,0,false);

            var roleDay2 = GetRoot().transform.Find("SubFrame1/SelectFrame/GachaCard3/CardBack/RootDay2").gameObject;
            ClearGachaBox(roleDay2.transform);
            UICommonUtil.ShowCard(day2,roleDay2,0,false);

            var roleDay3 = GetRoot().transform.Find("SubFrame1/SelectFrame/GachaCard3/CardBack/RootDay3").gameObject;
            ClearGachaBox(roleDay3.transform);
            UICommonUtil.ShowCard(day3,roleDay3,0,false);
        }

        /// <summary>
        /// Removes the first child of a slot, which is the card placed there earlier.
        /// Object.Destroy takes effect at the end of the frame, so childCount still counts that
        /// child until then. A null root or an empty slot does nothing.
        /// </summary>
        private void ClearGachaBox(Transform root)
        {
            if (null != root)
            {
                if (root.childCount <= 0)
                    return;
                UnityEngine.Object.Destroy(root.GetChild(0).gameObject);
            }
        }

        /// <summary>
        /// Writes the prompt on the gem card. Exactly 1 uses a fixed text; any other value,
        /// including 0 or a negative one, is put into a template, so 3 gives the template filled
        /// with "3". Returns quietly if the root is not loaded yet.
        /// </summary>
        public void RefdiamondFakeTimes(int number)    // 钻石抽卡特殊UI显示，数字1的时候，显示手指
        {
            GameObject root = GetRoot();
            if (null == root)
            {
                return;
            }
            Transform gem_label = root.transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/Gacha_Prompt4");
            UILabel label = gem_label.gameObject.GetComponent<UILabel>();
            // A prompt node without a UILabel is logged as a warning and left unchanged.
            if (null == label)
            {
                Logger.LogWarning("Error! UILabel is not found!");
                return;
            }
            if (number == 1)
            {
                label.text = MLangMgr.Inst().GetText(910814);
            }
            else
            {
                label.text = MLangMgr.Inst().GetTextById(910802, new string[] { number.ToString() });
            }
        }

        // 初始化免费抽卡的信息
        public void InitFreeGachaTime(bool isinitial)
        {
            GameObject root = GetRoot();
            if (null == root)
            {
                return;
            }
            UISprite moneyIcon1 = root.transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/OneBtn/MoneyIcon").gameObject.GetComponent<UISprite>();
            UISprite moneyIcon2 = root.transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/OneBtn/MoneyIcon").gameObject.GetComponent<UISprite>();
            UILabel freeTimeinfo = root.transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/num").gameObject.GetComponent<UILabel>();
            UILabel free_label_1 = root.transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/OneBtn/Label").gameObject.GetComponent<UILabel>();
            UILabel free_moneynum_1 = root.transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/OneBtn/MoneyValue").gameObject.GetComponent<UILabel>();
            UILabel freeTimeinfo2 = root.transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/num").gameObject.GetComponent<UILabel>();
            UILabel free_label_2 = root.transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/OneBtn/Label").gameObject.GetComponent<UILabel>();
            UILabel free_moneynum_2 = root.transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/OneBtn/MoneyValue").gameObject.GetComponent<UILabel>();
            // The initial pass blanks the icon, label and price on both one-draw buttons and
            // returns before any free-count text is written.
            if (isinitial == true)
            {
                moneyIcon1.enabled = false;
                free_label_1.text = string.Empty;
                free_moneynum_1.text = string.Empty;

                moneyIcon2.enabled = false;
                free_label_2.text = string.Empty;
                free_moneynum_2.text = string.Empty;
                return;
            }
            // Gold card: while the draw is free, the count label shows the current free uses
            // against gacha_cnt from the free gacha row, and the button shows the free text.
            // Otherwise the money icon and price come back, and once done is set the count label
            // switches to a fixed text.
            if (ResetFreeGoldGachaCount.GetInstance().is_free == true)
            {
                freeTimeinfo.text = MLangMgr.Inst().GetTextById(100514, new string[] { ResetFreeGoldGachaCount.GetInstance().free_count_now.ToString(), Formula_cs.GetGachaByType((int)EGachaType.eFreeGacha).gacha_cnt.ToString() });
                moneyIcon1.enabled = false;
                free_label_1.text = MLangMgr.Inst().GetText(100079);
                free_moneynum_1.text = string.Empty;
            }
            else
            {
                moneyIcon1.enabled = true;
                free_label_1.text = MLangMgr.Inst().GetText(100509);
                free_moneynum_1.text = Formula_cs.GetGachaPriceByType((int)EGachaType.eFreeGacha).ToString();
                if (ResetFreeGoldGachaCount.GetInstance().done == true)
                {
                    freeTimeinfo.text = MLangMgr.Inst().GetText(100060);
                }
            }

            // Gem card: while free, its count label is cleared so only the button shows that it is
            // free; otherwise the gem price is shown. In the paid case the count label is not
            // written here, and countdown events fill it.
            if (ResetFreeGemGachaCount.GetInstance().is_free == true)
            {
                freeTimeinfo2.text = string.Empty;
                moneyIcon2.enabled = false;
                free_label_2.text = MLangMgr.Inst().GetText(100079);
                free_moneynum_2.text = string.Empty;
            }
            else
            {
                moneyIcon2.enabled = true;
                free_label_2.text = MLangMgr.Inst().GetText(100509);
                free_moneynum_2.text = Formula_cs.GetGachaPriceByType((int)EGachaType.eGemGacha).ToString();
            }
        }

        // 免费抽卡倒计时结束，刷新UI。
        private void OnFreeGachaTimeOut(EventDataBase data)
        {
            // The handler is registered for Event_FreeGachaTimeOut, so the data is cast to that
            // type. Types other than free and gem change nothing.
            Event_FreeGachaTimeOut msg = (Event_FreeGachaTimeOut)data;
            // When a countdown ends, the card switches to its free look: Explain15, which
            // OnUpdateFreeGachaTime shows, is hidden, the money icon and price are cleared, and
            // the button takes the free text. The gold card also shows the free count carried by
            // the event.
            if (msg.type == EGachaType.eFreeGacha)
            {
                //免费+钻石
                GetRoot().transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/num").gameObject.GetComponent<UILabel>().text = 
                    MLangMgr.Inst().GetTextById(100514, new string[] { msg.free_count.ToString(), Formula_cs.GetGachaByType((int)EGachaType.eFreeGacha).gacha_cnt.ToString() });
                GetRoot().transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/Explain15").gameObject.SetActive(false);
                GetRoot().transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/OneBtn/MoneyIcon").gameObject.GetComponent<UISprite>().enabled = false;

                GetRoot().transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/OneBtn/Label").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(100079);
                GetRoot().transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/OneBtn/MoneyValue").gameObject.GetComponent<UILabel>().text = string.Empty; ;
            }
            else if (msg.type == EGachaType.eGemGacha)
            {
                //钻石
                GetRoot().transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/num").gameObject.GetComponent<UILabel>().text = string.Empty;
                GetRoot().transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/Explain15").gameObject.SetActive(false);
                GetRoot().transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/OneBtn/MoneyIcon").gameObject.GetComponent<UISprite>().enabled = false;

                GetRoot().transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/OneBtn/Label").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(100079);
                GetRoot().transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/OneBtn/MoneyValue").gameObject.GetComponent<UILabel>().text = string.Empty; ;
            }
        }

        // 改变免费抽卡的计时
        private void OnUpdateFreeGachaTime(EventDataBase data)
        {
            // Registered for Event_UpdateFreeGachaTime, so the data is cast to that type.
            Event_UpdateFreeGachaTime msg = (Event_UpdateFreeGachaTime)data;

            // Every "#" in the template is replaced with the remaining time, so a time of 125
            // gives the text with "125" in place of "#". That text goes to whichever card the
            // event names, and Explain15 is shown beside it until OnFreeGachaTimeOut hides it.
            string tmp_sec = MLangMgr.Inst().GetText(910569);
            string tmp_time = msg.time.ToString();
            tmp_sec = MLangMgr.StringReplace(tmp_sec, "#", new string[] { tmp_time });
            if (msg.type == EGachaType.eFreeGacha)
            {
                GetRoot().transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/num").gameObject.GetComponent<UILabel>().text = tmp_sec;
                GetRoot().transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/Explain15").gameObject.SetActive(true);
            }
            else if (msg.type == EGachaType.eGemGacha)
            {
                GetRoot().transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/num").gameObject.GetComponent<UILabel>().text = tmp_sec;
                GetRoot().transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/Explain15").gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 刷新顶部资源
        /// </summary>
        public void RefreshRes()
        {
        }

        /// <summary>
        /// Builds a new state object on every call and passes this frame to it, so the state can
        /// call back into these helpers. eMax and any unlisted value return null, which ChangeState
        /// treats as no state.
        /// </summary>
        public StateBase GetState(EGachaFrameState aState)
        {
            StateBase state = null;
            switch (aState)
            {
                case EGachaFrameState.eDrawCardFrame:
                    state = new GachaDrawCardState(this);
                    break;
                case EGachaFrameState.eSelectTypeFrame:
                    state = new GachaSelectState(this);
                    break;
                case EGachaFrameState.ePeepFrame:
                    state = new GachaPeepCardState(this);
                    break;
                case EGachaFrameState.eMultiDrawFrame:
                    state = new GachaMultiDrawState(this);
                    break;
                case EGachaFrameState.eGachaBoxFrame:
                    state = new GachaBoxState(this);
                    break;
                default:
                    break;
            }
            return state;
        }

        /// <summary>
        /// The old state is always ended before the new one starts, so two states never run
        /// together.
        /// </summary>
        public void ChangeState(EGachaFrameState aState)
        {
            // With no running state the new one starts directly; on this path the HeroInfo panel
            // is not touched.
            if (stateObj == null)
            {
                //当前没有状态，直接执行末状态
                stateObj = GetState(aState);
                if (stateObj != null)
                {
                    stateObj.Start();
                }
            }
            else
            {
                // eMax is the stop request that OnDeactive sends.
                if (aState == EGachaFrameState.eMax)
                {
                    stateObj.End();
                    stateObj = null;
                }
                else
                {
                    stateObj.End();
                    stateObj = GetState(aState);
                    if (stateObj != null)
                    {
                        stateObj.Start();
                        // HeroInfo is visible only on the selection page; the check skips the
                        // toggle when the root or the node cannot be found.
                        if (GetRoot() != null && GetRoot().transform.Find("Panel/HeroInfo") != null)
                            GetRoot().transform.Find("Panel/HeroInfo").gameObject.SetActive(aState == EGachaFrameState.eSelectTypeFrame);
                    }
                }
            }
        }

        /// <summary>
        /// 撤回抽卡动画——包括反复单抽卡
        /// </summary>
        public void PlayWithdrawAnim()
        {
            PlayAnimation(string.Empty, "SubFrame2", false, null);
        }

        /// <summary>
        /// 播放无 限反复单抽开启动画
        /// </summary>
        public void PlayOpenDrawAnim()
        {
            // Only the gem draw passes an effect name; other types pass an empty one. The callback
            // sends the newbie event when the animation reports its event.
            string tmpEffect = string.Empty;
            if (curGachaType == EGachaType.eGemGacha)
            {
                tmpEffect = "gachaFrame_fram_GoldCard";
            }
            PlayAnimation(tmpEffect,
                    "SubFrame2",
                    true,
                    new AnimationEventHandler.AnimationEventCB(() =>
                    {
                        IEventFactory.GetInstance().SendEvent(new Event_NewbieStartGachaSelectCardAnimEnd());
                    })
                );
        }

        /// <summary>
        /// 第一次点击返回时 n秒内显示确认框
        /// </summary>
        /// <param name="yesCB"></param>
        public void OnClkContiDrawBack(MessageBox.OnClickMsgBtnCB yesCB)
        {
            // yesCB runs on confirm; the cancel button gets no callback.
            MessageBox.Show(MLangMgr.Inst().GetText(70246), EMsgBoxType.eOkAndCancelBtn, yesCB, null, string.Empty, string.Empty, false);
        }

        public void ShowPeepBtnGold(GameObject btnGo)
        {
            // The peep price is taken for the current gacha type with the default drawCount of 0,
            // and the icon follows that type's currency.
            btnGo.transform.FindChild("MoneyValue").GetComponent<UILabel>().text = GetCurGachaPrice(EGachaPriceType.ePeepPrice).ToString();
            btnGo.transform.FindChild("MoneyIcon").GetComponent<UISprite>().spriteName = UICommonUtil.GetMoneyIconName(Formula_cs.GetGachaMoneyType(curGachaType));   // 根据类型获取货币名
        }

        private int GetCurGachaPrice(EGachaPriceType priceType, int drawCount = 0)
        {
            // All price lookups here go through curGachaType, so OnClickGachaSelect must have set
            // the type first.
            return Formula_cs.GetGachaPrice(curGachaType, priceType, drawCount);
        }

        public Transform ShowGo(Transform parend, string path, bool isShow)
        {
            // Returns the transform it found after setting its active flag. A missing path asserts
            // and returns null, so callers must check the result.
            Transform go = parend.Find(path);
            if (go != null)
            {
                go.gameObject.SetActive(isShow);
            }
            else
            {
                Logger.Assert(false, "not find gameobject is null");
            }
            return go;
        }

        public void ClearCardGrp()
        {
            GameObject root = GetRoot();
            if (null == root)
            {
                return;
            }
            Transform tSubFrame2 = root.transform.FindChild("SubFrame2");
            if (null != tSubFrame2)
            {
                // For slots 1 to 4, the remind marker is hidden and the card is removed; a slot
                // with no card is skipped after its marker is hidden.
                for (int i = 1; i <= GACHA_CARD_NUM; i++)
                {
                    Transform cardFore = tSubFrame2.Find("GachaCard" + i + "/GachaCard/CardFore");
                    (cardFore.FindChild("GachaRemind")).gameObject.SetActive(false);
                    if (cardFore.FindChild("CardItem").childCount <= 0)
                    {
                        continue;
                    }
                    UnityEngine.Object.Destroy(cardFore.FindChild("CardItem").GetChild(0).gameObject);
                }
            }
        }

        public void HideAllBtn4Subframe2()
        {
            // ChangeButtonStatus skips any path it cannot find, so a missing button is not an
            // error here.
            ChangeButtonStatus("SubFrame2/DrawFrame/BackButton", false);
            ChangeButtonStatus("SubFrame2/DrawFrame/TryButton", false);
            ChangeButtonStatus("SubFrame2/DrawFrame/PeepBtn", false);
            ChangeButtonStatus("SubFrame2/DrawFrame/BackContiDrawBtn", false);
            ChangeButtonStatus("SubFrame2/DrawFrame/ChangeCardBtn", false);
            ChangeButtonStatus("SubFrame2/DrawFrame/StartContiDrawBtn", false);
        }

        public void ShowBackNTryButton(bool b = true)
        {
            // Back and close are always shown. The try button's price and icon are refreshed
            // before its visibility is set from b.
            ChangeButtonStatus("SubFrame2/DrawFrame/BackButton", true);
            ChangeButtonStatus("Window/Btn_close", true);
            SetTryButton();
            ChangeButtonStatus("SubFrame2/DrawFrame/TryButton", b);
        }
        /// <summary>
        /// 刷新钻石：还需要显示钱币，左右摇摆图标
        /// </summary>
        public void SetTryButton()
        {
            // The free draw shows the gold sprite and every other type shows the gem sprite; the
            // price is the table price for the current type, written as text. Each node is looked
            // up again and skipped if absent.
            if (GetRoot() != null && GetRoot().transform.FindChild("SubFrame2/DrawFrame/TryButton/MoneyIcon") != null)
            {
                GetRoot().transform.FindChild("SubFrame2/DrawFrame/TryButton/MoneyIcon").gameObject.GetComponent<UISprite>().spriteName = (mCurGachaType == EGachaType.eFreeGacha) ? "gold" : "gem";
            }
            if (GetRoot() != null && GetRoot().transform.FindChild("SubFrame2/DrawFrame/TryButton/MoneyValue") != null)
            {
                GetRoot().transform.FindChild("SubFrame2/DrawFrame/TryButton/MoneyValue").gameObject.GetComponent<UILabel>().text = "" + Formula_cs.GetGachaPriceByType((int)mCurGachaType);
            }
        }

        /// <summary>
        /// 所有的卡片消失
        /// </summary>
        private void AllCardDownAnim()
        {
            // 所有的卡片消失
            PlayAnimation("gachaCard_up", "SubFrame2/GachaCard1/GachaCard", true, null);
            PlayAnimation("gachaCard_up", "SubFrame2/GachaCard2/GachaCard", true, null);
            PlayAnimation("gachaCard_up", "SubFrame2/GachaCard3/GachaCard", true, null);
            PlayAnimation("gachaCard_up", "SubFrame2/GachaCard4/GachaCard", true, null);
        }

        private void InitFrame()
        {
            GameObject root = GetRoot();
            if (null == root)
            {
                return;
            }
        }

        /// <summary>
        /// 复原卡片
        /// </summary>
        private void CardResetAnim()
        {
            // Makes the same four calls as AllCardDownAnim: both play gachaCard_up on every slot.
            PlayAnimation("gachaCard_up", "SubFrame2/GachaCard1/GachaCard", true, null);
            PlayAnimation("gachaCard_up", "SubFrame2/GachaCard2/GachaCard", true, null);
            PlayAnimation("gachaCard_up", "SubFrame2/GachaCard3/GachaCard", true, null);
            PlayAnimation("gachaCard_up", "SubFrame2/GachaCard4/GachaCard", true, null);
        }

        #endregion    //对外接口

        #region  Mono回调接口

        /// <summary>
        /// 关闭抽卡界面
        /// </summary>
        /// <param name="go"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void OnClickCloseFrame(GameObject go, UnityEngine.Object obj, string command)
        {
            // Close always steps back through the frame manager, whatever state is running.
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }
        /// <summary>
        /// 从抽卡区域撤下
        /// </summary>
        /// <param name="go"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void OnClickBackFrame(GameObject go, UnityEngine.Object obj, string command)
        {
            // stateObj can be null here when the jump in OnActive did not start a state, and
            // back then closes the frame.
            if (stateObj != null && stateObj.state == EGachaFrameState.eDrawCardFrame)
            {
                // Back on the draw page returns to the type selection instead of closing; in any
                // other state the frame is left.
                ChangeState(EGachaFrameState.eSelectTypeFrame);
                AllowCardBackCollider(true);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().BackFrame();
            }
        }

        /// <summary>
        /// 选择抽卡方式，转换状态
        /// </summary>
        /// <param name="go"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void OnClickGachaSelect(GameObject go, UnityEngine.Object obj, string command)
        {
            // A command that does not parse as an int is ignored, and the current type stays as it
            // was.
            int value = 0;
            if (!SysUtil.TryParseIntValue(command, out value))
            {
                return;
            }
            // The type is stored before the lock and cost checks, so a rejected pick still changes
            // curGachaType.
            mCurGachaType = (EGachaType)value;

            // Free and credit draws need the faith feature, and the gem draw needs the diamond
            // feature. The credit draw is also checked for cost through CanGacha, and any error
            // code is handed to ErrMgrFact before returning.
            if (mCurGachaType == EGachaType.eFreeGacha &&
                !UICommonUtil.UnlockNewFeature(EHomeFeature.eFaithGacha, true))
            {
                return;
            }

            if (mCurGachaType == EGachaType.eGemGacha &&
                !UICommonUtil.UnlockNewFeature(EHomeFeature.eDiamondGacha, true))
            {
                return;
            }

            if (mCurGachaType == EGachaType.eCreditGacha &&
                !UICommonUtil.UnlockNewFeature(EHomeFeature.eFaithGacha, true))
            {
                return;
            }

            if (mCurGachaType == EGachaType.eCreditGacha &&
                ErrMgrFact.Inst().Process(Formula_cs.CanGacha(mCurGachaType, EGachaPriceType.eNormDraw)) != ErrorCode.OK)
            {
                return;
            }

            // Every type except the soul box goes straight to the draw page. The soul box is
            // checked for cost first and must then be confirmed in a dialog that shows its price
            // before its state starts.
            if (mCurGachaType != EGachaType.eSoulBoxGacha)
            {
                ChangeState(EGachaFrameState.eDrawCardFrame);
            }
            else
            {
                if (ErrMgrFact.Inst().Process(Formula_cs.CanGacha(EGachaType.eSoulBoxGacha, EGachaPriceType.eNormDraw)) != ErrorCode.OK)
                    return;

                // The price is cast to int for the text. The title and the content take the
                // currency name and the price in opposite order.
                int num = (int)(Formula_cs.GetGachaPriceByType((int)EGachaType.eSoulBoxGacha));
                var title = MLangMgr.Inst().GetTextById(910692, new string[] { MLangMgr.Inst().GetText(9002), num.ToString() });
                var content = MLangMgr.Inst().GetTextById(910638, new string[] { num.ToString(), MLangMgr.Inst().GetText(9002) });
                UICommonUtil.ShowMessageBoxJP(title, content, () =>
                {
                    ChangeState(EGachaFrameState.eGachaBoxFrame);
                }, true);
            }
        }

        /// <summary>
        /// 十连抽打开界面
        /// </summary>
        /// <param name="go"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void OnGachaTenTimes(GameObject go, UnityEngine.Object obj, string command)
        {
            // 6 picks the gold ten-draw and 7 the gem ten-draw, each behind its own unlock check.
            // Any other number keeps eGoldTenGacha and skips the unlock check.
            int cmd = 0;
            if (!SysUtil.TryParseIntValue(command, out cmd))
            {
                return;
            }
            EGachaType type = EGachaType.eGoldTenGacha;
            if (cmd == 6)
            {
                type = EGachaType.eGoldTenGacha;
                if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eFaithGacha, true))
                {
                    return;
                }
            }
            else if (cmd == 7)
            {
                type = EGachaType.eGemTenGacha;
                if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eDiamondGacha, true))
                {
                    return;
                }
            }

            // Cost is checked before any dialog, so a player who cannot pay sees the error and no
            // dialog.
            var result = Formula_cs.CanGacha(type, EGachaPriceType.eNormDraw);
            if (ErrMgrFact.Inst().Process(result) != ErrorCode.OK)
                return;

            //消耗钻石确认提示框
            if (type == EGachaType.eGoldTenGacha)
            {
                // On confirm, the ten-draw frame is given the raw command (6 for this branch) as
                // tenTimesType and is then opened.
                int num = (int)Formula_cs.GetGachaPriceByType((int)EGachaType.eGoldTenGacha);
                var title = MLangMgr.Inst().GetTextById(910692, new string[] { MLangMgr.Inst().GetText(9001), num.ToString() });
                var content = MLangMgr.Inst().GetTextById(910638, new string[] { num.ToString(), MLangMgr.Inst().GetText(9001) });
                UICommonUtil.ShowMessageBoxJP(title, content, () =>
                {
                    GachaTenTimesFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGachaTenTimes) as GachaTenTimesFrame;
                    frame.tenTimesType = cmd;
                    GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGachaTenTimes, false);
                }, false);
            }

            if (type == EGachaType.eGemTenGacha)
            {
                // Same flow for the gem ten-draw, with its own price and currency text, and the
                // command 7 passed on.
                int num = (int)Formula_cs.GetGachaPriceByType((int)EGachaType.eGemTenGacha);
                var title = MLangMgr.Inst().GetTextById(910692, new string[] { MLangMgr.Inst().GetText(9002), num.ToString() });
                var content = MLangMgr.Inst().GetTextById(910638, new string[] { num.ToString(), MLangMgr.Inst().GetText(9002) });
                UICommonUtil.ShowMessageBoxJP(title, content, () =>
                {
                    GachaTenTimesFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGachaTenTimes) as GachaTenTimesFrame;
                    frame.tenTimesType = cmd;
                    GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGachaTenTimes, false);
                }, true);
            }
        }

        /// <summary>
        /// 抽卡英雄详情窗口
        /// </summary>
        /// <param name="go"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void OnGachaHeroInfo(GameObject go, UnityEngine.Object obj, string command)
        {
            // Input is blocked until the server replies. The block is lifted first in the reply,
            // so it clears on both success and error.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSgachaGotCardList msg = new CTSgachaGotCardList();
            SocketClient.ShareInstance().SendMsg(msg, (jd) =>
            {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STCgachaGotCardList receive = new STCgachaGotCardList();
                receive.Parse(jd);
                if (receive.code == ErrorCode.OK)
                {
                    // The received card ids are stored in LocalUserData before the hero info frame
                    // opens, so that frame can read them.
                    LocalUserData.GetInstance().gachaHeroIdList = receive.CardIDs;
                    GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGachaHeroInfoFrame, false);
                }
                else
                {
                    // On an error, the code is dispatched to the nethint listener.
                    EventSystem.Instance().DispatchEvent("nethint", receive.code);
                }
            });
        }

        /// <summary>
        /// 第一次点击返回时
        /// </summary>
        public void BackToSelect()
        {
            ChangeState(EGachaFrameState.eSelectTypeFrame);
        }

        public void EnableCardClick(bool enable)
        {
            // For each slot, the card button and every BoxCollider under the slot follow enable.
            // If root is null, that slot is skipped with a warning and root is fetched again, so
            // later slots can still be set: a null root at slot 1 with a loaded frame leaves slot
            // 1 unchanged and sets slots 2 to 4.
            GameObject cardGo = null;
            for (int i = 1; i <= GACHA_CARD_NUM; i++)
            {
                if (root != null)
                {
                    Logger.Assert(null != root.transform.Find("SubFrame2/GachaCard" + i + "/GachaCard_ForeFrame/CardBack/Button"), "SubFrame2/GachaCard" + i + "/GachaCard_ForeFrame/CardBack/Button is null");
                    root.transform.Find("SubFrame2/GachaCard" + i + "/GachaCard_ForeFrame/CardBack/Button").gameObject.SetActive(enable);
                    cardGo = root.transform.Find("SubFrame2/GachaCard" + i).gameObject;
                    Logger.Assert(null != cardGo, "Error:SubFrame2/GachaCard" + i + " is null");
                    Component[] boxColliders = cardGo.GetComponentsInChildren(typeof(BoxCollider));
                    if (boxColliders != null)
                    {
                        foreach (Component comp in boxColliders)
                        {
                            BoxCollider tmpBox = (BoxCollider)comp;
                            tmpBox.enabled = enable;
                        }
                    }
                }
                else
                {
                    Logger.LogWarning("Error:EnableCardClick root is null");
                    root = GetRoot();
                }
            }
        }

        public GameObject ChangeButtonStatus(string path, bool b)
        {
            // Returns the button so the caller can use it, or null when the root is not set or the
            // path is missing.
            GameObject tmpBtn = null;

            if (null == root)
            {
                return null;
            }

            Transform trans = root.transform.Find(path);
            if (null == trans)
            {
                return null;
            }
            tmpBtn = trans.gameObject;
            tmpBtn.SetActive(b);
            return tmpBtn;
        }

        public void ShowPeepBtnEffect(bool b)
        {
        }

        public void AllowCardBackCollider(bool enable)
        {
        }

        /// <summary>
        /// 展示获得的卡牌
        /// </summary>
        /// <param name="items"></param>
        /// <param name="click_index"></param>
        public void ShowGacha(List<itemInfo> items, int click_index = -1)
        {
            // Items are matched to slots by position, so items[0] goes to GachaCard1. Only the
            // item whose slot equals click_index gets its name in the label, and the default of -1
            // matches none; click_index 2 names items[1]. A fifth item finds no slot, and ShowCard
            // returns without building it.
            for (int idx = 0, idx_len = items.Count; idx < idx_len; ++idx)
            {
                ShowItem(items[idx], idx + 1, click_index == (idx + 1) ? true : false);
            }
        }

        public void Card2SoulTips()
        {
            if (null == GetRoot())
            {
                return;
            }
            // The message is the text followed by "X" and SoulNum, so a SoulNum of 5 ends in "X5".
            MessageBox.Show(MLangMgr.Inst().GetText(101041) + "X" + SoulNum, EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }

        public void NewCardTips()
        {
            if (null == GetRoot())
            {
                return;
            }
            MessageBox.Show(MLangMgr.Inst().GetText(910582), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }

        public void ShowItem(itemInfo aItemInfo, int idxCard, bool show_item_name_in_label = false)
        {
            ShowCard(aItemInfo, idxCard, show_item_name_in_label);
        }

        /// <summary>
        /// 展示抽到的卡牌
        /// </summary>
        /// <param name="aItemInfo"></param>
        /// <param name="idxCard"></param>
        private void ShowCard(itemInfo aItemInfo, int idxCard, bool show_item_name_in_label = false)
        {
            GameObject go = GetRoot();
            if (null == go)
            {
                return;
            }
            // Returns without building anything when the frame root or the slot's CardItem node is
            // missing.
            Transform cardRootGo = go.transform.Find("SubFrame2/GachaCard" + idxCard + "/GachaCard/CardFore/CardItem");
            if (null == cardRootGo)
            {
                return;
            }

            // GetItemDataByID calls one of the handlers below for the item's kind and passes the
            // table row as obj. In order, they build a card (soldier, soul or hero), equipment,
            // rune, equipment fragment, item, blueprint item and blueprint plan, each under the
            // slot's CardItem.
            Formula_cs.GetItemDataByID(aItemInfo.item_id, (obj) =>
            {
                //上场卡牌
                all_cards_info.all_cards_info_data cardInfoData = Formula_cs.GetAllCardsInfoByIdFromDB(aItemInfo.item_id);
                // card_type from the card table separates soldier cards from hero cards; a soldier
                // card uses army_id and the drawn count.
                int type = cardInfoData.card_type;
                if (type == (int)EItemType.eSoldierCard)//兵卡
                {
                    SoldierCardData cardData = new SoldierCardData();
                    cardData.id = cardInfoData.army_id;
                    cardData.num = aItemInfo.num;
                    GameObject card = UICommonUtil.MakeSoldierCard(cardData, cardRootGo.gameObject);
                    card.transform.localPosition = new Vector3(0, 0, -60);
                    card.transform.localScale = Vector3.one;
                }
                else//英雄卡牌
                {
                    // Role data is kept only for the picked slot, so mClickCardIdx must already
                    // hold that slot when ShowGacha runs; OnLoadFinished and Onload3DFinish read
                    // it later.
                    RoleData rd = Formula_cs.GetRoleDataByCardInfo(cardInfoData, aItemInfo);
                    if (idxCard == mClickCardIdx)
                    {
                        this.selectCardRoleData = rd;
                    }

                    if (curGachaType == EGachaType.eSoulBoxGacha)//灵魂扭蛋的特殊情况
                    {
                        if (idxCard == mClickCardIdx)
                        {
                            this.selectCardRoleData = rd;
                        }
                    }

                    // A soul card shows the drawn count as soul_num. Both soul and full hero cards
                    // hide the progress bar and clear the select text. Any other hero card_type
                    // builds nothing.
                    if (type == (int)EItemType.eSoulCard)
                    {
                        rd.cardListData.soul_num = aItemInfo.num;
                        GameObject card = UICommonUtil.MakeCardSoul(rd, cardRootGo.gameObject, true);
                        card.transform.FindChild("progress_bar").gameObject.SetActive(false);
                        card.transform.FindChild("SelectMask/select_text").gameObject.GetComponent<UILabel>().text = string.Empty;
                        card.transform.localPosition = new Vector3(0, 0, -60);
                        card.transform.localScale = Vector3.one;
                    }
                    else if (type == (int)EItemType.eCard)
                    {
                        GameObject card = UICommonUtil.MakeCardSoul(rd, cardRootGo.gameObject, true);
                        card.transform.FindChild("progress_bar").gameObject.SetActive(false);
                        card.transform.FindChild("SelectMask/select_text").gameObject.GetComponent<UILabel>().text = string.Empty;
                        card.transform.localPosition = new Vector3(0, 0, -60);
                        card.transform.localScale = Vector3.one;
                    }
                }
                ///  end.上场卡牌

                // 显示抽取的物品的名字。
                if (show_item_name_in_label)
                {
                    string itemName = MLangMgr.Inst().GetText(cardInfoData.name);
                    ShowItemText(this.curGachaType, false, itemName);
                }
            },
            (obj) =>
            {//装备卡
                // The equipment, rune, fragment and item handlers follow the same pattern: build
                // the card, place it in the slot, and write the name label when asked, each
                // reading the name from its own table.
                GameObject card = UICommonUtil.MakeEquipCard(aItemInfo.item_id, cardRootGo.gameObject);
                card.transform.localPosition = new Vector3(0, 0, -60);

                // 显示抽取的物品的名字。
                if (show_item_name_in_label)
                {
                    equipment_info.equipment_info_data cardInfoData = Formula_cs.GetEquipInfoById(aItemInfo.item_id);
                    string itemName = MLangMgr.Inst().GetText(cardInfoData.name);
                    ShowItemText(this.curGachaType, false, itemName);
                }
            },
            (obj) =>
            {
                GameObject card = UICommonUtil.MakeRuneCard(aItemInfo.item_id, aItemInfo.num, cardRootGo.gameObject);
                card.transform.localPosition = new Vector3(0, 0, -60);
                card.transform.localScale = Vector3.one;
                
                // 显示抽取的物品的名字。
                if (show_item_name_in_label)
                {
                    rune_info.rune_info_data cardInfoData = Formula_cs.GetRuneInfo(aItemInfo.item_id);
                    string itemName = MLangMgr.Inst().GetText(cardInfoData.name);
                    ShowItemText(this.curGachaType, false, itemName);
                }
            },
            (obj) =>
            {
                GameObject card = UICommonUtil.MakeEquipFragCard(aItemInfo.item_id, aItemInfo.num, cardRootGo.gameObject);
                card.transform.localPosition = new Vector3(0, 0, -60);
                // 显示抽取的物品的名字。
                if (show_item_name_in_label)
                {
                    equipment_info.equipment_info_data cardInfoData = Formula_cs.GetEquipInfoById(aItemInfo.item_id);
                    string itemName = MLangMgr.Inst().GetText(cardInfoData.name);
                    ShowItemText(this.curGachaType, false, itemName);
                }
            },
             (obj) => {//道具卡
                GameObject card = UICommonUtil.MakeItemCard(aItemInfo.item_id, aItemInfo.num, cardRootGo.gameObject);
                 card.transform.localPosition = new Vector3(0, 0, -60);
                 card.transform.localScale = Vector3.one;
                 // 显示抽取的物品的名字。
                 if (show_item_name_in_label)
                {
                    item_info.item_info_data cardInfoData = Formula_cs.GetItemInfoByID(aItemInfo.item_id);
                    string itemName = MLangMgr.Inst().GetText(cardInfoData.name);
                    ShowItemText(this.curGachaType, false, itemName);
                }
             },
            (obj) =>
            {//材料图纸
                // The blueprint row is cast from obj; a null row asserts and builds nothing. The
                // card is built from a new itemInfo marked eBulePrintItem, and the next handler
                // does the same with eBulePrintPlan.
                equipment_blueprint_info.equipment_blueprint_info_data data = (equipment_blueprint_info.equipment_blueprint_info_data)obj;
                if (data == null)
                {
                    Logger.Assert(false, "Error:equipment_blueprint_info.equipment_blueprint_info_data is null");
                }
                else
                {
                    itemInfo item_data = new itemInfo();
                    item_data.item_id = aItemInfo.item_id;
                    item_data.num = aItemInfo.num;
                    item_data.type = (int)EItemType.eBulePrintItem;
                    GameObject card = UICommonUtil.MakeMaterialItemCard(item_data, cardRootGo.gameObject);
                    card.transform.localPosition = new Vector3(0, 0, -60);
                    card.transform.localScale = Vector3.one;
                }
            },
            (obj) =>
            {
                equipment_blueprint_info.equipment_blueprint_info_data data = (equipment_blueprint_info.equipment_blueprint_info_data)obj;
                if (data == null)
                {
                    Logger.Assert(false, "Error:equipment_blueprint_info.equipment_blueprint_info_data is null");
                }
                else
                {
                    GameObject card = UICommonUtil.MakeMaterialItemCard(new itemInfo() { item_id = aItemInfo.item_id, num = aItemInfo.num, type = (int)EItemType.eBulePrintPlan }, cardRootGo.gameObject);
                }
            },
            null);
        }

        public void CardEffect()
        {
            GameObject go = GetRoot();
            if (null == go)
            {
                return;
            }
            // The effect is requested through an event rather than created here. Its root is the
            // picked slot's CardEffect node, and nothing happens if that node is missing.
            Transform trans = go.transform.Find("SubFrame2/GachaCard" + mClickCardIdx + "/GachaCard/CardEffect");
            if (trans != null)
            {
                Event_TowerOrRoleLevelupOrEvolve msg = new Event_TowerOrRoleLevelupOrEvolve();
                msg.effect_name = "Effect/FX_UI_004.prefab";
                msg.root_transform = trans;
                IEventFactory.GetInstance().SendEvent(msg); // 解决英雄界面打开抽英雄卡,卡牌特效UIPanel层级不对,其他UI挡住特效及卡背针对
            }
        }

        public void Card2Role()
        {
            GameObject go = GetRoot();
            if (null == go)
            {
                return;
            }
            // Hides the remind marker and removes the 2D card in the picked slot, then loads the
            // 3D card asynchronously. The loader is given this object and the name
            // "OnLoadFinished" as a string, so that method must keep its name.
            Transform cardFore = go.transform.Find("SubFrame2/GachaCard" + mClickCardIdx + "/GachaCard/CardFore");
            (cardFore.FindChild("GachaRemind")).gameObject.SetActive(false);
            if (cardFore.FindChild("CardItem").childCount > 0)
            {
                UnityEngine.Object.Destroy(cardFore.FindChild("CardItem").GetChild(0).gameObject);
            }
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/3DCard.prefab", this, "OnLoadFinished", true, default(ELoadAsyncChannel));
        }

        protected void OnLoadFinished(string name, AssetRef asset)
        {
            // The 3D card goes under the CardFore of the slot that mClickCardIdx names when the
            // load completes, not when it started.
            role = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            asset.AddRef();
            GameObject go = GetRoot();
            if (null == go)
            {
                return;
            }
            Transform cardFore = root.transform.Find("SubFrame2/GachaCard" + mClickCardIdx + "/GachaCard/CardFore");
            role.transform.parent = cardFore;
            role.transform.localPosition = new Vector3(0, 0, 0);
            role.transform.localScale = Vector3.one;
            // Suit number and icon come from selectCardRoleData, which ShowCard set for the picked
            // slot; the hero model load then starts from its avatar name.
            role.transform.FindChild("CharacterInfo/suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(selectCardRoleData.cardInfoData.number);
            int color = selectCardRoleData.cardInfoData.suits;
            role.transform.FindChild("CharacterInfo/suit_icon").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(color);

            ShowHero(selectCardRoleData.roleHeroInfo.avatar_name);
        }

        /// <summary>
        /// 清除英雄
        /// </summary>
        private void ClearHero()
        {
            // UnloadUnusedAssets runs only when a model was actually destroyed.
            if (hero != null)
            {
                GameObject.Destroy(hero);
                this.hero = null;
                Resources.UnloadUnusedAssets();
            }
        }

        /// <summary>
        /// 加载和显示英雄模型
        /// </summary>
        /// <param name="name"></param>
        private void ShowHero(string name)
        {
            // The old bundle and model are released before the new load. A name ending in "_3D" is
            // used as the bundle name as it is; any other name has its second '_' part wrapped, so
            // "AV_knight" becomes "CH_knight_3D". Such names need at least one '_'.
            DownloadManager.Instance.UnloadBundle(bundleName);
            ClearHero();
            bundleName = name;
            if (!name.EndsWith("_3D"))
            {
                string[] array = bundleName.Split(new char[] { '_' });
                bundleName = "CH_" + array[1] + "_3D";
            }
            // LoadBundle receives both the original name and the derived bundle name.
            DownloadManager.Instance.LoadBundle(name, bundleName, Onload3DFinish);
        }

        private void Onload3DFinish(string str, System.Object obj)
        {
            // The mode node inside the 3D card is turned to 135 degrees of yaw. The model is
            // parented under it with identity rotation, so it inherits that turn.
            GameObject tmpHero = role.transform.FindChild("heroShow/mode").gameObject;
            //改变英雄朝向
            Quaternion quat = Quaternion.identity;
            quat.eulerAngles = new Vector3(0, 135, 0);
            tmpHero.transform.localRotation = quat;

            // Cleared again so that a model from an earlier callback is not left beside the new
            // one.
            ClearHero();
            hero = LGameObject.Instantiate(obj as UnityEngine.Object) as GameObject;

            // A NavMeshAgent on the prefab is removed so the display model is not tied to
            // navigation.
            NavMeshAgent nm = hero.GetComponent<NavMeshAgent>();
            if (nm != null)
            {
                UnityEngine.Object.Destroy(nm);
            }
            hero.transform.parent = tmpHero.transform;
            // Model scale comes from scale_factor_menu; for example 1.5 gives (1.5, 1.5, 1.5).
            float scalar = selectCardRoleData.roleHeroInfo.scale_factor_menu;
            hero.transform.localScale = new Vector3(scalar, scalar, scalar);
            hero.transform.localPosition = Vector3.zero;
            hero.transform.localRotation = Quaternion.identity;
            hero.AddComponent("RoleAnimationMonoHandler");
            // Render queue and layer follow this frame's layer index, so the model is drawn
            // together with the frame.
            hero.SetRedererQAndLayer(GetLayerIndex());
            hero.SetActive(true);

            // The new-hero frame opens at once with the large head sprite. A timer of 2000 later
            // opens the teaching card frame with the same role data.
            GetNewHeroFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetNewHeroFrame) as GetNewHeroFrame;
            frame.name = UtilForFrame.GetRoleHeadUISpriteByBasicAvatar(selectCardRoleData.roleHeroInfo.icon_name, UtilForFrame.EHeadIconSize.eLarge);
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eGetNewHeroFrame);

            int timerid = 0;
            TimerFactory.GetInstance().CreateAndStart(2000, () =>
            {
                NoviceTeachingCardFrame narrfame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eNoviceTeachingCard) as NoviceTeachingCardFrame;
                narrfame.rd = selectCardRoleData;
                narrfame.is_show_mode = true;
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eNoviceTeachingCard);
            }, out timerid, false, false, true);

            // NewbieGachaEnd reaches the listener that OnActive registered,
            // UICommonUtil.NewbieGachaEnd.
            ZensaRix.Event.EventSystem.Instance().DispatchEvent("NewbieGachaEnd", null);
        }

        public void ClearHeroModal()
        {
            // Destroys the 3D card if one was made; the hero model under it is handled by
            // ClearHero.
            if (null == role)
            {
                return;
            }

            UnityEngine.Object.Destroy(role);
        }

        public void DeactiveCardBtnLabel(bool enable)
        {
            for (int i = 1; i <= GACHA_CARD_NUM; i++)
            {
                // Sets the card button in all four slots; the root must be loaded, because this
                // loop does not check it.
                GetRoot().transform.Find("SubFrame2/GachaCard" + i + "/GachaCard_ForeFrame/CardBack/Button").gameObject.SetActive(enable);
            }
        }

        public void CardEffect(int i)
        {
            GameObject go = GetRoot();
            if (null == go)
            {
                return;
            }
            // Same as CardEffect() but for slot i; mClickCardIdx is left unchanged.
            Transform trans = go.transform.Find("SubFrame2/GachaCard" + i + "/GachaCard/CardEffect");
            if (trans != null)
            {
                Event_TowerOrRoleLevelupOrEvolve msg = new Event_TowerOrRoleLevelupOrEvolve();
                msg.effect_name = "Effect/FX_UI_004.prefab";
                msg.root_transform = trans;
                IEventFactory.GetInstance().SendEvent(msg); // 解决英雄界面打开抽英雄卡,卡牌特效UIPanel层级不对,其他UI挡住特效及卡背针对
            }
        }

        public void Card2SoulTips(int num)
        {
            if (null == GetRoot())
            {
                return;
            }
            // Same text as Card2SoulTips(), but with the given count instead of SoulNum.
            MessageBox.Show(MLangMgr.Inst().GetText(101041) + "X" + num, EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }

        public void SetIndex(int i)
        {
            // Sets the picked slot without loading anything; ShowCard and the 3D card steps read
            // it.
            mClickCardIdx = i;
        }

        public void Card2Role(int i)
        {
            GameObject go = GetRoot();
            if (null == go)
            {
                return;
            }
            Transform cardFore = go.transform.Find("SubFrame2/GachaCard" + i + "/GachaCard/CardFore");
            (cardFore.FindChild("GachaRemind")).gameObject.SetActive(false);
            if (cardFore.FindChild("CardItem").childCount > 0)
            {
                UnityEngine.Object.Destroy(cardFore.FindChild("CardItem").GetChild(0).gameObject);
            }
            // The slot is stored before the async load, so OnLoadFinished parents the 3D card
            // under slot i and uses that slot's data.
            mClickCardIdx = i;
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/3DCard.prefab", this, "OnLoadFinished", true, default(ELoadAsyncChannel));
        }

        public void ShowItemText(EGachaType type, bool before, string gacha_name = "")
        {
            // Writes the result label for type. Before the draw it names the reward item from the
            // gacha row and hides the bonus tip; after the draw it names the drawn card, the item
            // and gacha_num.
            UILabel gachaLabel = GetRoot().transform.FindChild("SubFrame2/label_liest").gameObject.GetComponent<UILabel>();
            var normalGemOneGachaRewardTipGo = GetRoot().transform.Find(gachaOneAddRewardTextPath);
            var bGemOneDouble = Formula_cs.DoubleOpening((int)TabType.GacheDouble);
            if (gachaLabel != null)
            {
                int gacha_item = Formula_cs.GetGachaByType((int)type).gacha_item;
                int gacha_num = Formula_cs.GetGachaByType((int)type).gacha_num;
                string itemName = MLangMgr.Inst().GetText(Formula_cs.GetItemInfoByID(gacha_item).name);
                if (before)
                {
                    gachaLabel.text = MLangMgr.Inst().GetTextById(101366, new string[] { itemName });
                    normalGemOneGachaRewardTipGo.gameObject.SetActive(false);
                }
                else
                {
                    gachaLabel.text = MLangMgr.Inst().GetTextById(101367, new string[] { gacha_name, itemName, gacha_num.ToString() });
                    // The bonus tip shows only for the gem one-draw while GacheDouble is open. Its
                    // text uses the first reward of the first entry in that activity's dones list,
                    // so a reward count of 50 gives the reward name and "50". The activity must be
                    // in dataDic and both lists must be non-empty.
                    if (bGemOneDouble && type == EGachaType.eGemGacha)
                    {
                        normalGemOneGachaRewardTipGo.gameObject.SetActive(true);
                        UILabel normalGachaOneDoubleTipLabel = normalGemOneGachaRewardTipGo.GetComponent<UILabel>();
                        var welfareActivityData = WelfareAwardData.Inst().dataDic[(int)TabType.GacheDouble];
                        var dones = welfareActivityData.activityData.dones;
                        var bases = dones[0].rewards;
                        var langKey = Formula_cs.GetLangNameByID(bases[0].id);
                        string rewardName = MLangMgr.Inst().GetText(langKey);
                        normalGachaOneDoubleTipLabel.text = MLangMgr.Inst().GetTextById(910902, new[] { rewardName, bases[0].num.ToString() });
                    }else
                        normalGemOneGachaRewardTipGo.gameObject.SetActive(false);
                }
            }
        }

        public void ShowBoxItemText()
        {
            UILabel gachaLabel = GetRoot().transform.FindChild("SubFrame2/label_liest").gameObject.GetComponent<UILabel>();
            if (gachaLabel != null)
            {
                // Writes the soul-box result text for the current type with the reward item's name
                // and gacha_num; the bonus tip is always hidden here.
                int gacha_item = Formula_cs.GetGachaByType((int)mCurGachaType).gacha_item;
                string itemName = MLangMgr.Inst().GetText(Formula_cs.GetItemInfoByID(gacha_item).name);
                int gacha_num = Formula_cs.GetGachaByType((int)mCurGachaType).gacha_num;
                gachaLabel.text = MLangMgr.Inst().GetTextById(101365, new string[] { itemName, gacha_num.ToString() });
            }
            var normalGachaOneDoubleTipGo = GetRoot().transform.Find(gachaOneAddRewardTextPath);
            normalGachaOneDoubleTipGo.gameObject.SetActive(false);
        }

        public override void CloseByAndroidBackBtn()
        {
            // The Android back key runs the base handling first, then closes the frame the same
            // way as the close button.
            base.CloseByAndroidBackBtn ();
            OnClickCloseFrame(null, null, string.Empty);
        }

        #endregion//Mono回调接口
    }
}
