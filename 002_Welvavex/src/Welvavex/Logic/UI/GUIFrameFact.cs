using ZensaRix.UI;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.UI
{
    /// <summary>
    /// 初始化时建立哪些UI,这里规定每个界面切换时建立并预留相关界面
    /// </summary>
    class GUIFrameFact
    {
        /// <summary>
        /// Builds the screens used across every stage: the network-wait block, the curtain call,
        /// item and equipment panels, and the message and buy boxes. Every screen in this file is
        /// built with EGAT_AUTO_SCALE. A slot added here also needs an entry in Destroy_CommonUI.
        /// </summary>
        public static void Build_CommonUI()
        {
            GUIFrameMgrFactory.GetInstance().BuildFrame<WaitingBlockFrame>((int)eFrameUIType.NET_CONNECTING, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<CurtainCallFrame>((int)eFrameUIType.CurtainCall, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            
            GUIFrameMgrFactory.GetInstance().BuildFrame<ItemHomeUINewFrame>((int)eFrameUIType.ITEM_HOME_UI_NEW, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<EquipControlMiniFrame>((int)eFrameUIType.EquipControlMini, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<MessageBoxJPFrame>((int)eFrameUIType.MessageBoxJP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<BuyBoxJPFrame>((int)eFrameUIType.BuyBoxJP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
        }
        /// <summary>
        /// Destroys the slots built by Build_CommonUI. ShutDown calls this first, before any stage
        /// set is destroyed.
        /// </summary>
        public static void Destroy_CommonUI()
        {
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.NET_CONNECTING);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.CurtainCall);
            
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ITEM_HOME_UI_NEW);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.EquipControlMini);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.MessageBoxJP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.BuyBoxJP);
        }

        /// <summary>
        /// Boot stage: builds the loading screen and shows it at once. The login set also builds
        /// the LoadingBoot slot, so the boot and login sets share that id.
        /// </summary>
        public static void Build_StageBootUI()
        {
            GUIFrameMgrFactory.GetInstance().BuildFrame<LoadingBootFrame>((int)eFrameUIType.LoadingBoot, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // This must run after BuildFrame above, because it forwards the frame held in the
            // LoadingBoot slot. Passing null gives no extra argument to the frame.
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)eFrameUIType.LoadingBoot, true, null);
        }
        /// <summary>
        /// Only LoadingBoot is removed here. Destroy_LoginUI also destroys the same slot id.
        /// </summary>
        public static void Destroy_StageBootUI()
        {
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.LoadingBoot);
        }

        /// <summary>
        /// Battle stage set. Many slot ids here are also built by Build_HomeUI, such as
        /// STORY_BOARD, BATTLE_SELECT_ROLE, ROLE_LEVELUP_FRAME, HAND_FRAME, POP_UP_WIN_FRAME and
        /// GUIDE_BATTLE. The battle and home sets therefore claim the same ids, and the set for one
        /// stage has to be destroyed before the other stage builds its set.
        /// </summary>
        public static void Build_BattleUI()
        {
            // The layer indices are returned before any battle frame is built, so the battle
            // frames start from a fresh layer allocation. Destroy_BattleUI also returns them as
            // its last step.
            GUIFrameMgrFactory.GetInstance().ReturnAllLayerIndices();
            GUIFrameMgrFactory.GetInstance().BuildFrame<StageBattleFrame>((int)eFrameUIType.STAGE_BATTLE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<StoryBoardFrame>((int)eFrameUIType.STORY_BOARD, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<BattleWinResultFrame>((int)eFrameUIType.BATTLE_WIN_RESULT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<BattleLoseResultFrame>((int)eFrameUIType.BATTLE_LOSE_RESULT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<WorldBossBattleResultFrame>((int)eFrameUIType.WORLD_BOSS_BATTLE_RESULT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // TabFrameBaseImpl is used directly for this slot. Build_HomeUI registers the same
            // type under the same id.
            GUIFrameMgrFactory.GetInstance().BuildFrame<TabFrameBaseImpl>((int)eFrameUIType.BATTLE_SELECT_ROLE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SoldierBaseFrame>((int)eFrameUIType.ATLAS_SELECT_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<RoleListForBattle>((int)eFrameUIType.ROLELIST_FOR_BATTLE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<LevelUpFrame>((int)eFrameUIType.ROLE_LEVELUP_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SkillLevelupFrame>((int)eFrameUIType.SKILL_LEVELUP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ShowSkillLevelupFrame>((int)eFrameUIType.SHOW_SKILL_LEVELUP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<BloodFrame>((int)eFrameUIType.BLOOD, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PvpBattleWinResultFrame>((int)eFrameUIType.PVP_BATTLE_WIN_RESULT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PvpBattleLoseResultFrame>((int)eFrameUIType.PVP_BATTLE_LOSE_RESULT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<CountDownFrame>((int)eFrameUIType.BATLLE_COUNT_DOWN, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PlayerLevelUpFrame>((int)eFrameUIType.PLAYER_LEVEL_UP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AssistantPopUpFrame>((int)eFrameUIType.ASSISTANT_POP_UP_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AssistantPopUpRightFrame>((int)eFrameUIType.ASSISTANT_POP_UP_FRAME_RIGHT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<BattleWinDott>((int)eFrameUIType.BATTLE_WIN_DOTT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<BattleLoseDott>((int)eFrameUIType.BATTLE_LOSE_DOTT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TeachMoveFrame>((int)eFrameUIType.TEACH_MOVE_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ArenaBattleLoseResult>((int)eFrameUIType.ARENA_BATTLE_LOSE_RESULT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ArenaBattleWinResult>((int)eFrameUIType.ARENA_BATTLE_WIN_RESULT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<StoryFrame>((int)eFrameUIType.STORY_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ReinforceFrame>((int)eFrameUIType.REINFORCE_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ChangeFormFrame>((int)eFrameUIType.CHANGE_FORM_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<EmbattleChangeFormFrame>((int)eFrameUIType.EMBATTLE_CHANGE_FORM_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PokerHelper>((int)eFrameUIType.GUIDE_BATTLE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<BattlePauseFrame>((int)eFrameUIType.BATTLE_PAUSE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TabCardEquipAttr>((int)eFrameUIType.TAB_CARD_EQUIP_ATTR, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AddStarFrame>((int)eFrameUIType.ADD_STAR_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<HeroBackGroundFrame>((int)eFrameUIType.HERO_BACK_GROUND_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AddSoldier_New>((int)eFrameUIType.ADD_SOLDIER_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PopUpWinFrame>((int)eFrameUIType.POP_UP_WIN_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<HandsFrame>((int)eFrameUIType.HAND_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SkillSplashFrame>((int)eFrameUIType.SKILL_SPLASH_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<CommonQuickJump>((int)eFrameUIType.COMMON_QUICK_JUMP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
        }

        /// <summary>
        /// Destroys the battle slots. The list is not a mirror of Build_BattleUI: some ids here are
        /// not built there. Slots that were never built reach DestroyFrame as well, and ShutDown
        /// also calls this method whatever stage is running.
        /// </summary>
        public static void Destroy_BattleUI()
        {
            // POP_UP_WIN_FRAME is the first battle slot released, before STAGE_BATTLE.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.POP_UP_WIN_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.STAGE_BATTLE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.STORY_BOARD);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.BATTLE_WIN_RESULT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.BATTLE_LOSE_RESULT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.NOPVE_BATTLE_LOSE_RESULT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.WORLD_BOSS_BATTLE_RESULT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.BATTLE_MAIN_UI);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.BATTLE_SELECT_ROLE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ATLAS_SELECT_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ROLELIST_FOR_BATTLE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ROLE_LEVELUP_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SKILL_LEVELUP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SHOW_SKILL_LEVELUP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.BLOOD);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.PVP_BATTLE_WIN_RESULT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.PVP_BATTLE_LOSE_RESULT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.BATLLE_COUNT_DOWN);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.PLAYER_LEVEL_UP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ASSISTANT_POP_UP_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ASSISTANT_POP_UP_FRAME_RIGHT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.BATTLE_WIN_DOTT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.BATTLE_LOSE_DOTT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.TEACH_MOVE_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ARENA_BATTLE_LOSE_RESULT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ARENA_BATTLE_WIN_RESULT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.STORY_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.REINFORCE_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.CHANGE_FORM_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.EMBATTLE_CHANGE_FORM_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.BATTLE_PAUSE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.GUIDE_BATTLE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.TAB_CARD_EQUIP_ATTR);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ADD_STAR_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.HERO_BACK_GROUND_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ADD_SOLDIER_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.CHANGE_FORM_FRAME_MINI);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.HAND_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.COMMON_QUICK_JUMP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SKILL_SPLASH_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.CommonMaitian);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SkillSplashFrameTen);
            // The frame stack is cleared to the bottom only after every battle slot is gone. After
            // that, the layer indices are returned.
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(true);
            // This matches the call at the start of Build_BattleUI, so a later battle build starts
            // from the same state.
            GUIFrameMgrFactory.GetInstance().ReturnAllLayerIndices();
            
        }
        
        /// <summary>
        /// Home stage set. It is the largest set, and many of its ids are shared with the battle
        /// set and the login set (CreatePlayerFrame, DisclaimerClose, LoginDataTranslateFrame).
        /// Every id added here needs a matching entry in Destroy_HomeUI.
        /// </summary>
        public static void Build_HomeUI()
        {
            GUIFrameMgrFactory.GetInstance().BuildFrame<ExchangeCodeFrame>((int)eFrameUIType.ExchangeCode, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<StartServerRewardsFrame>((int)eFrameUIType.StartServerRewards, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SinglePayAward>((int)eFrameUIType.SinglePayAward, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SumPayAwardFrame>((int)eFrameUIType.SumPayAward, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<RechargeRebateFrame>((int)eFrameUIType.RechargeRebateFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TotalExpenseFrame>((int)eFrameUIType.TotalExpenseFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SevenDayLogin>((int)eFrameUIType.SevenDayLogin, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<HolidayAddLandingFrame>((int)eFrameUIType.HolidayAddLanding, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<OpenServerFoundationFrame>((int)eFrameUIType.OpenServerFoundationFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AllWelfareFrame>((int)eFrameUIType.AllWelfareFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<WelfareDesFrame>((int)eFrameUIType.WelfareDesFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TeamLevelFrame>((int)eFrameUIType.TeamLevelFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TeamForcesFrame>((int)eFrameUIType.TeamForceFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TeamRushLevelFrame>((int)eFrameUIType.TeamRushLevelFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<VIPFrame>((int)eFrameUIType.VIPFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            // The PayFrame slot is built with PayFrameJP.
            GUIFrameMgrFactory.GetInstance().BuildFrame<PayFrameJP>((int)eFrameUIType.PayFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            GUIFrameMgrFactory.GetInstance().BuildFrame<StoryBoardFrame>((int)eFrameUIType.STORY_BOARD, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // These ids are also built by Build_BattleUI, so this set and the battle set both
            // claim them.
            GUIFrameMgrFactory.GetInstance().BuildFrame<TabFrameBaseImpl>((int)eFrameUIType.BATTLE_SELECT_ROLE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SoldierBaseFrame>((int)eFrameUIType.ATLAS_SELECT_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<RoleListFrame>((int)eFrameUIType.ROLELIST, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<LevelUpFrame>((int)eFrameUIType.ROLE_LEVELUP_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SkillLevelupFrame>((int)eFrameUIType.SKILL_LEVELUP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ShowSkillLevelupFrame>((int)eFrameUIType.SHOW_SKILL_LEVELUP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<CardDropInfoFrameNew>((int)eFrameUIType.CardDropInfoNew, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<HomeFrame>((int)eFrameUIType.HOME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
			GUIFrameMgrFactory.GetInstance().BuildFrame<UnlockFeatureFrame>((int)eFrameUIType.UnlockFeature, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<MailCommonTabFrame>((int)eFrameUIType.MAIL_TAB, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<MailFrame>((int)eFrameUIType.MAIL, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<MessageEvolve>((int)eFrameUIType.MESSAGE_EVOLVE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<MessageSoldier>((int)eFrameUIType.MESSAGE_SOLDIER, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<MessageStar>((int)eFrameUIType.MESSAGE_STAR, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<IntelligenceFrame>((int)eFrameUIType.INTELLIGENCE_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<WarningMessageFrame>((int)eFrameUIType.WARNING, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PlayerInfoFrame>((int)eFrameUIType.PLAYER_INFO, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ShopFrame>((int)eFrameUIType.SHOP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TowerInfoTabFrame>((int)eFrameUIType.TOWER_INFO, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GachaFrame>((int)eFrameUIType.GACHA, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SocialCommonTabFrame>((int)eFrameUIType.SOCIAL_TAB, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<FriendListFrame>((int)eFrameUIType.FRIEND_LIST, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AddFriendFrame>((int)eFrameUIType.ADD_FRIEND, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ApplyFriendFrame>((int)eFrameUIType.APPLY_FRIEND, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SocialPowerFrame>((int)eFrameUIType.Social_Power, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AddSoldier_New>((int)eFrameUIType.ADD_SOLDIER_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SetReinforceFrame>((int)eFrameUIType.SET_REINFORCE_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ArenaFrame>((int)eFrameUIType.ARENA, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            GUIFrameMgrFactory.GetInstance().BuildFrame<ActitRewdConl>((int)eFrameUIType.ActitRewdFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SweepSettlenebtFrame>((int)eFrameUIType.SweepSettlenebt, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<HighHistory>((int)eFrameUIType.HighHistory, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TeamDetailedPop>((int)eFrameUIType.TeamDetailed, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<RankingListHelp>((int)eFrameUIType.RankingListHelp, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<RankFrame>((int)eFrameUIType.Ranking_List, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ArenaShop>((int)eFrameUIType.ArenaShop, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ChallengeRecord>((int)eFrameUIType.ChallengeRecord, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<EquipPop>((int)eFrameUIType.Equip, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<UsePropFrame>((int)eFrameUIType.UseProp, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<BatchUsePropFram>((int)eFrameUIType.BatchUsePropFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PropInfoConl>((int)eFrameUIType.PropInfo, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GetGiftListFrame>((int)eFrameUIType.GetGiftList, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            GUIFrameMgrFactory.GetInstance().BuildFrame<SpecialRechargeRewardsFrame>((int)eFrameUIType.SpecialRechargeRewardsFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            GUIFrameMgrFactory.GetInstance().BuildFrame<SelectMapFrame>((int)eFrameUIType.PVEMAP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SelectPvpMapFrame>((int)eFrameUIType.PVPMAP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<CloudEffectFrame>((int)eFrameUIType.CLOUD_EFFECT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            GUIFrameMgrFactory.GetInstance().BuildFrame<PveStageInfoFrame>((int)eFrameUIType.PVE_STAGE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PvpStageInfoFrame>((int)eFrameUIType.PVP_STAGE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<MapBoxInfoFrame>((int)eFrameUIType.MapBox, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<NoviceTeachingCardFrame>((int)eFrameUIType.NoviceTeachingCard, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<CardDropInfoFrame>((int)eFrameUIType.CardDropInfo, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AssistantPopUpFrame>((int)eFrameUIType.ASSISTANT_POP_UP_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<HandsFrame>((int)eFrameUIType.HAND_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GachaHeroInfoFrame>((int)eFrameUIType.GachaHeroInfo, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<CheckInFrame>((int)eFrameUIType.CheckIn, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<CheckInHelpFrame>((int)eFrameUIType.CheckInHelp, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<QuestFrame>((int)eFrameUIType.QuestFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<DailyQuestFrame>((int)eFrameUIType.DailyTask, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ChangeFormFrame>((int)eFrameUIType.CHANGE_FORM_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ConfirmPurchaseFrame>((int)eFrameUIType.CONFIRM_PURCHASE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<NoBuyBoxFrame>((int)eFrameUIType.NO_BUY_BOX_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<EquipListFrame>((int)eFrameUIType.EquipListFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ControlNoneEquip>((int)eFrameUIType.ControlNoneEquipFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ControlEqiupFrame>((int)eFrameUIType.CONTROL_EQUIP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ControlMaterial>((int)eFrameUIType.ControlMaterial, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TabCardEquipAttr>((int)eFrameUIType.TAB_CARD_EQUIP_ATTR, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SyntheticSuccessFrame>((int)eFrameUIType.SyntheticSuccess, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PokerHelper>((int)eFrameUIType.GUIDE_BATTLE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<RoleListForBattle>((int)eFrameUIType.ROLELIST_FOR_BATTLE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AddStarFrame>((int)eFrameUIType.ADD_STAR_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<HeroBackGroundFrame>((int)eFrameUIType.HERO_BACK_GROUND_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GMFrame>((int)eFrameUIType.GM, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GetFourGiftsFrame>((int)eFrameUIType.GET_FOUR_GIFTS_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PopUpWinFrame>((int)eFrameUIType.POP_UP_WIN_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PopUpSkillFrame>((int)eFrameUIType.PopUpSkillFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PlayerLevelUpFrame>((int)eFrameUIType.PLAYER_LEVEL_UP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AssistantPopUpRightFrame>((int)eFrameUIType.ASSISTANT_POP_UP_FRAME_RIGHT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GameAnnounFrame>((int)eFrameUIType.GAME_ANNOUN, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GameActivityFrame>((int)eFrameUIType.GAME_ACTIVITY, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ActivityBattleFrame>((int)eFrameUIType.ACTIVITY_BATTLE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ActivityTakingFrame>((int)eFrameUIType.ACTIVITY_TAKING, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            //限时活动战斗
            GUIFrameMgrFactory.GetInstance().BuildFrame<TimeLimitBattleBaseFrame>((int)eFrameUIType.TIME_LIMIT_BATTLE_BASE_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ControlDrawings>((int)eFrameUIType.ControlDrawings, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            //限时活动攻防
            GUIFrameMgrFactory.GetInstance().BuildFrame<ActDottContentFrame>((int)eFrameUIType.ACT_DOTT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<DottFrame>((int)eFrameUIType.DOTT_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<DottEnemyDetail>((int)eFrameUIType.DOTT_ENEMY_DETAIL, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<DottChangeFormFrame>((int)eFrameUIType.DOTT_TEAM_SORT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<DottBoxDetail>((int)eFrameUIType.DOTT_BOX_DETAIL, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<DottSupplyDetail>((int)eFrameUIType.DOTT_SUPPLY_DETAIL, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<DottRankFrame>((int)eFrameUIType.DOTT_RANK_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<WorldBossFrame>((int)eFrameUIType.WORLD_BOSS, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<WorldBossEntryFrame>((int)eFrameUIType.WORLD_BOSS_ENTRY, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<WorldBossReportFrame>((int)eFrameUIType.WORLD_BOSS_REPORT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ActStageInfoFrame>((int)eFrameUIType.ACT_STAGE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            GUIFrameMgrFactory.GetInstance().BuildFrame<TargetPlayerDetailedPop>((int)eFrameUIType.TargetPlayerDetailed, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<FirstRechargeRewardsFrame>((int)eFrameUIType.FirstRecharge, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GachaTenTimesFrame>((int)eFrameUIType.GACHACARDSGET, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<StrengThen_FirstFrame>((int)eFrameUIType.StrengThenFirst, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ChangeStrongFrame>((int)eFrameUIType.ChangeStrong, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ChangeStrongContentFrame>((int)eFrameUIType.ChangeStrongContent, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TalkFrame>((int)eFrameUIType.TalkFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TalkPlayerFrame>((int)eFrameUIType.TalkPlayerFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<DottHelpFrame>((int)eFrameUIType.DottHelpFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<RewardDayFrame>((int)eFrameUIType.RewardDayFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ActivityShowPicFrame>((int)eFrameUIType.AcitivityFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PveBattleBeforeFrame>((int)eFrameUIType.PveBattleBeforeFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
          
            GUIFrameMgrFactory.GetInstance().BuildFrame<ChangePotraitFrame>((int)eFrameUIType.CHANGEPORTAIT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // CreatePlayerFrame is also built by Build_LoginUI under the same id.
            GUIFrameMgrFactory.GetInstance().BuildFrame<CreatePlayerFrame>((int)eFrameUIType.CreatePlayerFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ChangeSignatureFrame>((int)eFrameUIType.CHANGE_SIGNATURE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GetNewHeroFrame>((int)eFrameUIType.GETNEWHERO, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SendCodeFrame>((int)eFrameUIType.SendCodeFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GetCodeFrame>((int)eFrameUIType.GetCodeFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PlayerSettingFrame>((int)eFrameUIType.PlayerSettingFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
          
            // The LoginDataTranslateFrame id is shared with the login set, which builds the same
            // type.
            GUIFrameMgrFactory.GetInstance().BuildFrame<LoginDataTranslateJPFrame>((int)eFrameUIType.LoginDataTranslateFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<LoginDataTranslateSetJPFrame>((int)eFrameUIType.LoginDataTranslateSetFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
           
            GUIFrameMgrFactory.GetInstance().BuildFrame<DisclaimerCloseFrame>((int)eFrameUIType.DisclaimerClose, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GetExpWayFrame>((int)eFrameUIType.GetExpWayFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AgeJPFrame>((int)eFrameUIType.Age, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<BirthdayJPFrame>((int)eFrameUIType.Birthday, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<BuyLimitJPFrame>((int)eFrameUIType.BuyLimit, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ProtocolJPFrame>((int)eFrameUIType.Protocol, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PayRecordsFrame>((int)eFrameUIType.PayRecords, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            GUIFrameMgrFactory.GetInstance().BuildFrame<DottChangeFormEnemyListFrame>((int)eFrameUIType.DOTTCHANGEFORM_ENEMY_LIST, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
        }

        /// <summary>
        /// Destroys the home slots. The order does not follow Build_HomeUI, and some ids are listed
        /// that this file does not build. ShutDown calls this method whatever stage is running.
        /// </summary>
        public static void Destroy_HomeUI()
        {
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.StrengThenFirst);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ExchangeCode);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.StartServerRewards);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SinglePayAward);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SumPayAward);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.RechargeRebateFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.TotalExpenseFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SevenDayLogin);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.HolidayAddLanding);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.OpenServerFoundationFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.AllWelfareFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.WelfareDesFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.TeamLevelFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.TeamForceFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.TeamRushLevelFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.VIPFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ControlMaterial);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ControlDrawings);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.PayFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ACTIVITY_TAKING);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.STORY_BOARD);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.BATTLE_SELECT_ROLE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.HOME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.UnlockFeature);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ATLAS_SELECT_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ROLE_LEVELUP_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SKILL_LEVELUP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SHOW_SKILL_LEVELUP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.CardDropInfoNew);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ROLELIST);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ARENA);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.RankingListHelp);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SweepSettlenebt);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ControlNoneEquipFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.Equip);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.HighHistory);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.UseProp);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.PropInfo);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ActitRewdFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SummonAnim);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.BatchUsePropFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.GetGiftList);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.MESSAGE_EVOLVE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.MESSAGE_SOLDIER);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.MESSAGE_STAR);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.GACHACARDS);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.TeamDetailed);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.Ranking_List);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ArenaShop);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ChallengeRecord);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.GMCHANGE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.WARNING);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.MAIL_TAB);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.MAIL);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.INTELLIGENCE_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.PLAYER_INFO);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SHOP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.Social_Power);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.TOWER_INFO);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.GACHA);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SOCIAL_TAB);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.FRIEND_LIST);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ADD_FRIEND);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.APPLY_FRIEND);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ADD_SOLDIER_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SET_REINFORCE_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.PVEMAP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.PVPMAP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.CLOUD_EFFECT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SHOP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.PVE_STAGE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.PVP_STAGE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.NoviceTeachingCard);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.CardDropInfo);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ASSISTANT_POP_UP_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.HAND_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.CheckIn);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.CheckInHelp);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.QuestFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.DailyTask);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.CHANGE_FORM_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.CONFIRM_PURCHASE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.NO_BUY_BOX_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.CONTROL_EQUIP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.EquipListFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.TAB_CARD_EQUIP_ATTR);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.GUIDE_BATTLE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ROLELIST_FOR_BATTLE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ADD_STAR_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.HERO_BACK_GROUND_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.GM);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.GET_FOUR_GIFTS_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.POP_UP_WIN_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.PopUpSkillFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.PLAYER_LEVEL_UP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ASSISTANT_POP_UP_FRAME_RIGHT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.GAME_ANNOUN);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.MapBox);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.GAME_ACTIVITY);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ACTIVITY_BATTLE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.TIME_LIMIT_BATTLE_BASE_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ACT_DOTT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.DOTT_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.DOTT_ENEMY_DETAIL);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.DOTT_TEAM_SORT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.DOTT_BOX_DETAIL);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.DOTT_SUPPLY_DETAIL);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.DOTT_RANK_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ACT_STAGE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.TargetPlayerDetailed);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.FirstRecharge);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.GachaHeroInfo);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SyntheticSuccess);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.GACHACARDSGET);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.WORLD_BOSS);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.WORLD_BOSS_REPORT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.WORLD_BOSS_ENTRY);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ChangeStrong);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.TalkFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.TalkPlayerFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.RewardDayFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.DottHelpFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.PveBattleBeforeFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.CHANGEPORTAIT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.CreatePlayerFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.CHANGE_SIGNATURE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.GETNEWHERO);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SendCodeFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.GetCodeFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.PlayerSettingFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.LoginDataTranslateFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.LoginDataTranslateSetFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.DisclaimerClose);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.GetExpWayFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.DOTTCHANGEFORM_ENEMY_LIST);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.Protocol);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.PayRecords);
            // The frame stack is cleared to the bottom after the home slots are destroyed. Unlike
            // Destroy_BattleUI, the layer indices are not returned here.
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(true);

        }

        /// <summary>
        /// Login stage set. It builds LoadingBoot again, which is the same id the boot stage uses.
        /// </summary>
        public static void Build_LoginUI()
        {
            GUIFrameMgrFactory.GetInstance().BuildFrame<StageLoginFrame>((int)eFrameUIType.LOGIN, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AccountFrame>((int)eFrameUIType.ACCOUNT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SelectServer>((int)eFrameUIType.SELECT_SERVER, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // Build_StageBootUI also builds this slot. Here it is built but not forwarded.
            GUIFrameMgrFactory.GetInstance().BuildFrame<LoadingBootFrame>((int)eFrameUIType.LoadingBoot, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<CreatePlayerFrame>((int)eFrameUIType.CreatePlayerFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            GUIFrameMgrFactory.GetInstance().BuildFrame<LoginJPFrame>((int)eFrameUIType.LoginJP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SelectServerJPFrame>((int)eFrameUIType.SelectServerJP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<LoginHelpJPFrame>((int)eFrameUIType.LoginHelpJP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<MigrationResultPreviewFrame>((int)eFrameUIType.MigrationPreview, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<DisclaimerFrame>((int)eFrameUIType.DisclaimerFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<DisclaimerCloseFrame>((int)eFrameUIType.DisclaimerClose, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<LoginDataTranslateJPFrame>((int)eFrameUIType.LoginDataTranslateFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
        }

        /// <summary>
        /// Destroys the login slots and ends with a clear of the frame stack to the bottom.
        /// JpRecharge is destroyed here but is not built in this file.
        /// </summary>
        public static void Destroy_LoginUI()
        {
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.LOGIN);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.ACCOUNT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SELECT_SERVER);

            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.CreatePlayerFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.LoadingBoot);

            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.LoginJP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.SelectServerJP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.LoginHelpJP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.MigrationPreview);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.DisclaimerFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.DisclaimerClose);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.LoginDataTranslateFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)eFrameUIType.JpRecharge);
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(true);
        }
        /// <summary>
        /// Destroys every stage set in a fixed order: common, boot, battle, home, then login. It
        /// does not check which stage is active, so ids that were never built, or were already
        /// destroyed, also reach DestroyFrame. Bottom4FrameStack runs three times, once each from
        /// the battle, home and login destroys.
        /// </summary>
        public static void ShutDown()
        {
            Destroy_CommonUI();
            Destroy_StageBootUI();
            Destroy_BattleUI();
            Destroy_HomeUI();
            Destroy_LoginUI();
        }
    }
}
