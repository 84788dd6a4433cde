/*
 * Drives the home screen. It loads the home UI prefab, fills the player header from LocalUserData,
 * and lays out the feature buttons by unlock state and guide progress. OnActive subscribes many
 * handlers to GUIEventMgr slots, refresh delegates and IEventFactory events, and OnDeactive
 * removes the same set, so the two lists must stay paired. Most click handlers check a feature
 * gate and then forward to another frame through GUIFrameMgrFactory. While the frame is active,
 * timers rotate a two-board activity banner and re-check the roulette time window. Separate
 * routines drive the 3D island: unlock effects, arrows, halos, lock chains, double-drop icons and
 * resource glows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.MLan;
using ZensaRix.Plat;
using Welvavex.Logic.UData;
using Welvavex.Logic.Stage;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.NewbieGuide;
using ZensaRix.Time;
using ZensaRix.Res;
using Welvavex.Logic.Util;
using ZensaRix.Time;
using Welvavex.Logic.Scene;
using ZensaRix.Event;
using Logger = ZensaRix.Util.Logger;
namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Home screen frame. Its UI root comes from OnLoadAsset, and its event wiring lives only
    /// between OnActive and OnDeactive. Helpers that call GetRoot() expect the prefab to be
    /// instantiated already. Several of them dereference Find results directly, so a renamed prefab
    /// node fails with an exception rather than being skipped.
    /// </summary>
    public class HomeFrame :  GUIFrameDefaultImpl
    {
        /// <summary>
        /// These static highlight flags are shared across all instances. Inside this class, the
        /// army, activity, daily quest and form flags are only read and reset to false when the
        /// matching screen is opened. Nothing here sets any of them to true.
        /// </summary>
        public static bool ARMY_BTN_HIGHTLIGHT = false;
		public static bool ACTIVITY_BTN_HIGHTLIGHT = false;
		public static bool DAILYQUEST_BTN_HIGHTLIGHT = false;
		public static bool RING_BTN_HIGHTLIGHT = false;
		public static bool FORM_BTN_HIGHTLIGHT = false;
		public static bool LEVELUP_HINT = false; 
		public static bool EVOLVE_HINT = false;
		public static bool ADD_SOLDIER_HINT = false;
		public static bool ADD_STAR_HINT = false;
        /// <summary>
        /// The UI paths below are relative to the frame root and are resolved with Transform.Find
        /// or FindChild, where '/' separates hierarchy levels. If a node is renamed in the prefab,
        /// Find returns null, and the .gameObject or GetComponent call that follows it throws.
        /// </summary>
        public const string ButtonMain = "Anchor_RB/Pop/Panel/ButtonMain";
        public const string Btn_Activities = "Anchor_RB/Pop/PanelV/GrpV/ActivitiesBtn";
        public const string Btn_Guard = "Anchor_RB/Pop/PanelH/GrpH/GuardBtn";
        public const string Btn_Roulette = "Anchor_RT/RouletteBtn";
        public const string Btn_Activity = "Anchor_RT/ActivityBtn";
        public const string Btn_FirstPay = "Anchor_RT/FirstPay";
        public const string Btn_BuyDmd = "Anchor_RT/BuyDmd";
        public const string Btn_Formation = "Anchor_RB/Pop/PanelV/GrpV/FormationBtn";
        public const string Btn_Army = "Anchor_RB/Pop/PanelH/GrpH/ArmyBtn";
        public const string Btn_Bag = "Anchor_RB/Pop/PanelH/GrpH/BagBtn";
        public const string Btn_Friend = "Anchor_RB/Pop/PanelH/GrpH/FriendBtn";
        public const string Btn_Mail = "Anchor_RB/Pop/PanelH/GrpH/MailBtn";
        public const string Btn_Faith = "Anchor_RB/Pop/PanelH/GrpH/FaithBtn";
        public const string Btn_Talk = "Anchor_LB/Talk";
        public const string Btn_CheckIn = "Anchor_LT/checkInBtn";
        public const string Btn_Quest = "Anchor_RT/QuestBtn";
        public const string Btn_DailyQuest = "Anchor_RT/DailyQuestBtn";
        public const string Btn_Strong = "Anchor_LT/Strong";
        public const string Btn_Shop = "Anchor_RT/ShopBtn";
		public const string Lab_Vip = "Anchor_LT/PlayerAInfo/VIP/VipLab";
		public const string Lab_PlayerLevel = "Anchor_LT/PlayerAInfo/playerA_Icon/Label";
        public const string Icon_Vip = "Anchor_LT/PlayerAInfo/VIP";
        public const string Icon_Exp = "Anchor_LT/PlayerAInfo/Exp/Exp_icon";
        /// <summary>
        /// Bottom-bar slot nodes. UnlockBottomBtn spells out the same paths as literal strings
        /// instead of using these constants, and the BOTTOM_POS constants repeat them too. A path
        /// change must be made in all three places.
        /// </summary>
        public const string Pos_H1 = "Anchor_RB/Pop/PanelH/GrpH/PosH1";
        public const string Pos_H2 = "Anchor_RB/Pop/PanelH/GrpH/PosH2";
        public const string Pos_H3 = "Anchor_RB/Pop/PanelH/GrpH/PosH3";
        public const string Pos_H4 = "Anchor_RB/Pop/PanelH/GrpH/PosH4";
        public const string Pos_H5 = "Anchor_RB/Pop/PanelH/GrpH/PosH5";
        public const string Pos_H6 = "Anchor_RB/Pop/PanelH/GrpH/PosH6";
        /// <summary>
        /// Icon nodes whose Animation components PlayGetGoldAnim and PlayGetGemAnim play when
        /// resources are gained.
        /// </summary>
        public const string gold = "Anchor_LT/gold/gold_icon";
        public const string gem = "Anchor_LT/gem/gem_icon";
        /// <summary>
        /// Prefab paths of the two unlock particle effects that Unlock3DBuilding plays one after
        /// the other. They are passed by name inside an event and are not loaded by this frame.
        /// </summary>
        public const string BUILDING_UNLOCK_EFFECT_3D_1 = "Effect/FX_Island_Unlock_effect_Draw.prefab";
        public const string BUILDING_UNLOCK_EFFECT_3D_2 = "Effect/FX_Island_Unlock_effect_Bozz.prefab";
        /// <summary>
        /// Scene paths found with GameObject.Find, so they are absolute in the scene hierarchy
        /// rather than relative to the UI root. RefreshPvpMap looks for its gold and diamond glow
        /// children under BUILDING_MINE_3D.
        /// </summary>
        public const string BUILDING_ARENA_3D = "Home_LD/SC_Parts_Island_home/SC_Island_Canyon";
        public const string BUILDING_GUILD_3D = "Home_LD/SC_Parts_Island_home/SC_island_Ice";
        public const string BUILDING_BOSS_3D = "Home_LD/SC_Parts_Island_home/SC_island_boss";
        public const string BUILDING_MINE_3D = "Home_LD/SC_Parts_Island_home/SC_Island_Desert";
        public const string BUILDING_MAP_3D = "Home_LD/SC_Parts_Island_home/SC_island_store2";
        public const string CHAIN = "/Lock";
        /// <summary>
        /// Lock-chain objects, each being its island path plus the CHAIN suffix. Unlock3DBuilding
        /// hides them through ActiveGO once the island's feature reaches the first-time or normal
        /// state.
        /// </summary>
        public const string BUILDING_ARENA_CHAIN = "Home_LD/SC_Parts_Island_home/SC_Island_Canyon/Lock";
        public const string BUILDING_GUILD_CHAIN = "Home_LD/SC_Parts_Island_home/SC_island_Ice/Lock";
        public const string BUILDING_BOSS_CHAIN = "Home_LD/SC_Parts_Island_home/SC_island_boss/Lock";
        public const string BUILDING_MINE_CHAIN = "Home_LD/SC_Parts_Island_home/SC_Island_Desert/Lock";
        /// <summary>
        /// Child names looked up with Transform.Find relative to the mine island object. Exactly
        /// one of them is shown, or neither, depending on pending PVP output.
        /// </summary>
        public const string BUILDING_RES_GOLD = "LD_effect_GoldEffect";
        public const string BUILDING_RES_DIAMOND = "LD_effect_DiamondEffect";
        /// <summary>
        /// Building nodes passed to Unlock3DBuilding as its unlock_sign_building argument, together
        /// with each island's chain and effect root.
        /// </summary>
        public const string BUILDING_ARENA = "Home_LD/SC_Parts_Island_home/SC_Island_Canyon/SC_Parts_jingjichang";
        public const string BUILDING_GUILD = "Home_LD/SC_Parts_Island_home/SC_island_Ice/SC_Island_gonghui_room";
        public const string BUILDING_BOSS = "Home_LD/SC_Parts_Island_home/SC_island_boss/SC_Parts_Island_go";
        public const string BUILDING_MINE = "Home_LD/SC_Parts_Island_home/SC_Island_Desert/SC_Parts_Island_gold_01";
        /// <summary>
        /// Anchors that PlayEffect sends with its event so the unlock particles appear there. If
        /// GameObject.Find misses one, PlayEffect returns without sending anything.
        /// </summary>
        public const string BUILDING_ARENA_EFFECT_ROOT = "Home_LD/SC_Parts_Island_home/SC_Island_Canyon/Unlock_point_Canyon";
        public const string BUILDING_GUILD_EFFECT_ROOT = "Home_LD/SC_Parts_Island_home/SC_island_Ice/Unlock_point_Ice";
        public const string BUILDING_BOSS_EFFECT_ROOT = "Home_LD/SC_Parts_Island_home/SC_island_boss/Unlock_point_boss";
        public const string BUILDING_MINE_EFFECT_ROOT = "Home_LD/SC_Parts_Island_home/SC_Island_Desert/Unlock_point_Desert";
        /// <summary>
        /// Layout slot nodes. UnlockLeftBtn and UnlockTopBtn copy a slot's localPosition onto a
        /// button, which closes the gap left by a locked feature.
        /// </summary>
        public const string LEFT_POS_1 = "Anchor_LT/PosH1";
        public const string LEFT_POS_2 = "Anchor_LT/PosH2";
        public const string RIGHT_POS_1 = "Anchor_RB/Pop/PanelV/GrpV/PosH1";
        public const string RIGHT_POS_2 = "Anchor_RB/Pop/PanelV/GrpV/PosH2";
        public const string TOP_POS_1 = "Anchor_RT/PosH1";
        public const string TOP_POS_2 = "Anchor_RT/PosH2";
        public const string TOP_POS_3 = "Anchor_RT/PosH3";
        public const string TOP_POS_4 = "Anchor_RT/PosH4";
        public const string BOTTOM_POS_1 = "Anchor_RB/Pop/PanelH/GrpH/PosH1";
        public const string BOTTOM_POS_2 = "Anchor_RB/Pop/PanelH/GrpH/PosH2";
        public const string BOTTOM_POS_3 = "Anchor_RB/Pop/PanelH/GrpH/PosH3";
        public const string BOTTOM_POS_4 = "Anchor_RB/Pop/PanelH/GrpH/PosH4";
        public const string BOTTOM_POS_5 = "Anchor_RB/Pop/PanelH/GrpH/PosH5";
        public static bool SHOW_DAILY_QUESTS = false;

        /// <summary>
        /// Chooses which arrow field on HomeFeatureUnlockResInterface ActiveArrow toggles. Each
        /// value matches exactly one field there.
        /// </summary>
        public enum EHome_Arrow
        {
            eMapArrow,
            eArenaArrow,
            eGuildArrow,
            eBossArrow,
            eMineArrow,
        }

        //farther gameobject name
        private string ShowSpecificRoot = "Anchor_LB/ActivityGameNoteInfo";
        //specific show list
        private List<ActivityQuestData> ShowSpecificList = new List<ActivityQuestData>();
        /// <summary>
        /// After RefreshShowSpecific runs, this holds two transforms. Index 0 is the board on
        /// screen and index 1 is the board that slides in next. ShowSpecificLoop swaps them after
        /// each animation so that this stays true.
        /// </summary>
        private List<Transform> ShowSpecificBoard = new List<Transform>();
        //specific show timer
        private int ShowSpecificTimerId = -1;
        //specific show current show
        private int ShowSpecificCurActivityIndex = 0;
        /// <summary>
        /// Id of the roulette timer created in OnActive, -1 until then. OnDeactive passes it to
        /// TimerFactory.Remove.
        /// </summary>
        private int rouletteTime = -1;
        
        //position dictionary
        public Dictionary<string, Vector3> posDic = new Dictionary<string, Vector3>();

        //hand dictionary 
        private Dictionary<string, GameObject> hand_dic = new Dictionary<string, GameObject>();

        /// <summary>
        /// Cached in OnActive before ShowRoulette first runs. While it is null, ShowRoulette logs a
        /// warning and changes nothing.
        /// </summary>
        GameObject rouletteObj = null;
        //left resultion gameobject
        private GameObject asset_go = null;
        private GameObject mask = null;

        //add label
        UILabel label = null;

        //halo
        GameObject go_halo_res_mine = null;
        /// <summary>
        /// ShowNewFeatureHalo reassigns these from GameObject.Find every time it handles the
        /// matching state. They keep whatever object was found last, or null.
        /// </summary>
        GameObject go_halo_shop = null;
        GameObject go_halo_tower = null;
        GameObject go_halo_arena = null;
        GameObject go_halo_guild = null;
        GameObject go_halo_summon = null;
        GameObject go_halo_newmap = null;
        GameObject go_halo_boss = null;
        GameObject go_halo_res_mine_text = null;
        GameObject go_halo_shop_text = null;
        GameObject go_halo_tower_text = null;
        GameObject go_halo_arena_text = null;
        GameObject go_halo_guild_text = null;
        GameObject go_halo_summon_text = null;
        GameObject go_halo_newmap_text = null;
        GameObject go_halo_boss_text = null;
        GameObject go_menu_army_btn = null;

        /// <summary>
        /// The id is forwarded unchanged to GUIFrameDefaultImpl. The UI objects are created in
        /// OnLoadAsset, not here.
        /// </summary>
        public HomeFrame(int id)
            : base(id)
        {
        }

        /// <summary>
        /// Registers the home and social-home remind judges once. OnDestroy unregisters the same
        /// two, so they last for the frame's whole lifetime rather than a single activation.
        /// </summary>
        public override void OnInitOnce()
        {
            RemindJudge.GetInstance().RegisterRemindJudge_Home();
            RemindJudge.GetInstance().RegisterRemindJudge_SocialHome();
        }

        //home页面激活时，注册消息回调函数
        public override void OnActive()
        {
            base.OnActive();
            // These three refreshes run before any handler is subscribed, so they are plain calls.
            // They cover state that may have changed while the frame was inactive and not
            // listening.
            RefreshFirstPay();
            UpdateSpecialRewards();
            RefreshDoubleIcon();
            // Empties the hand dictionary for this activation. Clear only drops the entries;
            // unlike ClearBackground, it does not destroy the objects they point to.
            hand_dic.Clear();
            // Every += below is matched by a -= in OnDeactive. Delegate removal compares target
            // and method, so a new delegate that wraps the same method removes the earlier one. A
            // handler added here but not removed there keeps firing after the frame hides and is
            // attached twice on the next activation.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eTempMap] += new GUIEventMgr.EventFunction(OnHome2SelectMap);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eNewbieHome2Activity] += new GUIEventMgr.EventFunction(OnNewbieHome2Activity);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Mail] += new GUIEventMgr.EventFunction(OnHome2Mail);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Battle] += new GUIEventMgr.EventFunction(OnHome2Battle);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Market] += new GUIEventMgr.EventFunction(OnHome2Market);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Troops] += new GUIEventMgr.EventFunction(OnHome2Troops);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eTroops2Home] += new GUIEventMgr.EventFunction(OnTroops2Home);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLevelUpFrame_Open] += new GUIEventMgr.EventFunction(OnOpenLevelUpFrame);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2GemList] += new GUIEventMgr.EventFunction(OnHome2GemList);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Tactics] += new GUIEventMgr.EventFunction(OnHome2Tactics);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2SoldierList] += new GUIEventMgr.EventFunction(OnHome2SoldierList);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSoldierList2SoldierBase] += new GUIEventMgr.EventFunction(OnSoldierList2SoldierBase);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSoldierBase2SoldierList] += new GUIEventMgr.EventFunction(OnSoldierBase2SoldierList);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2SkillsTree] += new GUIEventMgr.EventFunction(OnHome2SkillsTree);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Form] += new GUIEventMgr.EventFunction(OnHome2Form);
            // UICommonUtil handlers are static methods, so the delegate has no instance target,
            // but subscription and removal work the same way.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2PlayerInfo] += new GUIEventMgr.EventFunction(UICommonUtil.OnHome2PlayerInfo);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaFrame_Open] += new GUIEventMgr.EventFunction(OnOpenGachaFrame);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Social] += new GUIEventMgr.EventFunction(OnHome2Social);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2DailyGift] += new GUIEventMgr.EventFunction(OnHome2DailyGift);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Quest] += new GUIEventMgr.EventFunction(OnHome2Quest);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2DailyQuest] += new GUIEventMgr.EventFunction(OnHome2DailyQuest);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOnHomeVipFrame] += new GUIEventMgr.EventFunction(OnHomeVipFrame);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold] += new GUIEventMgr.EventFunction(UICommonUtil.OnBuyGold);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyPower] += new GUIEventMgr.EventFunction(UICommonUtil.OnBuyPower);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOpenPlatformCenter] += new GUIEventMgr.EventFunction(ShowPartyCenterViwe);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Bag] += new GUIEventMgr.EventFunction(OnHomeToPackage);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Faith] += new GUIEventMgr.EventFunction(OnHome2Faith);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Activity] += new GUIEventMgr.EventFunction(Home2Activity);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeFirstPay] += new GUIEventMgr.EventFunction(HomeFirstPay);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBeStronger] += new GUIEventMgr.EventFunction(OnChangeStrong);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShowStalkFrame] += new GUIEventMgr.EventFunction(OnShowTalk);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeRoulette] += new GUIEventMgr.EventFunction(OnClickRoultte);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOperateActivity] += new GUIEventMgr.EventFunction(OnOperateActivity);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShowSpecificClick] += new GUIEventMgr.EventFunction(ShowSpecificClick);
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePayShop] += new GUIEventMgr.EventFunction(OnHome2Shop);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeToSpecalReWard] += new GUIEventMgr.EventFunction(OnHome2SpecalReWard);
            //add for refresh
            GUIEventMgr.EventRefreshUIAfterBuyCB  += new GUIEventMgr.EventRefreshUIAfterBuy(UpdateBaseMeta);
            GUIEventMgr.EventRefreshUICB += new GUIEventMgr.EventRefreshUI(UpdateBaseMeta);
            GUIEventMgr.EventRefreshUICB += new GUIEventMgr.EventRefreshUI(OnEventRefreshQuestUICB);
            GUIEventMgr.EventRefreshUICB += new GUIEventMgr.EventRefreshUI(OnEventRefreshDailyQuestUICB);
            GUIEventMgr.EventRefreshUICB += new GUIEventMgr.EventRefreshUI(OnEventRefreshMailUICB);
            GUIEventMgr.EventRefreshUICB += new GUIEventMgr.EventRefreshUI(OnEventRefreshSignUICB);
            GUIEventMgr.EventRefreshUICB += new GUIEventMgr.EventRefreshUI(OnEventRefreshHomeBagCB);
            GUIEventMgr.EventRefreshUICB += new GUIEventMgr.EventRefreshUI(ShowRoulette);
            GUIEventMgr.EventRefreshUICB += new GUIEventMgr.EventRefreshUI(RefreshFirstPay);
            GUIEventMgr.EventRefreshUICB += new GUIEventMgr.EventRefreshUI(UpdateSpecialRewards);
            GUIEventMgr.EventRefreshUICB += new GUIEventMgr.EventRefreshUI(OnEventRefreshOprationUICB);
            // The mail button dot also listens on the dedicated mail delegate, so mail changes can
            // refresh it without a general UI refresh.
            GUIEventMgr.EventMailRefeshUI += new GUIEventMgr.MailRefeshUI(OnEventRefreshMailUICB);
            
            // IEventFactory registrations map an event id to a handler that takes EventDataBase.
            // InitSocialHomeRemind serves two ids and InitMailRemind serves two ids, and
            // OnDeactive unregisters each pair separately.
            IEventFactory.GetInstance().RegisterEvent(Event_SignUpdateWellfareRemind.EVENT_ID, OnUpdateWellfareRemindCB);
            IEventFactory.GetInstance().RegisterEvent(Event_ReceivePowerRemind.EVENT_ID, InitSocialHomeRemind);
            IEventFactory.GetInstance().RegisterEvent(Event_ReceiveFriendRemind.EVENT_ID, InitSocialHomeRemind);
            IEventFactory.GetInstance().RegisterEvent(Event_ReceiveMail.EVENT_ID, InitMailRemind);
            IEventFactory.GetInstance().RegisterEvent(Event_ReceiveIntelligence.EVENT_ID, InitMailRemind);

            IEventFactory.GetInstance().RegisterEvent(Event_UpdateMainFeature.ID, UpdateMainFeature);
            IEventFactory.GetInstance().RegisterEvent(Event_GuiNotice.EVENT_ID, OnGuiUpdate);
            IEventFactory.GetInstance().RegisterEvent(Event_ShowMarquee.EVENT_ID, ShowMarquee);
            IEventFactory.GetInstance().RegisterEvent(Event_RefreshNameAndIcon.EVENT_ID, RefreshNameAndIcon);
            IEventFactory.GetInstance().RegisterEvent(Event_GachaFree.EVENT_ID, ShowGachaFree);  
            // The string key 'updataPower' must match the name passed to UnregistEventListener in
            // OnDeactive exactly, otherwise the listener is never removed.
            EventSystem.Instance().RegistEventListener("updataPower", this.updataUIPower);
            // Hooks the PVP count reset callback, so the mine glow updates if that reset happens
            // while the home screen is open.
            ResetPVPCount.GetInstance().timeCb += RefreshPvpMap;
            // Direct call with a freshly built event, so the marquee appears immediately instead
            // of waiting for the next Event_ShowMarquee.
            ShowMarquee(new EventDataBase(Event_ShowMarquee.EVENT_ID));

            //update btn remind
            UITweenerToggleGroup tg = (UITweenerToggleGroup)GetRoot().transform.FindChild(ButtonMain).GetComponent(typeof(UITweenerToggleGroup));
            // When the bottom-right menu opens or closes, the toggle group calls ToggleBtn, which
            // re-evaluates the aggregate red dot on the main button.
            tg.toggleCallBack = ToggleBtn;

            // InitRemind receives curIsOpen as read before tg.Init() runs, and sets the aggregate
            // dot and every button dot from that state.
            InitRemind(tg.curIsOpen);
            tg.Init(); 

            ChangeCheckInBtnStatus();
            UICommonUtil.UpdateQuestBtn(GetRoot());
            // Resets army_or_form to 0 on each activation. OnHome2Troops sets it to 1 and
            // OnHome2Form sets it to 2 just before leaving the home screen.
            UICommonUtil.army_or_form = 0;

			// Cached before the first ShowRoulette call below, which returns early while this
			// reference is null.
			rouletteObj = GetRoot().transform.FindChild(Btn_Roulette).gameObject;
            // The activity button is shown only when WelfareAwardData holds at least one activity
            // quest. UnlockNewFeatureBtn runs later in this method and can hide it again based on
            // guide_id.
            GetRoot().transform.FindChild(Btn_Activity).gameObject.SetActive(WelfareAwardData.Inst().ActivityQuestsDic.Count>0);
			ShowRoulette();
			// Creates a timer that calls ShowRoulette again, so the button follows the roulette
			// time window while the screen stays open. Its id is stored in rouletteTime so
			// OnDeactive can remove it.
			TimerFactory.GetInstance().CreateAndStart(10000,ShowRoulette,out rouletteTime,true,false,false);

            //lose enter home show frame
            if (UICommonUtil.LOSE_HOME != UICommonUtil.ELose2Home.eNone)
            {
                // Returning after a lost battle opens a follow-up screen. eLose2HeroReforce opens
                // the formation screen, eHomeShowRecover opens nothing, and any other non-eNone
                // value opens the troop list. The handlers are called directly with null objects
                // and an empty command.
                if (UICommonUtil.LOSE_HOME == UICommonUtil.ELose2Home.eLose2HeroReforce)
                {
                    OnHome2Form(null, null, string.Empty);
                }
                else if (UICommonUtil.LOSE_HOME != UICommonUtil.ELose2Home.eHomeShowRecover)
                {
                    OnHome2Troops(null, null, string.Empty);
                }
                // Cleared afterwards so the redirect happens once and not on every later
                // activation of the home frame.
                UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eNone;
            }

            // Social dot, 3D island state, button layout, PVP glow, gacha indicator and banner are
            // all refreshed directly here. Their events are not received while the frame is
            // inactive.
            InitSocialHomeRemind(null);
            ClearBackground(string.Empty);
            Unlock3DBuildings();
            UnlockNewFeatureBtn();
            RefreshPvpMap();
            ShowGachaFree(null);
            // Builds the rotating activity banner last. With two or more entries it starts a
            // timer, which OnDeactive removes.
            RefreshShowSpecific();
        }

        /// <summary>
        /// Click on a banner board or similar sender. Any pending activity highlight is cleared
        /// first. The command text is then parsed as a tab index for the activity reward frame,
        /// which is forwarded afterwards. Banner boards store the activity's act_type as their
        /// EventMsg string.
        /// </summary>
        private void ShowSpecificClick(GameObject go, UnityEngine.Object obj, string command)
        {
			if (HomeFrame.ACTIVITY_BTN_HIGHTLIGHT){
				HomeFrame.ACTIVITY_BTN_HIGHTLIGHT = false;
			}
            //open ActitRewdConl from home
            ActitRewdConl home = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eActivReward) as ActitRewdConl;
            int type = -1;
            // For text that is not numeric, TryParse returns false and cur_tab keeps its previous
            // value. For example, the command "7" sets cur_tab to 7, while "abc" leaves it
            // unchanged. The frame is forwarded in both cases.
            if (int.TryParse(command,out type))
            {
                home.cur_tab = type;
            }
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eActivReward);
        }

        /// <summary>
        /// Goes through ConfirmPurchaseTransaction with SpecalReWardFrame given as all four
        /// callbacks. Whichever outcome the platform reports, the same frame-choosing method runs.
        /// </summary>
        private void OnHome2SpecalReWard(GameObject go, object obj, string command)
        {
            PlatformFactory.GetInstance().ConfirmPurchaseTransaction(SpecalReWardFrame, SpecalReWardFrame, SpecalReWardFrame, SpecalReWardFrame);
            {
                return;
            }
        }

        /// <summary>
        /// Chooses the frame from IsSpecialRewards: false activates the generic pay frame, true
        /// activates the special recharge rewards frame. The event data is ignored.
        /// </summary>
        void SpecalReWardFrame(EventDataBase data)
        {
            bool flag = Welvavex.Logic.UData.LocalUserData.GetInstance().IsSpecialRewards();
            if (flag == false)
            {
                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.ePayFrame);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eSpecialRechargeRewardsFrame);

            }
        }

        /// <summary>
        /// Same pattern as OnHome2SpecalReWard, but every platform outcome ends up opening the pay
        /// frame.
        /// </summary>
        private void OnHome2Shop(GameObject go, object obj, string command)
        {
            PlatformFactory.GetInstance().ConfirmPurchaseTransaction(ActivePayFrame, ActivePayFrame, ActivePayFrame, ActivePayFrame);
            {
                return;
            }
            
        }

        /// <summary>
        /// Shared callback for all four purchase-confirmation outcomes of the shop click. The event
        /// data is ignored.
        /// </summary>
        private void ActivePayFrame(EventDataBase data)
        {
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.ePayFrame);
        }

        //根据数据刷新显示
        private void RefreshShowSpecific()
        {
            // The banner stays hidden until the player's guide_id is above the activity fly guide
            // id. UnlockNewFeatureBtn uses the same threshold to hide the activity button.
            if (LocalUserData.GetInstance().userListData.guide_id <= Guide_NewFeatureActivityFly.GUIDE_ID)
            {
                GetRoot().transform.FindChild(ShowSpecificRoot).gameObject.SetActive(false);
                return;
            }
            // Both lists are rebuilt from scratch on each call, so activities that have ended drop
            // out at the next activation.
            ShowSpecificList.Clear();
            ShowSpecificBoard.Clear();
            foreach(var item in WelfareAwardData.Inst().ActivityQuestsDic)
            {
                // An activity qualifies when home_show is non-zero and its double event is
                // currently open. The Find keeps only the first activity per act_type, so two
                // entries of the same type give one banner entry, and dictionary enumeration order
                // decides which one is kept.
                if (item.Value.localData.home_show != 0 && Formula_cs.DoubleOpening(item.Value.localData.act_type) && ShowSpecificList.Find(p => p.localData.act_type == item.Value.localData.act_type) == null)
                {
                    ShowSpecificList.Add(item.Value);
                }
            }

            // With no qualifying activity the whole banner root is hidden and no timer is created,
            // so ShowSpecificTimerId stays -1.
            if (ShowSpecificList.Count <= 0)
            {
                GetRoot().transform.FindChild(ShowSpecificRoot).gameObject.SetActive(false);
                return;
            }
            GetRoot().transform.FindChild(ShowSpecificRoot).gameObject.SetActive(true);
            // Sorted ascending by home_show, so lower values are shown first. For example, entries
            // with home_show 3, 1 and 2 are displayed in the order 1, 2, 3.
            ShowSpecificList.Sort((p1,p2)=>p1.localData.home_show.CompareTo(p2.localData.home_show));
            // The two board transforms are looked up again on each call. Their order matters:
            // ShowSpecificLoop always writes into index 1 and animates index 0 out.
            ShowSpecificBoard.Add(GetRoot().transform.FindChild(ShowSpecificRoot + "/ActivityGameNoteInfo_Item/item/root_01/bk_01"));
            ShowSpecificBoard.Add(GetRoot().transform.FindChild(ShowSpecificRoot + "/ActivityGameNoteInfo_Item/item/root_02/bk_01"));
            // With exactly one activity the second board's parent is hidden and no timer starts,
            // so the banner stays static on board 0.
            if (ShowSpecificList.Count == 1)
            {
                ShowSpecificBoard[1].parent.gameObject.SetActive(false);
                ShowSpecificOne();
            } else
            {
                ShowSpecificBoard[1].parent.gameObject.SetActive(true);
                // With two or more activities, board 0 shows the first entry at once, and each
                // timer tick fills the hidden board with the next entry.
                ShowSpecificBoard[0].GetComponent<UITextureWrap>().textureFileName = ShowSpecificList[0].localData.icon;
                ShowSpecificBoard[0].GetComponent<BtnMonoHandler>().EventMsg = ShowSpecificList[0].localData.act_type.ToString();
                ShowSpecificBoard[0].FindChild("text").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(ShowSpecificList[0].localData.name);
                // The timer id is kept in ShowSpecificTimerId so OnDeactive can remove it and
                // reset it to -1. Create and Start are separate calls here.
                TimerFactory.GetInstance().Create(5000, ShowSpecificLoop, out ShowSpecificTimerId, true, true, true);
                TimerFactory.GetInstance().Start(ShowSpecificTimerId);
            }
        }

        /// <summary>
        /// Fills board 0 with the only activity's icon, its act_type as the click message, and its
        /// localized name.
        /// </summary>
        private void ShowSpecificOne()
        {
            ShowSpecificBoard[0].GetComponent<UITextureWrap>().textureFileName = ShowSpecificList[0].localData.icon;
            ShowSpecificBoard[0].GetComponent<BtnMonoHandler>().EventMsg = ShowSpecificList[0].localData.act_type.ToString();
            ShowSpecificBoard[0].FindChild("text").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(ShowSpecificList[0].localData.name);
        }

        /// <summary>
        /// On each tick the index advances and that activity is written into board 1, the hidden
        /// board. Board 0 plays the outgoing animation and board 1 the incoming one, then the two
        /// entries swap. With three activities the index goes 1, then 2; on the third tick it
        /// passes Count-1, so activity 0 is written and the index returns to 0.
        /// </summary>
        private void ShowSpecificLoop()
        {
            ShowSpecificCurActivityIndex++;
            // On wrap, element 0 is written directly and the index reset, so the cycle keeps the
            // sorted order without skipping the first entry.
            if(ShowSpecificCurActivityIndex > ShowSpecificList.Count - 1)
            {
                ShowSpecificBoard[1].GetComponent<UITextureWrap>().textureFileName = ShowSpecificList[0].localData.icon;
                ShowSpecificBoard[1].GetComponent<BtnMonoHandler>().EventMsg = ShowSpecificList[0].localData.act_type.ToString();
                ShowSpecificBoard[1].FindChild("text").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(ShowSpecificList[0].localData.name);
                ShowSpecificCurActivityIndex = 0;
            }else
            {
                ShowSpecificBoard[1].GetComponent<UITextureWrap>().textureFileName = ShowSpecificList[ShowSpecificCurActivityIndex].localData.icon;
                ShowSpecificBoard[1].GetComponent<BtnMonoHandler>().EventMsg = ShowSpecificList[ShowSpecificCurActivityIndex].localData.act_type.ToString();
                ShowSpecificBoard[1].FindChild("text").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(ShowSpecificList[ShowSpecificCurActivityIndex].localData.name);
            }
            ShowSpecificBoard[0].GetComponent<Animation>().Play("ActivityAnimInfo_01");
            ShowSpecificBoard[1].GetComponent<Animation>().Play("ActivityAnimInfo_02");
            // The swap keeps index 0 pointing at the board now on screen and index 1 at the hidden
            // one, which is what the next tick expects.
            Transform tran = ShowSpecificBoard[0];
            ShowSpecificBoard[0] = ShowSpecificBoard[1];
            ShowSpecificBoard[1] = tran;
        }

        /// <summary>
        /// Toggles the double-drop icons over the home buildings. It needs the BuildingText object
        /// and its HomeDoubleIconMono; if either is missing, or there are no grouped activities, it
        /// logs and leaves the icons unchanged. Each type found in dataDic sets its icon to the
        /// double-open state. Tower, world boss, arena and resource icons are forced off while
        /// their building's feature is locked.
        /// </summary>
        private void RefreshDoubleIcon()
        {
            GameObject building = GameObject.Find("Home_LD_Programing/BuildingText");
            if (building == null)
            {
                Logger.LogWarning("error:root is null");
                return;
            }
            HomeDoubleIconMono mono = building.GetComponent<HomeDoubleIconMono>();
            if (mono == null)
            {
                Logger.LogWarning("error:hdim is null");
                return;
            }
            // The grouped list is sorted in place with ActiviSort. When two entries control the
            // same icon, the later one's SetActive decides the final state.
            List<ActivityQuestData> datas = WelfareAwardData.Inst().GetActivityGroupByType();
            if (datas == null || datas.Count <= 0)
            {
                Logger.LogWarning("error:list is null");
                return;
            }
            datas.Sort(WelfareAwardData.Inst().ActiviSort);
            for (int i = 0, imax = datas.Count; i < imax; ++i)
            {
                // Types with no dataDic entry are skipped, so their icons keep whatever state they
                // had.
                if (!WelfareAwardData.Inst().dataDic.ContainsKey(datas[i].localData.act_type))
                {
                    continue;
                }
                bool show = Formula_cs.DoubleOpening(datas[i].localData.act_type);
                switch ((TabType)datas[i].localData.act_type)
                {
                    // Normal and hard PVE double drops share the explore icon. Whichever comes
                    // later in the sorted list decides whether it ends up shown.
                    case TabType.GenPveDoubleDrop:
                    case TabType.HardPveDoubleDrop:
                        if (mono.explore == null)
                        {
                            Logger.LogWarning("error:explore is null");
                        }
                        else
                        {
                            mono.explore.SetActive(show);
                        }
                        break;
                    // Each of the remaining cases has three outcomes: log when the icon reference
                    // is missing, force the icon off while the feature is locked, and otherwise
                    // follow the double-open flag.
                    case TabType.TowerDoubleDrop:
                        if (mono.tower == null)
                        {
                            Logger.LogWarning("error:tower is null");
                        }
                        else if (!Formula_cs.IsFeatureUnlock(EHomeFeature.eDefendTower))
                        {
                            mono.tower.SetActive(false);
                        }
                        else
                        {
                            mono.tower.SetActive(show);
                        }
                        break;
                    case TabType.WorldBossDoubleDrop:
                        if (mono.worldBoss == null)
                        {
                            Logger.LogWarning("error:worldBoss is null");
                        }
                        else if (!Formula_cs.IsFeatureUnlock(EHomeFeature.eWorldBoss))
                        {
                            mono.worldBoss.SetActive(false);
                        }
                        else
                        {
                            mono.worldBoss.SetActive(show);
                        }
                        break;
                    case TabType.PvpDoubleDrop:
                        if (mono.arena == null)
                        {
                            Logger.LogWarning("error:arena is null");
                        }
                        else if (!Formula_cs.IsFeatureUnlock(EHomeFeature.eHomeArena))
                        {
                            mono.arena.SetActive(false);
                        }
                        else
                        {
                            mono.arena.SetActive(show);
                        }
                        break;
                    case TabType.ResPvpDoubleDrop:
                        if (mono.resource == null)
                        {
                            Logger.LogWarning("error:resource is null");
                        }
                        else if (!Formula_cs.IsFeatureUnlock(EHomeFeature.eHomeRes))
                        {
                            mono.resource.SetActive(false);
                        }
                        else
                        {
                            mono.resource.SetActive(show);
                        }
                        break;
                    // Other activity types have no icon over a home building.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Shows at most one resource glow over the mine island, chosen by total pending PVP
        /// output: diamond first, then gold, else neither. For example, gold 500 with diamond 0
        /// shows only the gold glow, while gold 500 with diamond 3 shows only the diamond glow.
        /// </summary>
        private void RefreshPvpMap()
        {
            int gold = 0;
            int diamond = 0;
            // Both totals are returned through out parameters and start at 0 before the call.
            Formula_cs.GetPvpStageAllOutcome(out gold, out diamond);

            //refresh mine resource effect
            GameObject obj = GameObject.Find(HomeFrame.BUILDING_MINE_3D);
            // If the mine island is not in the scene, the method returns and both glows keep their
            // current state.
            if (obj == null)
            {
                return;
            }
            GameObject gold_obj = obj.transform.Find(HomeFrame.BUILDING_RES_GOLD).gameObject;
            GameObject diamond_obj = obj.transform.Find(HomeFrame.BUILDING_RES_DIAMOND).gameObject;
            if (gold_obj == null || diamond_obj == null)
            {
                return;
            }
            
            // Diamond output wins over gold, so both glows are never on at the same time.
            if (diamond > 0)
            {
                gold_obj.SetActive(false);
                diamond_obj.SetActive(true);
            }
            else if (gold > 0)
            {
                gold_obj.SetActive(true);
                diamond_obj.SetActive(false);
            }
            else
            {
                gold_obj.SetActive(false);
                diamond_obj.SetActive(false);
            }


        }

        private bool ShowFrameRecover()
        {
            return true;
        }


        /// <summary>
        /// Shows the roulette button when the current server time is inside at least one configured
        /// roulette window, inclusive at both ends. Otherwise it hides it, which includes the case
        /// where the configuration dictionary is empty. It runs on activation, on the refresh
        /// delegate and from the timer.
        /// </summary>
        private void ShowRoulette()
        {
            if(null == rouletteObj )
            {
                Logger.LogWarning("Error: Homeframe Anchor_LT/RouletteBtn is null");
                return;
            }

            bool flag = false;
			
			foreach(KeyValuePair<int,ZensaRix.Db.roulette_config_info.roulette_config_info_data> kv in RouletteData.GetInstance().rouletteDic)
			{
				// The current time comes from the user's server-time value, converted to DateTime.
				// Each entry's open_time and close_time strings are parsed and compared against
				// it.
				DateTime curDateTime = Formula_cs.GetLongToDateTime(LocalUserData.GetInstance().realToServerTime);
                if (curDateTime >= Formula_cs.ConvertStringToDateTime(kv.Value.open_time) && curDateTime <= Formula_cs.ConvertStringToDateTime(kv.Value.close_time))
				{
					flag = true;
					// One matching window is enough, so the loop stops at the first hit.
					break;
				}
			}
			
			// Visibility is set in every case, so a window closing while the screen is open hides
			// the button at the next check.
			rouletteObj.SetActive(flag);

        }

	    /// <summary>
	    /// The first-pay and buy-diamond buttons are mutually exclusive: IsNewPlayer true shows
	    /// first pay and hides buy-diamond, false does the reverse. The top row is then laid out
	    /// again and the VIP display refreshed. UnlockTopBtn positions whichever of the two
	    /// IsShowFirstBuy selects.
	    /// </summary>
	    public void RefreshFirstPay()
        {
            GetRoot().transform.Find(Btn_FirstPay).gameObject.SetActive(WelfareAwardData.Inst().IsNewPlayer());
            GetRoot().transform.Find(Btn_BuyDmd).gameObject.SetActive(!WelfareAwardData.Inst().IsNewPlayer());
            UnlockTopBtn();
            RefreshVIPTip();
        }

        /*
         * 刷新vip tip
         */ 
        private void RefreshVIPTip()
        {
            // Returns quietly while no root exists. This matters because updataUserInfo4UI calls
            // this during the first fill.
            if(null == GetRoot())
            {
                Logger.LogMsg("getroot is null");
                return;
            }

            // When VIP is open only the label text is written; nothing hidden earlier is made
            // visible again. When it is closed, both the VIP badge and the experience icon are
            // hidden.
            if (VIPData.GetInstance().IsOpenVIP)
            {
                UILabel labVip = GetRoot().transform.FindChild(Lab_Vip).GetComponent<UILabel>();
                labVip.text = LocalUserData.GetInstance().userListData.vip.ToString();
            }
            else
            {
                GetRoot().transform.FindChild(Icon_Vip).gameObject.SetActive(false);
                GetRoot().transform.FindChild(Icon_Exp).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Opens the toggle group under ButtonMain, the same component whose callback OnActive
        /// connects to ToggleBtn.
        /// </summary>
        public void TwGrpOpen()
        {
            UITweenerToggleGroup tg = (UITweenerToggleGroup)GetRoot().transform.FindChild(ButtonMain).GetComponent(typeof(UITweenerToggleGroup));
            tg.Open();
        }

        private void ChangeBtnPostion()
        {

        }

        /// <summary>
        /// Handles Event_RefreshNameAndIcon by rewriting the player name label and the head icon;
        /// the event data is not used. isAsyncLoad is cleared before textureFileName is assigned,
        /// in the same order updataUserInfo4UI uses.
        /// </summary>
        public void RefreshNameAndIcon(EventDataBase eventCB)
        {
            if(null == GetRoot())
            {
                Logger.LogWarning("Error: getroot is null");
                return;
            }
            GetRoot().transform.FindChild("Anchor_LT/PlayerAInfo/PlayerName/PlayerAid").gameObject.GetComponent<UILabel>()
                .text = LocalUserData.GetInstance().userListData.user_name;

            UITextureWrap texture = (UITextureWrap)GetRoot().transform.Find("Anchor_LT/PlayerAInfo/playerA_Icon/icon").GetComponent("UITextureWrap");
            string icon = UtilForFrame.GetPlayerHeadIcon();
            // The async flag is set before the file name so the new name is applied with loading
            // switched off.
            texture.isAsyncLoad = false;
            texture.textureFileName = icon;
        }
        
        //普通召唤可用时候，UI和3D提示，普通抽和钻石抽都可用视为可用
        public void ShowGachaFree(EventDataBase eventCB)
        {
            // A free draw of either kind, gem or gold, is enough to show the Summon child on the
            // summon island; otherwise it is hidden. A missing island or child is ignored.
            if (ResetFreeGemGachaCount.GetInstance().is_free || ResetFreeGoldGachaCount.GetInstance().is_free)
            {
                GameObject building = GameObject.Find("Home_LD/SC_Parts_Island_home/SC_island_Summon");
                if (building != null)
                {
                    Transform tran_copy = building.transform.Find("Summon");
                    if (tran_copy != null)
                    {
                        tran_copy.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                GameObject building = GameObject.Find("Home_LD/SC_Parts_Island_home/SC_island_Summon");
                if (building != null)
                {
                    Transform tran_copy = building.transform.Find("Summon");
                    if (tran_copy != null)
                    {
                        tran_copy.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the frame root to MarqueeTool so the scrolling notice is drawn within this UI.
        /// </summary>
        public void ShowMarquee(EventDataBase eventCB)
        {
            MarqueeTool.GetInstance().ShowMarquee(GetRoot());
        }

        //home篇面隐藏时，取消消息回调，并充值标志变量
        public override void OnDeactive()
        {
            // Mirror of the subscriptions in OnActive. The set of removals must stay identical to
            // the set of additions, though the order does not matter.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eNewbieHome2Activity] -= new GUIEventMgr.EventFunction(OnNewbieHome2Activity);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Mail] -= new GUIEventMgr.EventFunction(OnHome2Mail);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Battle] -= new GUIEventMgr.EventFunction(OnHome2Battle);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Market] -= new GUIEventMgr.EventFunction(OnHome2Market);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Troops] -= new GUIEventMgr.EventFunction(OnHome2Troops);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eTroops2Home] -= new GUIEventMgr.EventFunction(OnTroops2Home);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOpenPlatformCenter] -= new GUIEventMgr.EventFunction(ShowPartyCenterViwe);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLevelUpFrame_Open] -= new GUIEventMgr.EventFunction(OnOpenLevelUpFrame);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2GemList] -= new GUIEventMgr.EventFunction(OnHome2GemList);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Tactics] -= new GUIEventMgr.EventFunction(OnHome2Tactics);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2SoldierList] -= new GUIEventMgr.EventFunction(OnHome2SoldierList);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSoldierList2SoldierBase] -= new GUIEventMgr.EventFunction(OnSoldierList2SoldierBase);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSoldierBase2SoldierList] -= new GUIEventMgr.EventFunction(OnSoldierBase2SoldierList);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eTempMap] -= new GUIEventMgr.EventFunction(OnHome2SelectMap);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2SkillsTree] -= new GUIEventMgr.EventFunction(OnHome2SkillsTree);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Form] -= new GUIEventMgr.EventFunction(OnHome2Form);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2PlayerInfo] -= new GUIEventMgr.EventFunction(UICommonUtil.OnHome2PlayerInfo);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Faith] -= new GUIEventMgr.EventFunction(OnHome2Faith);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaFrame_Open] -= new GUIEventMgr.EventFunction(OnOpenGachaFrame);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Social] -= new GUIEventMgr.EventFunction(OnHome2Social);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2DailyGift] -= new GUIEventMgr.EventFunction(OnHome2DailyGift);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Quest] -= new GUIEventMgr.EventFunction(OnHome2Quest);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2DailyQuest] -= new GUIEventMgr.EventFunction(OnHome2DailyQuest);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOnHomeVipFrame] -= new GUIEventMgr.EventFunction(OnHomeVipFrame);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold] -= new GUIEventMgr.EventFunction(UICommonUtil.OnBuyGold);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyPower] -= new GUIEventMgr.EventFunction(UICommonUtil.OnBuyPower);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Bag] -= new GUIEventMgr.EventFunction(OnHomeToPackage);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Activity] -= new GUIEventMgr.EventFunction(Home2Activity);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeFirstPay] -= new GUIEventMgr.EventFunction(HomeFirstPay);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBeStronger] -= new GUIEventMgr.EventFunction(OnChangeStrong);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShowStalkFrame] -= new GUIEventMgr.EventFunction(OnShowTalk);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeRoulette] -= new GUIEventMgr.EventFunction(OnClickRoultte);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOperateActivity] -= new GUIEventMgr.EventFunction(OnOperateActivity);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShowSpecificClick] -= new GUIEventMgr.EventFunction(ShowSpecificClick);
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePayShop] -= new GUIEventMgr.EventFunction(OnHome2Shop);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeToSpecalReWard] -= new GUIEventMgr.EventFunction(OnHome2SpecalReWard);
            //refresh event
            GUIEventMgr.EventRefreshUIAfterBuyCB -= new GUIEventMgr.EventRefreshUIAfterBuy(UpdateBaseMeta);
            GUIEventMgr.EventRefreshUICB -= new GUIEventMgr.EventRefreshUI(UpdateBaseMeta);
            GUIEventMgr.EventRefreshUICB -= new GUIEventMgr.EventRefreshUI(OnEventRefreshQuestUICB);
            GUIEventMgr.EventRefreshUICB -= new GUIEventMgr.EventRefreshUI(OnEventRefreshDailyQuestUICB);
            GUIEventMgr.EventRefreshUICB -= new GUIEventMgr.EventRefreshUI(OnEventRefreshMailUICB);
            GUIEventMgr.EventRefreshUICB -= new GUIEventMgr.EventRefreshUI(OnEventRefreshSignUICB);
            GUIEventMgr.EventRefreshUICB -= new GUIEventMgr.EventRefreshUI(RefreshFirstPay);
            GUIEventMgr.EventRefreshUICB -= new GUIEventMgr.EventRefreshUI(UpdateSpecialRewards);
            GUIEventMgr.EventRefreshUICB -= new GUIEventMgr.EventRefreshUI(OnEventRefreshHomeBagCB);
            GUIEventMgr.EventRefreshUICB -= new GUIEventMgr.EventRefreshUI(ShowRoulette);
            GUIEventMgr.EventRefreshUICB -= new GUIEventMgr.EventRefreshUI(OnEventRefreshOprationUICB);
            GUIEventMgr.EventMailRefeshUI -= new GUIEventMgr.MailRefeshUI(OnEventRefreshMailUICB);
            IEventFactory.GetInstance().UnregisterEvent(Event_ReceiveFriendRemind.EVENT_ID, InitSocialHomeRemind);
            IEventFactory.GetInstance().UnregisterEvent(Event_ReceivePowerRemind.EVENT_ID, InitSocialHomeRemind);
            IEventFactory.GetInstance().UnregisterEvent(Event_ReceiveMail.EVENT_ID, InitMailRemind);
            IEventFactory.GetInstance().UnregisterEvent(Event_ReceiveIntelligence.EVENT_ID, InitMailRemind);
            IEventFactory.GetInstance().UnregisterEvent(Event_ShowMarquee.EVENT_ID, ShowMarquee);
            IEventFactory.GetInstance().UnregisterEvent(Event_RefreshNameAndIcon.EVENT_ID, RefreshNameAndIcon);

            IEventFactory.GetInstance().UnregisterEvent(Event_UpdateMainFeature.ID, UpdateMainFeature);
            IEventFactory.GetInstance().UnregisterEvent(Event_GuiNotice.EVENT_ID, OnGuiUpdate);
            IEventFactory.GetInstance().UnregisterEvent(Event_SignUpdateWellfareRemind.EVENT_ID, OnUpdateWellfareRemindCB);
            IEventFactory.GetInstance().UnregisterEvent(Event_GachaFree.EVENT_ID, ShowGachaFree);
            EventSystem.Instance().UnregistEventListener("updataPower", this.updataUIPower);
            // Detaches the PVP reset callback so RefreshPvpMap stops running while the home screen
            // is hidden.
            ResetPVPCount.GetInstance().timeCb -= RefreshPvpMap;
            ClearNewFeatureHalo();
			// The roulette timer is removed here by the id stored in OnActive. The banner timer is
			// removed after the base call, and only when one was created.
			TimerFactory.GetInstance().Remove(rouletteTime);
            base.OnDeactive();
            // ShowSpecificTimerId stays -1 when the banner had zero or one entry. Resetting it to
            // -1 after removal keeps a later deactivation from removing an id that is no longer
            // valid.
            if(ShowSpecificTimerId != -1)
            {
                TimerFactory.GetInstance().Remove(ShowSpecificTimerId);
                ShowSpecificTimerId = -1;
            }
            
        }

        /// <summary>
        /// Opens the activity reward frame only when the welfare main feature is available;
        /// otherwise the click does nothing.
        /// </summary>
        private void OnOperateActivity(GameObject go, UnityEngine.Object obj, string command)
        {
            if(!LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eWelfare))
            {
                return;
            }
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eActivReward);
        }

        /// <summary>
        /// Sets the game activity frame's first index to the Friends tab before forwarding, so the
        /// frame opens on that tab.
        /// </summary>
        private void OnNewbieHome2Activity(GameObject go, UnityEngine.Object obj, string command)
        {
            GameActivityFrame gaf = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGameActivityFrame) as GameActivityFrame;
            gaf.firstIndex = (int)GameActivityFrame.EGameActivityFrameIndex.Friends;
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGameActivityFrame, true);
        }

        /// <summary>
        /// Returns early unless the first-pay effect node exists, because ActiveFirstPayFrame hides
        /// that node. All four platform outcomes lead to the same callback.
        /// </summary>
        private void HomeFirstPay(GameObject go, UnityEngine.Object obj, string command)
        {
            if (null == GetRoot() || null == GetRoot().transform.FindChild("Anchor_RT/FirstPay/UI_home_effect001"))
            {
                return;
            }

            PlatformFactory.GetInstance().ConfirmPurchaseTransaction(ActiveFirstPayFrame, ActiveFirstPayFrame, ActiveFirstPayFrame, ActiveFirstPayFrame);
            {
                return;
            }
        }

        /// <summary>
        /// Hides the first-pay button's effect and then activates the first-pay frame.
        /// </summary>
        private void ActiveFirstPayFrame(EventDataBase data)
        {
            GetRoot().transform.FindChild("Anchor_RT/FirstPay/UI_home_effect001").gameObject.SetActive(false);
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eFirstPayFrame);
        }

        /// <summary>
        /// Forwards to the roulette frame with no gate or extra setup.
        /// </summary>
        private void OnClickRoultte(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eRouletteFrame);
        }

        //点击聊天按钮事件
        private void OnShowTalk(GameObject go, UnityEngine.Object obj, string command)
        {
            // Logs and returns when the root or the Talk button is missing, because the forward
            // callback below hides that button.
            if (null == GetRoot())
            {
                Logger.LogWarning("Error:HomeFrame GetRoot is null");
                return ;
            }
            Transform trans = GetRoot().transform.FindChild(Btn_Talk);
            if (null == trans)
            {
                Logger.LogWarning("Error:HomeFrame Anchor_L/Talk not fount");
                return;
            }
            TalkFrame tf = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTalkFrame) as TalkFrame;
            // Chat opens when the talk frame is already marked talk_show, or when the chat main
            // feature is available; otherwise the click is ignored.
            if (!tf.talk_show && !LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eChat))
            {
                return;
            }
            // Everything after the forward runs in its callback. The Talk button is hidden only
            // once the talk frame and its root exist.
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eTalkFrame, false, delegate()
            {
                TalkFrame talkFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTalkFrame) as TalkFrame;
                if (talkFrame == null || null == talkFrame.GetRoot())
                {
                    Logger.LogWarning("Error:TalkFrame is null");
                    return;
                }
                // The home Talk button is hidden while the talk frame plays its opening animation.
                // The completion callback passed to PlayAnimation is empty.
                trans.gameObject.SetActive(false);
                talkFrame.PlayAnimation("ui_talk_animation001", "Anchor/Frame", false,
                    delegate()
                    {

                    }
               );
            }
            );
        }

        /// <summary>
        /// Forwards to the stronger screen only when that main feature is available.
        /// </summary>
        private void OnChangeStrong(GameObject go, UnityEngine.Object obj, string command)
        {
            if (!LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eStronger))
            {
                return;
            }
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eStrongFrameId);
        }

        public void ShowPartyCenterViwe(GameObject go, UnityEngine.Object obj, string command)
        {
        }

        /// <summary>
        /// Loads the home UI prefab synchronously and passes it straight to OnLoadFinished, so the
        /// root is set as soon as this returns.
        /// </summary>
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/StageHomeUInew.prefab"));
        }

        /// <summary>
        /// Reacts only to the notice sent just before the gacha frame deactivates, refreshing the
        /// building halos. Any other frame id or notice type is ignored. The cast assumes the data
        /// is an Event_GuiNotice.
        /// </summary>
        private void OnGuiUpdate(EventDataBase eData)
        {
            Event_GuiNotice ev = eData as Event_GuiNotice;
            if (ev.frameId != (int)GUIFrameID.eGachaFrame)
            {
                return;
            }
            if (ev.noticeType != EGuiNoticeType.eBeforeFrameDeactive)
            {
                return;
            }
            ShowNewFeatureHalo();
        }

        //生活福利红点
        private void OnUpdateWellfareRemindCB(EventDataBase data)
        {
            // Refreshes the sign-in dot when the welfare event arrives. It is the same call as
            // ChangeCheckInBtnStatus and OnEventRefreshSignUICB.
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eSign, null, GetRoot().transform.FindChild("Anchor_LT/checkInBtn/RemindRoot").gameObject);
        }

        private void InitMailRemind(EventDataBase data)
        {
            // Serves both the mail and the intelligence events, refreshing the single dot on the
            // mail button.
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eMail, null, GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/MailBtn/RemindRoot").gameObject);
        }

        private void InitSocialHomeRemind(EventDataBase data)
        {
            // SocialRemind delivers a count to SocialHomeRemind as a callback instead of returning
            // it.
            Formula_cs.SocialRemind(SocialHomeRemind);
        }

        private void SocialHomeRemind(int num)
        {
            // The callback can arrive when the frame has no root, so it returns without touching
            // the UI.
            if (null == GetRoot())
            {
                return;
            }
            // The count is wrapped in SocialPowerRemindParam for the dot on the friend button.
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eSocialHome, new SocialPowerRemindParam(num), GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/FriendBtn/RemindRoot").gameObject);
        }

        /*
         * 加载完成资源之后，开始初始化
         */
        private void InitRemind(bool isOpen)
        {
            // The aggregate dot on the main menu button is set from the toggle state first, then
            // each button's own dot is set.
            UpdateHomeRemind(isOpen);

            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeArmy, null, GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/ArmyBtn/RemindRoot").gameObject);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeQuest, null, GetRoot().transform.FindChild("Anchor_RT/QuestBtn/RemindRoot").gameObject);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeDailyQuest, null, GetRoot().transform.FindChild("Anchor_RT/DailyQuestBtn/RemindRoot").gameObject);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eMail, null, GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/MailBtn/RemindRoot").gameObject);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeBag, null, GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/BagBtn/RemindRoot").gameObject);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeGuard, null, GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/GuardBtn/RemindRoot").gameObject);

            // These calls repeat the mail dot update and also cover the quest, daily quest,
            // sign-in and operation activity dots.
            OnEventRefreshMailUICB();
            OnEventRefreshQuestUICB();
            OnEventRefreshDailyQuestUICB();
            OnEventRefreshSignUICB();
            OnEventRefreshOprationUICB();
        }


        /*
         * 资源加载完毕
         * 加载首页3D场景
         * 资源加载完成
         */
        private void OnLoadFinished(string name, AssetRef asset)
        {
            // AddRef keeps the loaded asset referenced for as long as its instance serves as the
            // frame root.
            asset.AddRef();
            asset_go = InstantiateFrame(asset.Asset);

            // SetRoot must come before any GetRoot() use, and RefreshVIPTip inside
            // updataUserInfo4UI uses GetRoot(). isplay is false, so the first fill writes numbers
            // without the counting animation.
            SetRoot(asset_go);

            updataUserInfo4UI(asset_go, false);
        }

        public override void OnRelease()
        {
            base.OnRelease();

        }

        /// <summary>
        /// Undoes the two remind judge registrations from OnInitOnce before the base teardown runs.
        /// </summary>
        public override void OnDestroy()
        {
            RemindJudge.GetInstance().UnRegisterRemindJudge_Home();
            RemindJudge.GetInstance().UnRegisterRemindJudge_SocialHome();
            base.OnDestroy();
        }

        /// <summary>
        /// Updates lock and harvest state for the coin, diamond, shop and faith tower buildings
        /// under the stage map root. Unlock state for resource, diamond and shop comes from
        /// IsHomeFeatureEnabled.
        /// </summary>
        public void RefreshHomeBuildingUI()
        {
            //地图建筑更新
            int levelId = 0;
            bool bResUnlock = Formula_cs.IsHomeFeatureEnabled(EHomeFeature.eHomeRes, false, out levelId);
            bool bDiamondUnlock = Formula_cs.IsHomeFeatureEnabled(EHomeFeature.eHomeDiamond, false, out levelId);
            bool bShopUnlock = Formula_cs.IsHomeFeatureEnabled(EHomeFeature.eHomeShop, false, out levelId);
            // The faith tower is always treated as unlocked, so its lock is hidden and it is drawn
            // in color.
            bool bTowerUnlock = true;

            //lock造型表现
            ShowBuilding(EHomeFeature.eHomeRes, "Levels_Group/home/coin", bResUnlock);
            ShowBuilding(EHomeFeature.eHomeDiamond, "Levels_Group/home/Diamond", bDiamondUnlock);
            ShowBuilding(EHomeFeature.eHomeShop, "Levels_Group/home/Shop", bShopUnlock);
            ShowBuilding(EHomeFeature.eHomeTower, "Levels_Group/home/FaithTower", bTowerUnlock);

            //产出氛围
            FreshHomeHarvest(EStageOutputType.eGold, "Levels_Group/home/coin", bResUnlock);
            FreshHomeHarvest(EStageOutputType.eDiamond, "Levels_Group/home/Diamond", bDiamondUnlock);
        }

        /// <summary>
        /// Refreshes the sign-in dot on the check-in button. OnActive calls it directly after
        /// InitRemind.
        /// </summary>
        public void ChangeCheckInBtnStatus()
        {
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eSign, null, GetRoot().transform.FindChild("Anchor_LT/checkInBtn/RemindRoot").gameObject);
        }

        /// <summary>
        /// Finds the building node under the map root and returns quietly if it has no
        /// UserDataForLevel. Otherwise it toggles the Island_lock child and recolors the prefab:
        /// color when unlocked, black when locked.
        /// </summary>
        void ShowBuilding(EHomeFeature fea, string path, bool unlocked)
        {
            GameObject map_root = StageHome.GetInstance().GetMapRootGo();
            GameObject building_root = map_root.transform.FindChild(path).gameObject;
            UserDataForLevel ud4l = building_root.GetComponent((typeof(UserDataForLevel))) as UserDataForLevel;
            if (null == ud4l)
                return;
            if (unlocked)
            {
                ShowBuildLock(building_root, false);
                StageHome.GetInstance().ChangeBuildingColor(ud4l.prefab, StageHome.EBuildColor.eColor);
            }
            else
            {
                ShowBuildLock(building_root, true);
                StageHome.GetInstance().ChangeBuildingColor(ud4l.prefab, StageHome.EBuildColor.eBlack);
            }
        }

        /// <summary>
        /// The harvest glow is decided by stored output. For example, an unlocked gold building
        /// with 0 stored hides Harvest, and with 120 stored shows it.
        /// </summary>
        void FreshHomeHarvest(EStageOutputType outPutType, string path, bool unlock)
        {
            GameObject map_root = StageHome.GetInstance().GetMapRootGo();
            GameObject building_root = map_root.transform.FindChild(path).gameObject;
            if (!unlock)
            {
                ShowBuildingHarvest(building_root, false);
                return;
            }
            // The amount is calculated for the given output type only, so gold and diamond
            // buildings are checked independently.
            int curOutcomeAmount = StageStorage.GetInstance().CalcCurAllOutCome(outPutType);
            if (curOutcomeAmount > 0)
            {
                ShowBuildingHarvest(building_root, true);
            }
            else
            {
                ShowBuildingHarvest(building_root, false);
            }
        }

        /// <summary>
        /// The lock node is looked up as root/Island_lock inside the level's prefab. A missing lock
        /// node is skipped without logging.
        /// </summary>
        void ShowBuildLock(GameObject parent, bool show)
        {
            UserDataForLevel ud_for_level = parent.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel;
            Transform trans_root = ud_for_level.prefab.transform.FindChild("root");
            Transform trans_lock = trans_root.FindChild("Island_lock");
            if (trans_lock)
            {
                trans_lock.gameObject.SetActive(show);
            }
        }

        /// <summary>
        /// Looks up root/Harvest inside the building's prefab and sets its visibility.
        /// </summary>
        void ShowBuildingHarvest(GameObject buildingRoot, bool show)
        {
            UserDataForLevel ud4l = buildingRoot.GetComponent((typeof(UserDataForLevel))) as UserDataForLevel;
            Transform root = ud4l.prefab.transform.FindChild("root");
            Transform transfer = root.FindChild("Harvest");
            transfer.gameObject.SetActive(show);
        }

        /// <summary>
        /// Instantiates the asset at resPath and parents it under the clone node inside the
        /// prefab's root whose name matches parent's name. If child_point is given and found, the
        /// child of that node is used instead. The flag is placed at the local origin at one tenth
        /// scale, and both the flag and the clone node are returned.
        /// </summary>
        private void AddFlag2Island(string resPath, Transform parent, out GameObject flagGo, out Transform cloneParent, string child_point = "")
        {
            Transform clone_parent = null;
            UserDataForLevel ud4l = parent.GetComponent((typeof(UserDataForLevel))) as UserDataForLevel;
            if (null != ud4l &&  null != ud4l.prefab)
            {
                Transform trans_root = ud4l.prefab.transform.FindChild("root");
                clone_parent = trans_root.FindChild(parent.name);
            }

            AssetRef flagAsset = IResFact.Inst().LoadAssetImmediately(resPath);
            flagAsset.AddRef();
            GameObject flag = GameObject.Instantiate(flagAsset.Asset, Vector3.zero, Quaternion.identity) as GameObject;

            // With an empty child_point, or one that is not found, the flag goes directly under
            // the clone node.
            Transform flag_parent = clone_parent;
            if (!string.IsNullOrEmpty(child_point))
            {
                Transform child = clone_parent.FindChild(child_point);
                if (null != child)
                    flag_parent = child;
            }
            // Position and scale are set after parenting, so they are local to the chosen node.
            flag.transform.parent = flag_parent;
            flag.transform.localPosition = Vector3.zero;
            flag.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

            cloneParent = clone_parent;
            flagGo = flag;
        }
        /// <summary>
        /// Clears any pending activity highlight, then forwards to the game activity frame without
        /// choosing a tab.
        /// </summary>
        private void Home2Activity(GameObject go, UnityEngine.Object obj, string command)
        {
			if (HomeFrame.ACTIVITY_BTN_HIGHTLIGHT){
				HomeFrame.ACTIVITY_BTN_HIGHTLIGHT = false;
			}
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGameActivityFrame);
        }
        private void OnHome2Battle(GameObject go, UnityEngine.Object obj, string command)
        {

        }
        /// <summary>
        /// After UnlockNewFeature confirms the shop, a first click clears halos on the home frame
        /// fetched by id. If no arena shop data exists for key 1, ShowRankList(0, 1) requests it;
        /// otherwise Event_ArenaDataChanged(0, 1) is raised.
        /// </summary>
        private void OnHome2Market(GameObject go, UnityEngine.Object obj, string command)
        {
            bool unlock = UICommonUtil.UnlockNewFeature(EHomeFeature.eHomeShop);
            if (unlock)
            {
                if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHomeShop))
                {
                    HomeFrame hf = (HomeFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame);
                    hf.ClearNewFeatureHalo();
                }
                // The key 1 check decides between a request through arenaHandler and an event for
                // data already held in arenshop.
                if (!LocalUserData.GetInstance().arenshop.ContainsKey(1))
                {
                    arenaHandler.ShowRankList(0, 1);
                }
                else
                {
                    IEventFactory.GetInstance().SendEvent(new Event_ArenaDataChanged(0, 1));
                }
            }
        }
        /// <summary>
        /// Forwards to the shared social frame with no gate.
        /// </summary>
        private void OnHome2Social(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eSocialCommonFrame);
        }
        /// <summary>
        /// Records 1 in army_or_form before opening the card list. OnActive resets it to 0 when the
        /// home screen returns.
        /// </summary>
        private void OnHome2Troops(GameObject go, UnityEngine.Object obj, string command)
        {
            UICommonUtil.army_or_form = 1;
			if (HomeFrame.ARMY_BTN_HIGHTLIGHT){
				HomeFrame.ARMY_BTN_HIGHTLIGHT = false;
			}
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eCardListFrame, true);
        }
        /// <summary>
        /// Closes the soldier base frame, passing false as Deactive's second argument.
        /// </summary>
        private void OnTroops2Home(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eSoldierBaseFrame, false);
        }
        /// <summary>
        /// Forwards to the level-up frame, passing true as ForwardFrame's second argument.
        /// </summary>
        private void OnOpenLevelUpFrame(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eLevelUpFrame, true);
        }
        private void OnOpenGachaFrame(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGachaFrame, true);
        }

        private void OnHome2Tactics(GameObject go, UnityEngine.Object obj, string command)
        {

        }
        private void OnHome2GemList(GameObject go, UnityEngine.Object obj, string command)
        {
        }
        /// <summary>
        /// Opens the card list without changing army_or_form, unlike OnHome2Troops.
        /// </summary>
        private void OnHome2SoldierList(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eCardListFrame, true);
        }
        /// <summary>
        /// Switching from soldier list to soldier base deactivates one frame before activating the
        /// other. OnSoldierBase2SoldierList does the reverse.
        /// </summary>
        private void OnSoldierList2SoldierBase(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eCardListFrame, true);
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eSoldierBaseFrame);
        }
        private void OnSoldierBase2SoldierList(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eSoldierBaseFrame, true);
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eCardListFrame);
        }
        /// <summary>
        /// Hands the move from battle to map to the current stage battle object.
        /// </summary>
        private void OnHome2SelectMap(GameObject go, UnityEngine.Object obj, string command)
        {
            StageBattleFactory.GetCurStageBattle().GoBattle2Map();
        }
        /// <summary>
        /// The faith tab type is assigned after the tower info frame has been forwarded, which is
        /// the reverse of the handlers that configure a frame first.
        /// </summary>
        private void OnHome2SkillsTree(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eTowerInfoFrame, true);
            TowerInfoTabFrame tab = (TowerInfoTabFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTowerInfoFrame);
            tab.ContentType = (int)TowerInfoTabFrame.ETowerInfoTabType.eInfoTab_Faith;
        }

        private void OnHome2Mail(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eMailCommonTabFrame);
        }
        /// <summary>
        /// Forwards to the faith frame only when UnlockNewFeature confirms the faith feature.
        /// </summary>
        private void OnHome2Faith(GameObject go, UnityEngine.Object obj, string command)
        {
            bool unlock = UICommonUtil.UnlockNewFeature(EHomeFeature.eFaith);
            if (!unlock)
            {
                return;
            }
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eFaithFrame);
        }
        /// <summary>
        /// Delegates the VIP button to PayFrame's static ClickOK.
        /// </summary>
        private void OnHomeVipFrame(GameObject go, UnityEngine.Object obj, string command)
        {
            PayFrame.ClickOK();
        }

        /// <summary>
        /// Sets the equipment list to display-only, with no position filter (-1) and no tab, before
        /// forwarding. If the frame is missing, it asserts and aborts.
        /// </summary>
        private void OnHomeToPackage(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            EquipListFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eEquipListFrame) as EquipListFrame;

            if (frame == null)
            {
                Logger.Assert(false, "Equip List Frame is Null!");
                return;
            }

            frame.mListState = EEquipListState.eOnlyForShow;
            frame.mPosFilter = -1;
            frame.mEquipTab = null;
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eEquipListFrame, true);
        }

        /// <summary>
        /// Clears the form highlight and sets army_or_form to 2. When the change-formation frame
        /// exists, it turns on edit mode and switches the user's current formation type to PVE
        /// action before forwarding.
        /// </summary>
        private void OnHome2Form(GameObject go, UnityEngine.Object obj, string command)
        {
			if (HomeFrame.FORM_BTN_HIGHTLIGHT){
				HomeFrame.FORM_BTN_HIGHTLIGHT = false;
			}
            UICommonUtil.army_or_form = 2;
			ChangeFormFrame tab = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eChangeFormArmy) as ChangeFormFrame;
            if(tab!=null){
                tab.isEditChange = true;
            	LocalUserData.GetInstance().curFormationtype= FormationType.ePveAct;
            }
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eChangeFormArmy, true);
        }

        /// <summary>
        /// Opens the check-in frame only when the welfare main feature is available.
        /// </summary>
        private void OnHome2DailyGift(GameObject go, UnityEngine.Object obj, string command)
        {
            if (!LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eWelfare))
            {
                return;
            }
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eCheckInFrame);
        }

        /// <summary>
        /// Needs both the quest main feature and the quest home-feature unlock; if either fails,
        /// the click ends silently.
        /// </summary>
        private void OnHome2Quest(GameObject go, UnityEngine.Object obj, string command)
        {
            if (!LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eQuest))
            {
                return;
            }
            bool unlock = UICommonUtil.UnlockNewFeature(EHomeFeature.eHomeQuest);
            if (!unlock)
            {
                return;
            }

            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eQuestFrame);
        }

        /// <summary>
        /// The highlight is cleared before the gate checks, so even a blocked click uses it up.
        /// </summary>
        private void OnHome2DailyQuest(GameObject go, UnityEngine.Object obj, string command)
        {
			if (HomeFrame.DAILYQUEST_BTN_HIGHTLIGHT){
				HomeFrame.DAILYQUEST_BTN_HIGHTLIGHT = false;
			}
            if (!LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eDailyQuest))
            {
                return;
            }
            bool unlock = UICommonUtil.UnlockNewFeature(EHomeFeature.eDailyQuest);
            if (!unlock)
            {
                return;
            }

            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eDailyQuestFrame);
        }

        //更新体力
        void updataUIPower(ZensaRix.Event.EventBase eb)
        {
            //更新体力
            float curpower = LocalUserData.GetInstance().userListData.energy + PowerTime.GetInstance().simulatePower;
            // The energy shown is stored energy plus PowerTime's simulated regeneration, and the
            // maximum comes from the player's level. The bar is clamped to 0.01..1.0, so 130/100
            // fills the bar and 0/100 still shows a sliver.
            float maxpower = Formula_cs.getCurrentEnergyMax(LocalUserData.GetInstance().userListData.level);
            UILabel laspower = GetRoot().transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Label").gameObject.GetComponent<UILabel>();
            // SetLabelDance receives the integer part, and the text is then overwritten with the
            // raw float. For energy 37.5 and max 100 the label reads 37.5/100.
            Formula_cs.SetLabelDance(laspower, (int)curpower);
            laspower.text = curpower + "/" + maxpower;
            UISlider slider = GetRoot().transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Progress Bar").gameObject.GetComponent<UISlider>();
            float progress = curpower / maxpower;
            if (progress > 1.0f)
            {
                progress = 1.0f;
            }
            if (progress < 0.01f)
            {
                progress = 0.01f;
            }
            slider.value = progress;
        }

        /// <summary>
        /// Refreshes level, gold, diamond and energy in the header, along with the army and guard
        /// dots. Returns early with a warning when the frame has no root.
        /// </summary>
        public void UpdateBaseMeta()
        {
			if (this.GetRoot() == null) {
				ZensaRix.Util.Logger.LogWarning ("homeFrame is not active!!!");
				return;
			}

            GetRoot().transform.FindChild(Lab_PlayerLevel).gameObject.GetComponent<UILabel>()
                .text = LocalUserData.GetInstance().userListData.level.ToString();
            UILabel lasgold = GetRoot().transform.FindChild("Anchor_LT/gold/num").gameObject.GetComponent<UILabel>();
            UILabel lasDmd = GetRoot().transform.FindChild("Anchor_LT/gem/test").gameObject.GetComponent<UILabel>();
            float curpower = LocalUserData.GetInstance().userListData.energy + PowerTime.GetInstance().simulatePower;
            float maxpower = Formula_cs.getCurrentEnergyMax(LocalUserData.GetInstance().userListData.level);
            UILabel laspower = GetRoot().transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Label").gameObject.GetComponent<UILabel>();
            Formula_cs.SetLabelDance(lasgold, LocalUserData.GetInstance().userListData.gold);
            Formula_cs.SetLabelDance(lasDmd, LocalUserData.GetInstance().userListData.diamond);
            Formula_cs.SetLabelDance(laspower, (int)curpower);

            // The text is written right after SetLabelDance, the same order used by every header
            // update in this class.
            lasgold.text = LocalUserData.GetInstance().userListData.gold.ToString();
            lasDmd.text = LocalUserData.GetInstance().userListData.diamond.ToString();
            laspower.text = curpower + "/" + maxpower;
            UISlider slider = GetRoot().transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Progress Bar").gameObject.GetComponent<UISlider>();
            float progress = curpower / maxpower;
            if (progress > 1.0f)
            {
                progress = 1.0f;
            }
            if (progress < 0.01f)
            {
                progress = 0.01f;
            }
            slider.value = progress;
            // Army and guard dots are recomputed here because resource changes feed into them.
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeArmy, null, GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/ArmyBtn/RemindRoot").gameObject);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeGuard, null, GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/GuardBtn/RemindRoot").gameObject);
        }

        /// <summary>
        /// Public overload that does a full header refresh with the counting animation, then
        /// refreshes the quest and daily quest dots.
        /// </summary>
        public void updataUserInfo4UI()
        {
            updataUserInfo4UI(GetRoot()); 
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeQuest ,null , GetRoot().transform.FindChild("Anchor_RT/QuestBtn/RemindRoot").gameObject);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeDailyQuest, null, GetRoot().transform.FindChild("Anchor_RT/DailyQuestBtn/RemindRoot").gameObject);
        }
        /// <summary>
        /// Fills the whole header on the given root: name, combat power, level, VIP, gold, diamond,
        /// energy, experience bar, head icon and the platform channel button. isplay controls only
        /// the counting animations. A null root does nothing.
        /// </summary>
        void updataUserInfo4UI(GameObject go, bool isplay = true)
        {
            if (go == null)
            {
                return;
            }
            UILabel userName = go.transform.FindChild("Anchor_LT/PlayerAInfo/PlayerName/PlayerAid").gameObject.GetComponent<UILabel>();

            userName.text = LocalUserData.GetInstance().userListData.user_name;

            UILabel lasgold = go.transform.FindChild("Anchor_LT/gold/num").gameObject.GetComponent<UILabel>();
            UILabel lasDmd = go.transform.FindChild("Anchor_LT/gem/test").gameObject.GetComponent<UILabel>();
            UILabel lasBattle = go.transform.FindChild("Anchor_LT/PlayerAInfo/Sword/sword_Lab").gameObject.GetComponent<UILabel>();
			// Combat power shown is the player's force for the PVE action formation.
			lasBattle.text = LocalUserData.GetInstance().GetPlayerShowForce(FormationType.ePveAct).ToString();

            UILabel lasplayerlevel = go.transform.FindChild(Lab_PlayerLevel).gameObject.GetComponent<UILabel>();
            lasplayerlevel.text = LocalUserData.GetInstance().userListData.level.ToString();
            float curpower = LocalUserData.GetInstance().userListData.energy + PowerTime.GetInstance().simulatePower;
            float maxpower = Formula_cs.getCurrentEnergyMax(LocalUserData.GetInstance().userListData.level);

            RefreshVIPTip();

            UILabel laspower = go.transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Label").gameObject.GetComponent<UILabel>();

            // Without the animation, the labels jump straight to the new values assigned below.
            if (isplay)
            {
                Formula_cs.SetLabelDance(lasgold, LocalUserData.GetInstance().userListData.gold);
                Formula_cs.SetLabelDance(lasDmd, LocalUserData.GetInstance().userListData.diamond);
                Formula_cs.SetLabelDance(laspower, (int)curpower);
            }

            lasgold.text = LocalUserData.GetInstance().userListData.gold.ToString();
            lasDmd.text = LocalUserData.GetInstance().userListData.diamond.ToString();

            laspower.text = curpower + "/" + maxpower;
            UISlider slider = go.transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Progress Bar").gameObject.GetComponent<UISlider>();
            float progress = curpower / maxpower;
            if (progress > 1.0f)
            {
                progress = 1.0f;
            }
            if (progress < 0.01f)
            {
                progress = 0.01f;
            }
            slider.value = progress;
            //exp update begin
            float curexp = LocalUserData.GetInstance().userListData.exp;//当前经验
            float preexp = Formula_cs.getCurrentExpMax(LocalUserData.GetInstance().userListData.level);//当前等级
            float nextexp = Formula_cs.getCurrentExpMax(LocalUserData.GetInstance().userListData.level + 1);//下一等级所需经验
            // Experience is shown as progress within the current level. With exp 1500, 1000 for
            // this level and 2000 for the next, the bar is (1500-1000)/(2000-1000) = 0.5, then
            // clamped to 0.01..1.0.
            curexp = curexp - preexp;
            nextexp = nextexp - preexp;
            float percentygaugexp = curexp / nextexp;
            slider = go.transform.FindChild("Anchor_LT/PlayerAInfo/Exp/Progress Bar").gameObject.GetComponent<UISlider>();
            if (percentygaugexp > 1.0f)
            {
                percentygaugexp = 1.0f;
            }
            if (percentygaugexp < 0.01f)
            {
                percentygaugexp = 0.01f;
            }
            slider.value = percentygaugexp;

            string icon = UtilForFrame.GetPlayerHeadIcon();
            
            UITextureWrap texture = (UITextureWrap)go.transform.Find("Anchor_LT/PlayerAInfo/playerA_Icon/icon").GetComponent("UITextureWrap");
            
            texture.isAsyncLoad = false;
            texture.textureFileName = icon;

            Transform channelBtnTrans = go.transform.FindChild("Anchor_LB/ChannelBtn");
            BoxCollider box = (BoxCollider)channelBtnTrans.GetComponent(typeof(BoxCollider));
            UITexture texture2 = (UITexture)channelBtnTrans.FindChild("Background").GetComponent(typeof(UITexture));
            UITextureWrap textureWrap = (UITextureWrap)channelBtnTrans.FindChild("Background").GetComponent(typeof(UITextureWrap));
            // When GetPlatformResource(1) yields a non-empty name, the channel button's texture
            // and collider are enabled and the icon is assigned. Otherwise both are disabled,
            // hiding the button and removing its click area.
            string platformIconStr = PlatformFactory.GetInstance().GetPlatformResource(1);
            if (!string.IsNullOrEmpty(platformIconStr))
            {
                texture2.enabled = true;
                // The icon name is assigned only when the assertion on the texture wrapper passes.
                if (Logger.Assert(null != textureWrap, "HomeFrame Platform icon Component UITextureWrap is Null!"))
                {
                    textureWrap.textureFileName = platformIconStr;
                }
                if (null != box)
                {
                    box.enabled = true;
                }
            }
            else
            {
                texture2.enabled = false;
                if (null != box)
                {
                    box.enabled = false;
                }
            }
        }

        /// <summary>
        /// Toggle group callback that passes the open state on to UpdateHomeRemind.
        /// </summary>
        private void ToggleBtn(bool isOpen)
        {
            UpdateHomeRemind(isOpen);
        }

        /// <summary>
        /// While the menu is collapsed, the aggregate eHome dot on the main button is evaluated.
        /// When it is expanded, that dot is simply hidden.
        /// </summary>
        private void UpdateHomeRemind(bool isOpen)
        {
            if (!isOpen)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHome, null, GetRoot().transform.FindChild("Anchor_RB/Pop/Panel/RemindRoot").gameObject);
                return;
            }
            GetRoot().transform.FindChild("Anchor_RB/Pop/Panel/RemindRoot").gameObject.SetActive(false);
        }

        ~HomeFrame()
        {

        }
		
		
		/// <summary>
		/// Sets GoldNewGet to play once, then calls Play() with no clip name, which plays the
		/// component's default clip.
		/// </summary>
		public void PlayGetGoldAnim()
		{
			Animation animationGold = GetRoot().transform.Find (HomeFrame.gold).gameObject.GetComponent<Animation>();
			AnimationState state = animationGold ["GoldNewGet"];
			state.wrapMode = WrapMode.Once;
			animationGold.Play ();
			
		}
		/// <summary>
		/// Same pattern for the gem icon, using the GemNewGet state.
		/// </summary>
		public void PlayGetGemAnim()
		{
			Animation animationGem = GetRoot ().transform.Find (HomeFrame.gem).gameObject.GetComponent<Animation> ();
			AnimationState stateGem = animationGem ["GemNewGet"];
			stateGem.wrapMode = WrapMode.Once;
			animationGem.Play ();
		}
		
		/// <summary>
		/// Lighter header update that refreshes only gold and diamond, with the counting animation.
		/// </summary>
		public void UpdateResUI(){
			UILabel lasgold = GetRoot ().transform.FindChild ("Anchor_LT/gold/num").gameObject.GetComponent<UILabel> ();
			UILabel lasDmd = GetRoot ().transform.FindChild ("Anchor_LT/gem/test").gameObject.GetComponent<UILabel> ();
            Formula_cs.SetLabelDance(lasgold, LocalUserData.GetInstance().userListData.gold);
            Formula_cs.SetLabelDance(lasDmd, LocalUserData.GetInstance().userListData.diamond);
			lasgold.text = LocalUserData.GetInstance ().userListData.gold.ToString ();
			lasDmd.text = LocalUserData.GetInstance ().userListData.diamond.ToString ();
		}
		
		/// <summary>
		/// Recomputes the mail dot. It is subscribed to both the general refresh delegate and the
		/// mail delegate.
		/// </summary>
		public void OnEventRefreshMailUICB()
        {
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eMail, null, GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/MailBtn/RemindRoot").gameObject);
		}

        /// <summary>
        /// Skips the update when there is no root or the quest button has no RemindRoot.
        /// </summary>
        public void OnEventRefreshQuestUICB()
        {
            if (null != GetRoot() && null != GetRoot().transform.FindChild("Anchor_RT/QuestBtn/RemindRoot"))
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeQuest, null, GetRoot().transform.FindChild("Anchor_RT/QuestBtn/RemindRoot").gameObject);
            }
        }

        public void OnEventRefreshDailyQuestUICB()
        {
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeDailyQuest, null, GetRoot().transform.FindChild("Anchor_RT/DailyQuestBtn/RemindRoot").gameObject);
        }

        /// <summary>
        /// Operation activity dot on the top-right activity button.
        /// </summary>
        public void OnEventRefreshOprationUICB()
        {
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eOprationActivity, null, GetRoot().transform.FindChild("Anchor_RT/ActivityBtn/RemindRoot").gameObject);
        }

        public void OnEventRefreshSignUICB()
        {
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eSign, null, GetRoot().transform.FindChild("Anchor_LT/checkInBtn/RemindRoot").gameObject);
        }

        public void OnEventRefreshHomeBagCB()
        {
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeBag, null, GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/BagBtn/RemindRoot").gameObject);
        }

        #region ----------------------HALO----------------------
        public void ClearNewFeatureHalo()
        {
        }

        /// <summary>
        /// 箭头当要闪烁, 箭头当要显示
        /// </summary>
        /// <param name="go"></param>
        /// <param name="arrow_flag"></param>
        /// <param name="normal_flag"></param>
        /// <param name="gray_flag"></param>
        private void SetIndicator(GameObject go, bool arrow_flag, bool normal_flag, bool highlight_flag, bool gray_flag)
        {
            // Each named child is toggled if present and logged if missing, so one missing child
            // does not stop the rest. The 3D Building child's Gray follows gray_flag and its
            // Normal follows the opposite, regardless of normal_flag. A null go does nothing.
            if (null != go)
            {
                //箭被隐藏
                if (null != go.transform.FindChild("Arrow"))
                {
                    go.transform.FindChild("Arrow").gameObject.SetActive(arrow_flag);
                }
                else
                {
                     Logger.LogWarning ("Arrow is null in SetIndicator!");    
                }

                //建成亮色表现显示
                if (null != go.transform.FindChild("Normal"))
                {
                    go.transform.FindChild("Normal").gameObject.SetActive(normal_flag);
                }
                else
                {
                    Logger.LogWarning ("Normal is null in SetIndicator!");    
                }

                //高亮
                if (null != go.transform.FindChild("HighLight"))
                {
                    go.transform.FindChild("HighLight").gameObject.SetActive(highlight_flag);
                }
                else
                {
                    Logger.LogWarning ("Highlight is null in SetIndicator!");    
                }
                
                //建筑物加锁表现隐藏
                if (null != go.transform.FindChild("Gray"))
                {
                    go.transform.FindChild("Gray").gameObject.SetActive(gray_flag);
                }
                else
                {
                    Logger.LogWarning ("Gray is null in SetIndicator!");    
                }

                //3d场景
                if (null != go.transform.FindChild("Building"))
                {
                    GameObject building_3d = go.transform.FindChild("Building").gameObject;

                    //灰表现隐藏
                    if (null != building_3d.transform.FindChild("Gray"))
                    {
                        building_3d.transform.FindChild("Gray").gameObject.SetActive(gray_flag);
                    }
                    else
                    {
                       Logger.LogWarning ("Building Gray is null in SetIndicator!");
                    }

                    //亮色表现显示
                    if (null != building_3d.transform.FindChild("Normal"))
                    {
                        building_3d.transform.FindChild("Normal").gameObject.SetActive(!gray_flag);
                    }
                    else
                    {
                        Logger.LogWarning ("Building Normal is null in SetIndicator!");
                    }
                }
                else
                {
                    Logger.LogWarning ("Building is null in SetIndicator!");
                }
            }
        }

        /// <summary>
        /// 处理首页新功能高亮显示, 引导里面会调用此接口
        /// </summary>
        public void ShowNewFeatureHalo()
        {
            //主页->元素交易所
            switch (LocalUserData.GetInstance().GetHomeFeatureState(EHomeFeature.eHomeRes))
            {
                // Every building follows one pattern. Locked shows only Gray. First time shows
                // Arrow, Normal and HighLight and enables the building text's effect sprite.
                // Normal shows only Normal. The arguments are in the order arrow, normal,
                // highlight, gray.
                case EFeatureState.elocked:
                    go_halo_res_mine = GameObject.Find("Home_LD/Home_Land/Home_Resource");
                    if(null != go_halo_res_mine)
                    {
                        SetIndicator(go_halo_res_mine, false, false, false, true);
                    }
                    break;
                case EFeatureState.eFirstTime:
                    go_halo_res_mine = GameObject.Find("Home_LD/Home_Land/Home_Resource");
                    if (null != go_halo_res_mine)
                    {
                        SetIndicator(go_halo_res_mine, true, true, true, false);
                    }
                    go_halo_res_mine_text = GameObject.Find("Home_LD_Programing/BuildingText/Resource/Effect_layer001");
                    if (null != go_halo_res_mine_text)
                    {
                        go_halo_res_mine_text.GetComponent<UISprite>().enabled = true;
                    }
                    break;
                // The normal state passes GameObject.Find straight through and relies on
                // SetIndicator's null check.
                case EFeatureState.eNormal:
                    SetIndicator(GameObject.Find("Home_LD/Home_Land/Home_Resource"), false, true, false, false);
                    break;
                default:
                    break;
            }

            //主页->商店
            switch (LocalUserData.GetInstance().GetHomeFeatureState(EHomeFeature.eHomeShop))
            {
                case EFeatureState.elocked:
                    go_halo_shop = GameObject.Find("Home_LD/Home_Land/Home_Shop");
                    if(null != go_halo_shop)
                    {
                        SetIndicator(go_halo_shop, false, false, false, true);
                    }
                    break;
                case EFeatureState.eFirstTime:
                    go_halo_shop = GameObject.Find("Home_LD/Home_Land/Home_Shop");
                    if (null != go_halo_shop)
                    {
                        SetIndicator(go_halo_shop, true, true, true, false);
                    }
                    go_halo_shop_text = GameObject.Find("Home_LD_Programing/BuildingText/Shop/Effect_layer001");
                    if (null != go_halo_shop_text)
                    {
                        go_halo_shop_text.GetComponent<UISprite>().enabled = true;
                    }
                    break;
                case EFeatureState.eNormal:
                    SetIndicator(GameObject.Find("Home_LD/Home_Land/Home_Shop"), false, true, false, false);
                    break;
                default:
                    break;
            }

            //主页->公会
            switch (LocalUserData.GetInstance().GetHomeFeatureState(EHomeFeature.eGuild ))
            {
                case EFeatureState.elocked:
                    go_halo_guild = GameObject.Find("Home_LD/Home_Land/Home_Guild");
                    if(null != go_halo_guild)
                    {
                        SetIndicator(go_halo_guild, false, false, false, true);
                    }
                    break;
                case EFeatureState.eFirstTime:
                    go_halo_guild = GameObject.Find("Home_LD/Home_Land/Home_Guild");
                    if(null != go_halo_guild)
                    {
                        SetIndicator(go_halo_guild, true, true, true, false);
                    }
                    go_halo_guild_text = GameObject.Find("Home_LD_Programing/BuildingText/Guild/Effect_layer001");
                    if (null != go_halo_guild_text)
                    {
                        go_halo_guild_text.GetComponent<UISprite>().enabled = true;
                    }
                    break;
                case EFeatureState.eNormal:
                    SetIndicator(GameObject.Find("Home_LD/Home_Land/Home_Guild"), false, true, false, false);
                    break;
                default:
                    break;
            }

            //主页->竞技
            switch (LocalUserData.GetInstance().GetHomeFeatureState(EHomeFeature.eHomeArena ))
            {
                case EFeatureState.elocked:
                    go_halo_arena = GameObject.Find("Home_LD/Home_Land/Home_Arena");
                    if(null != go_halo_arena)
                    {
                        SetIndicator(go_halo_arena, false, false, false, true);  
                    }
                    break;
                case EFeatureState.eFirstTime:
                    go_halo_arena = GameObject.Find("Home_LD/Home_Land/Home_Arena");
                    if (null != go_halo_arena)
                    {
                        SetIndicator(go_halo_arena, true, true, true, false);
                    }
                    go_halo_arena_text = GameObject.Find("Home_LD_Programing/BuildingText/Arena/Effect_layer001");
                    if (null != go_halo_arena_text)
                    {
                        go_halo_arena_text.GetComponent<UISprite>().enabled = true;
                    }
                    break;
                case EFeatureState.eNormal:
                    SetIndicator(GameObject.Find("Home_LD/Home_Land/Home_Arena"), false, true, false, false);
                    break;
                default:
                    break;
            }

            //主页->伏魔塔
            switch (LocalUserData.GetInstance().GetHomeFeatureState(EHomeFeature.eHomeNewMap))
            {
                // The map building differs from the others. Even in the locked home state it gets
                // the first-time treatment when the map main feature is available. In the
                // first-time and normal states it is grayed when that feature is not available.
                case EFeatureState.elocked:
                    if(LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eMap, false))
                    {
                        go_halo_newmap = GameObject.Find("Home_LD/Home_Land/Home_Explore");
                        if(go_halo_newmap)
                        {
                            SetIndicator(go_halo_newmap, true, true, true, false);
                        }
                        go_halo_newmap_text = GameObject.Find("Home_LD_Programing/BuildingText/Explore/Effect_layer001");
                        if (null != go_halo_newmap_text)
                        {
                            go_halo_newmap_text.GetComponent<UISprite>().enabled = true;
                        }
                    }else
                    {
                        go_halo_newmap = GameObject.Find("Home_LD/Home_Land/Home_Explore");
                        SetIndicator(go_halo_newmap, false, false, false, true);
                    }
                    break;
                case EFeatureState.eFirstTime:
                case EFeatureState.eNormal:
                    if (LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eMap, false))
                    {
                        SetIndicator(GameObject.Find("Home_LD/Home_Land/Home_Explore"), false, true, false, false);
                    }
                    else
                    {
                        SetIndicator(GameObject.Find("Home_LD/Home_Land/Home_Explore"), false, false, false, true);
                    }
                    break;
                default:
                    break;
            }
            //召唤
            switch (LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eGacha))
            {
                // Gacha uses the main feature flag instead of a home feature state. Available with
                // a free draw shows the highlight; available without one shows only Normal;
                // unavailable shows Normal and Gray together.
                case true :
                    if (ResetFreeGoldGachaCount.GetInstance().is_free || ResetFreeGemGachaCount.GetInstance().is_free)
                    {
                        SetIndicator(GameObject.Find("Home_LD/Home_Land/Home_Gacha"), false, true, true, false);
                    }
                    else
                    {
                        SetIndicator(GameObject.Find("Home_LD/Home_Land/Home_Gacha"), false, true, false, false);
                    }
                    break;
                default:
                    SetIndicator(GameObject.Find("Home_LD/Home_Land/Home_Gacha"), false, true, false, true);
                    break;
            }
        }

        /// <summary>
        /// 删除高亮，意味着该功能已经使用过了
        /// </summary>
        /// <returns></returns>
        private bool OnDeleteHightlightNoOpenCollider()
        {
            return true;
        }

        private bool OnDeleteHightlight()
        {
            new Step_EnableColliders() { type = 1 }.Enter();
            return true;
        }

        #endregion -----------------HALO--------------------

        /// <summary>
        /// 当主功能解锁状态变更时更新未解锁功能表现
        /// </summary>
        private void UpdateMainFeature(EventDataBase data)
        {
            // Refreshes the halos along with the sign-in, quest, daily quest and guard dots
            // whenever main feature unlock state changes.
            ShowNewFeatureHalo();

            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eSign, null, GetRoot().transform.FindChild("Anchor_LT/checkInBtn/RemindRoot").gameObject);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeQuest, null, GetRoot().transform.FindChild("Anchor_RT/QuestBtn/RemindRoot").gameObject);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeDailyQuest, null, GetRoot().transform.FindChild("Anchor_RT/DailyQuestBtn/RemindRoot").gameObject);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeGuard, null, GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/GuardBtn/RemindRoot").gameObject);
        }

        /// <summary>
        /// 新解锁的按键
        /// </summary>
        public void UnlockNewFeatureBtn()
        {
            // posDic is cleared and refilled with world positions on each call. Dictionary.Add
            // throws on a duplicate key, so every key added here must be distinct.
            posDic.Clear();
            if(null == GetRoot())
            {
                return;
            }
            posDic.Add(Btn_Quest, GetRoot().transform.Find(Btn_Quest).position);
            posDic.Add(Btn_Formation, GetRoot().transform.Find(Btn_Formation).position);
            posDic.Add(Btn_DailyQuest, GetRoot().transform.Find(Btn_DailyQuest).position);
            posDic.Add(Btn_CheckIn, GetRoot().transform.Find(Btn_CheckIn).position);
            posDic.Add(Btn_Army, GetRoot().transform.Find(Btn_Army).position);
            posDic.Add(Btn_Activity, GetRoot().transform.Find(Btn_Activity).position);
            posDic.Add(Btn_Friend, GetRoot().transform.Find(Btn_Friend).position);
            posDic.Add(Btn_Activities, GetRoot().transform.Find(Btn_Shop).position);
            posDic.Add(Btn_Shop, GetRoot().transform.Find(Btn_Shop).position);
            posDic.Add(Btn_Faith, GetRoot().transform.Find(Btn_Faith).position);



            // A button stays hidden while guide_id is at or below the guide that introduces it.
            // For example, when guide_id equals the formation fly guide id the formation button is
            // hidden; above it, the button keeps the state it already has.
            if (LocalUserData.GetInstance().userListData.guide_id <= Guide_NewFeatureFormFly.GUIDE_ID)
            {
                GetRoot().transform.Find(Btn_Formation).gameObject.SetActive(false);
            }
            if (LocalUserData.GetInstance().userListData.guide_id <= Guide_NewFeatureDailyQuestFly.GUIDE_ID)
            {
                GetRoot().transform.Find(Btn_DailyQuest).gameObject.SetActive(false);
            }
            if (LocalUserData.GetInstance().userListData.guide_id <= Guide_NewFeatureCheckInFly.GUIDE_ID)
            {
                GetRoot().transform.Find(Btn_CheckIn).gameObject.SetActive(false);
            }
            if (LocalUserData.GetInstance().userListData.guide_id <= Guide_NewFeatureActivityFly.GUIDE_ID)
            {
                GetRoot().transform.Find(Btn_Activity).gameObject.SetActive(false);
            }
            if (LocalUserData.GetInstance().userListData.guide_id <= Guide_NewFeatureEquipmentsFly.GUIDE_ID)
            {
                GetRoot().transform.Find(Btn_Army).gameObject.SetActive(false);
            }

            // Left, right and bottom layout run after the guide-based hiding. The top row is laid
            // out from RefreshFirstPay instead.
            UnlockLeftBtn();
            UnlockRightBtn();
            UnlockBottomBtn();
        }

        /// <summary>
        /// 解锁3D建筑对应的动画等
        /// </summary>
        public void Unlock3DBuildings()
        {
            //竞技场
            Unlock3DBuilding(EHomeFeature.eHomeArena, BUILDING_ARENA_CHAIN, BUILDING_ARENA_EFFECT_ROOT, BUILDING_ARENA, EHome_Arrow.eArenaArrow);
            //公会
            Unlock3DBuilding(EHomeFeature.eGuild, BUILDING_GUILD_CHAIN, BUILDING_GUILD_EFFECT_ROOT, BUILDING_GUILD, EHome_Arrow.eGuildArrow);
            //世界boss
            Unlock3DBuilding(EHomeFeature.eWorldBoss, BUILDING_BOSS_CHAIN, BUILDING_BOSS_EFFECT_ROOT, BUILDING_BOSS, EHome_Arrow.eBossArrow);
            //资源
            Unlock3DBuilding(EHomeFeature.eHomeRes, BUILDING_MINE_CHAIN, BUILDING_MINE_EFFECT_ROOT, BUILDING_MINE, EHome_Arrow.eMineArrow);
            // The map arrow depends on PVE progress rather than a feature state, so it is handled
            // after the four islands.
            ShowMapArraw();
        }

        /// <summary>
        /// Locked islands are left untouched. A first-time island loses its chain and plays the
        /// first unlock effect right away. Its timers then play the second effect, show the arrow
        /// and notify the server again. A normal island has its chain and arrow hidden.
        /// </summary>
        private void Unlock3DBuilding(EHomeFeature feature, string chain_root, string unlock_effect_root, string unlock_sign_building, EHome_Arrow arrow)
        {
            switch(LocalUserData.GetInstance().GetHomeFeatureState(feature))
            {
                case EFeatureState.elocked:
                    //锁链存在
                    //贴围栏
                    //贴粒子外效
                    //箭头不显示
                    break;
                case EFeatureState.eFirstTime:
                    //锁链消失，粒子delayStart播放
                    if (LocalUserData.GetInstance().IsFirstClickFeature(feature))
                    {
                        UICommonUtil.NoticeServerFirstClickNewFeature(feature);
                    }
                    // The chain is hidden before the effects so the unlock effect is not drawn
                    // over it.
                    ActiveGO(chain_root, false);
                    PlayEffect(BUILDING_UNLOCK_EFFECT_3D_1, unlock_effect_root);
                    int timerId = 0;
                    // Timer with a 1000 argument; its callback plays the second effect at the same
                    // anchor and then shows the island's arrow.
                    TimerFactory.GetInstance().CreateAndStart(1000, delegate()
                    {
                        PlayEffect(BUILDING_UNLOCK_EFFECT_3D_2, unlock_effect_root);
                        ActiveArrow(arrow, true);
                    }, out timerId, false, false, true);

                    int timerId2 = 0;
                    TimerFactory.GetInstance().CreateAndStart(2000, delegate()
                    {
                        // Checked again inside the later timer, so the server is told a second
                        // time only if the first-click flag is still set by then.
                        if (LocalUserData.GetInstance().IsFirstClickFeature(feature))
                        {
                            UICommonUtil.NoticeServerFirstClickNewFeature(feature);
                        }
                    }, out timerId2, false, false, true);

                    break;
                case EFeatureState.eNormal:
                    //隐藏围栏
                    //隐藏箭头
                    ActiveGO(chain_root, false);
                    ActiveArrow(arrow, false);
                    break;
            }
        }
        /// <summary>
        /// Scene-wide lookup by path; a missing object is ignored. GameObject.Find returns only
        /// active objects, so once a chain is hidden, later calls find nothing and leave it hidden.
        /// </summary>
        private void ActiveGO(string root, bool b)
        {
            GameObject go = GameObject.Find(root);
            if (null!=go)
            {
                go.SetActive(b);
            }
        }
        /// <summary>
        /// Finds the ResInterface object and toggles the single arrow field that matches the enum
        /// value.
        /// </summary>
        private void ActiveArrow(EHome_Arrow arrow,bool b)
        {
            HomeFeatureUnlockResInterface homeRes = GameObject.Find("ResInterface").GetComponent<HomeFeatureUnlockResInterface>();
            if (null == homeRes)
            {
                return;
            }
            if (arrow == EHome_Arrow.eArenaArrow)
            {
                homeRes.go_arena_arrow.SetActive(b);
            }
            if (arrow == EHome_Arrow.eBossArrow)
            {
                homeRes.go_boss_arrow.SetActive(b);
            }
            if (arrow == EHome_Arrow.eGuildArrow)
            {
                homeRes.go_guild_arrow.SetActive(b);
            }
            if (arrow == EHome_Arrow.eMapArrow)
            {
                homeRes.go_map_arrow.SetActive(b);
            }
            if (arrow == EHome_Arrow.eMineArrow)
            {
                homeRes.go_mine_arrow.SetActive(b);
            }
        }
        /// <summary>
        /// Does not spawn the effect itself. It sends Event_TowerOrRoleLevelupOrEvolve with the
        /// effect name and anchor transform, and the receiving handler plays the effect.
        /// </summary>
        private void PlayEffect(string effect_name, string root)
        {
            GameObject go = GameObject.Find(root);
            if (go == null)
            {
                return;
            }
            Event_TowerOrRoleLevelupOrEvolve tmp_ev = new Event_TowerOrRoleLevelupOrEvolve();
            tmp_ev.effect_name = effect_name;
            tmp_ev.root_transform = go.transform;
            IEventFactory.GetInstance().SendEvent(tmp_ev);
        }
        /// <summary>
        /// Destroys and removes an entry only when its GameObject is non-null. A key mapped to null
        /// stays in the dictionary.
        /// </summary>
        private void ClearBackground(string name)
        {
            if (hand_dic.ContainsKey(name))
            {
                if (null != hand_dic[name])
                {
                    GameObject.Destroy(hand_dic[name]);
                    hand_dic.Remove(name);
                }
            }
        }

        /// <summary>
        /// Sets the map difficulty to normal before asking for the latest PVE stage, so the lookup,
        /// and any later code that reads the current difficulty, sees normal. With no stage the
        /// arrow is left unchanged.
        /// </summary>
        private void ShowMapArraw()
        {
            IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eNormal);
            int levelId = 0;
            if (IGameMapFactory.GetInstance().GetLatestPveStage() != null)
            {
                levelId = IGameMapFactory.GetInstance().GetLatestPveStage().stageInfoData.id;
            }else
            {
                return;
            }
            // A latest stage id of 2110 or lower shows the map arrow, and any higher id hides it.
            if(2110 >= levelId )
            {
                ActiveArrow(EHome_Arrow.eMapArrow, true);
            }else
            {
                ActiveArrow(EHome_Arrow.eMapArrow, false);
            }
        }

        /// <summary>
        /// 主页左边解锁按钮调整
        /// </summary>
        private void UnlockLeftBtn()
        {
            // When check-in is locked, the Strong button is moved into slot LEFT_POS_1 so no gap
            // is left where check-in would be.
            Transform trans1 = GetRoot().transform.Find(LEFT_POS_1);
            Transform trans2 = GetRoot().transform.Find(LEFT_POS_2);
            bool isUnlock = false;
            Formula_cs.IsFeatureUnlock(EHomeFeature.eCheckIn, out isUnlock);
            if (!isUnlock)
            {
                GetRoot().transform.Find(Btn_Strong).localPosition = new Vector3(trans1.localPosition.x, trans1.localPosition.y, trans1.localPosition.z);
            }
        }

        /// <summary>
        /// 主页右边解锁按钮调整
        /// </summary>
        private void UnlockRightBtn()
        {
            // Gold instance locked: the activities button is hidden. Unlocked and clicked for the
            // first time: the button is hidden, the server is notified, and after a 2000 timer
            // Step_ActiveFlagUnlockFeatureFrame runs with the button key and active_target true.
            bool isUnlock = false;
            Formula_cs.IsFeatureUnlock(EHomeFeature.eGoldInstance, out isUnlock);
            if (!isUnlock)
            {
                GetRoot().transform.Find(Btn_Activities).gameObject.SetActive(false);
            }
            else if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eGoldInstance))
            {
                GetRoot().transform.Find(Btn_Activities).gameObject.SetActive(false);
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eGoldInstance);
                int timerId = 0;
                TimerFactory.GetInstance().CreateAndStart(2000, delegate()
                {
                    new Step_ActiveFlagUnlockFeatureFrame
                    {
                        feature = EHomeFeature.eGoldInstance,
                        targetKey = Btn_Activities,
                        active_target =true
                    }.Enter();
                }, out timerId, false, true, true);
            }
        }


        /// <summary>
        /// 根据增加顺序调整
        /// 主页上边解锁按钮调整
        /// </summary>
        private void UnlockTopBtn()
        {
            // Lays out the top row in slot order shop, activity, pay button, roulette, with locked
            // features left out. Neither unlocked: pay in slot 1, roulette in 2. Shop only: pay in
            // 2, roulette in 3. Activity only: activity 1, pay 2, roulette 3. Both: shop 1,
            // activity 2, pay 3, roulette 4.
            Transform trans1 = GetRoot().transform.Find(TOP_POS_1);
            Transform trans2 = GetRoot().transform.Find(TOP_POS_2);
            Transform trans3 = GetRoot().transform.Find(TOP_POS_3);
            Transform trans4 = GetRoot().transform.Find(TOP_POS_4);
            bool isUnlock_shop = false;
            Formula_cs.IsFeatureUnlock(EHomeFeature.eHomeShop, out isUnlock_shop);
            bool isUnlock_activity = false;
            Formula_cs.IsFeatureUnlock(EHomeFeature.eGameAct, out isUnlock_activity);
            // A first shop unlock hides the button and hands it to
            // Step_ActiveFlagUnlockFeatureFrame with active_target true. The server is then told
            // of the first click, guarded by a repeat of the same check.
            if(!isUnlock_shop)
            {
                GetRoot().transform.Find(Btn_Shop).gameObject.SetActive(false);
            }
            else if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHomeShop))
            {
                GetRoot().transform.Find(Btn_Shop).gameObject.SetActive(false);
                new Step_ActiveFlagUnlockFeatureFrame
                {
                    feature = EHomeFeature.eHomeShop,
                    targetKey = Btn_Shop,
                    active_target = true
                }.Enter();

                if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHomeShop))
                {
                    UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eHomeShop);
                }

            }
            if (!isUnlock_shop && !isUnlock_activity)
            {
                // The pay slot holds first-pay or buy-diamond depending on IsShowFirstBuy, while
                // RefreshFirstPay decides their visibility from IsNewPlayer.
                if (UserBuyData.GetInstance().IsShowFirstBuy())
                {
                    GetRoot().transform.Find(Btn_FirstPay).localPosition = new Vector3(trans1.localPosition.x, trans1.localPosition.y, trans1.localPosition.z);
                }else
                {
                    GetRoot().transform.Find(Btn_BuyDmd).localPosition = new Vector3(trans1.localPosition.x, trans1.localPosition.y, trans1.localPosition.z);
                }
                 
                GetRoot().transform.Find(Btn_Roulette).localPosition = new Vector3(trans2.localPosition.x, trans2.localPosition.y, trans2.localPosition.z);
            }
            if (isUnlock_shop && !isUnlock_activity)
            {
                if (UserBuyData.GetInstance().IsShowFirstBuy())
                {
                    GetRoot().transform.Find(Btn_FirstPay).localPosition = new Vector3(trans2.localPosition.x, trans1.localPosition.y, trans1.localPosition.z);
                }
                else
                {
                    GetRoot().transform.Find(Btn_BuyDmd).localPosition = new Vector3(trans2.localPosition.x, trans1.localPosition.y, trans1.localPosition.z);
                }                
                GetRoot().transform.Find(Btn_Roulette).localPosition = new Vector3(trans3.localPosition.x, trans3.localPosition.y, trans3.localPosition.z);
            }
            if(!isUnlock_shop && isUnlock_activity)
            {
                GetRoot().transform.Find(Btn_Activity).localPosition = new Vector3(trans1.localPosition.x, trans1.localPosition.y, trans1.localPosition.z);
                if (UserBuyData.GetInstance().IsShowFirstBuy())
                {
                    GetRoot().transform.Find(Btn_FirstPay).localPosition = new Vector3(trans2.localPosition.x, trans1.localPosition.y, trans1.localPosition.z);
                }
                else
                {
                    GetRoot().transform.Find(Btn_BuyDmd).localPosition = new Vector3(trans2.localPosition.x, trans1.localPosition.y, trans1.localPosition.z);
                }
                
                GetRoot().transform.Find(Btn_Roulette).localPosition = new Vector3(trans3.localPosition.x, trans3.localPosition.y, trans3.localPosition.z);
            }
            if(isUnlock_shop && isUnlock_activity)
            {
                // Only the case with both unlocked reactivates the shop button, which overrides
                // the first-click hiding above.
                GetRoot().transform.Find(Btn_Shop).gameObject.SetActive(true);
                GetRoot().transform.Find(Btn_Shop).localPosition = new Vector3(trans1.localPosition.x, trans1.localPosition.y, trans1.localPosition.z);
                GetRoot().transform.Find(Btn_Activity).localPosition = new Vector3(trans2.localPosition.x, trans2.localPosition.y, trans2.localPosition.z);
                if (UserBuyData.GetInstance().IsShowFirstBuy())
                {
                    GetRoot().transform.Find(Btn_FirstPay).localPosition = new Vector3(trans3.localPosition.x, trans3.localPosition.y, trans3.localPosition.z);
                }
                else
                {
                    GetRoot().transform.Find(Btn_BuyDmd).localPosition = new Vector3(trans3.localPosition.x, trans3.localPosition.y, trans3.localPosition.z);
                }

                GetRoot().transform.Find(Btn_Roulette).localPosition = new Vector3(trans4.localPosition.x, trans4.localPosition.y, trans4.localPosition.z);
            }
        }

        /// <summary>
        /// 根据增加顺序调整
        /// 主页下边解锁按钮调整
        /// </summary>
        private void UnlockBottomBtn()
        {
            // Bottom row order depends on the bag (first equipment slot) and faith unlocks. With
            // neither, bag, friend and mail take slots 1 to 3. With bag only, they take slots 2 to
            // 4. When faith is unlocked, no positions are changed here.
            Transform trans1 = GetRoot().transform.Find("Anchor_RB/Pop/PanelH/GrpH/PosH1");
            Transform trans2 = GetRoot().transform.Find("Anchor_RB/Pop/PanelH/GrpH/PosH2");
            Transform trans3 = GetRoot().transform.Find("Anchor_RB/Pop/PanelH/GrpH/PosH3");
            Transform trans4 = GetRoot().transform.Find("Anchor_RB/Pop/PanelH/GrpH/PosH4");
            bool isUnlock_bag = false;
            Formula_cs.IsFeatureUnlock(EHomeFeature.eEquipmentPos1, out isUnlock_bag);
            bool isUnlock_faith = false;
            Formula_cs.IsFeatureUnlock(EHomeFeature.eFaith, out isUnlock_faith);
            // While the first equipment slot is locked, the army button is hidden.
            if (!isUnlock_bag)
            {
                GetRoot().transform.Find(Btn_Army).gameObject.SetActive(false);
            }
            // Faith follows the shop pattern: hidden while locked; on the first click it is
            // hidden, handed to Step_ActiveFlagUnlockFeatureFrame, and reported to the server.
            if (!isUnlock_faith)
            {
                GetRoot().transform.Find(Btn_Faith).gameObject.SetActive(false);
            }
            else if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eFaith))
            {
                GetRoot().transform.Find(Btn_Faith).gameObject.SetActive(false);
                new Step_ActiveFlagUnlockFeatureFrame
                {
                    feature = EHomeFeature.eFaith,
                    targetKey = Btn_Faith,
                    active_target = true
                }.Enter();
                if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eFaith))
                {
                    UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eFaith);
                }
            }
            if (!isUnlock_bag && !isUnlock_faith)
            {
                GetRoot().transform.Find(Btn_Bag).localPosition = new Vector3(trans1.localPosition.x, trans1.localPosition.y, trans1.localPosition.z);
                GetRoot().transform.Find(Btn_Friend).localPosition = new Vector3(trans2.localPosition.x, trans2.localPosition.y, trans2.localPosition.z);
                GetRoot().transform.Find(Btn_Mail).localPosition = new Vector3(trans3.localPosition.x, trans3.localPosition.y, trans3.localPosition.z);
            }
            if (isUnlock_bag && !isUnlock_faith)
            {
                GetRoot().transform.Find(Btn_Bag).localPosition = new Vector3(trans2.localPosition.x, trans2.localPosition.y, trans2.localPosition.z);
                GetRoot().transform.Find(Btn_Friend).localPosition = new Vector3(trans3.localPosition.x, trans3.localPosition.y, trans3.localPosition.z);
                GetRoot().transform.Find(Btn_Mail).localPosition = new Vector3(trans4.localPosition.x, trans4.localPosition.y, trans4.localPosition.z);
            }
        }

		/// <summary>
		/// Skins the buy-diamond button background. During special rewards the sprite comes from
		/// the activity record for special_rewards_id; otherwise the fixed 'recharge' sprite is
		/// used. Nothing happens without a root or a sprite.
		/// </summary>
		public void UpdateSpecialRewards(){
			bool flag = Welvavex.Logic.UData.LocalUserData.GetInstance().IsSpecialRewards();
			int id = Welvavex.Logic.UData.LocalUserData.GetInstance().special_rewards_id;
			if(this.GetRoot() != null){
				UISprite bg = this.GetRoot().transform.Find("Anchor_RT/BuyDmd/Background").gameObject.GetComponent<UISprite>();
				if (bg != null){
					if (flag){
						string icon = Formula_cs.GetActivityInfoByActivityID(id).icon;
						bg.spriteName = icon;
					}else{
						bg.spriteName = "recharge";
					}
				}
			}
		}

        /// <summary>
        /// The back key on the home screen shows an OK and Cancel message box with QuitGame as its
        /// callback, instead of closing the frame.
        /// </summary>
        public override void CloseByAndroidBackBtn()
        {

            MessageBox.Show(MLangMgr.Inst().GetText(910722),
                EMsgBoxType.eOkAndCancelBtn, QuitGame);

        }
        /// <summary>
        /// Application.Quit ends the player build and has no effect inside the Unity editor.
        /// </summary>
        public void QuitGame()
        {
            Application.Quit();
        }

    }
}
