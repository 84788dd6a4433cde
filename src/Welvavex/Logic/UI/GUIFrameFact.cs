/*
 * Registers and releases the game's UI frames in per-stage sets through the manager returned by
 * GUIFrameMgrFactory.GetInstance(). Each Build_ method fills numbered slots with BuildFrame<T>,
 * where the type argument picks the frame class and the GUIFrameID value names the slot. Each
 * Destroy_ method releases slots by id alone, so the id is the only link between a build and its
 * release. The common set stays registered across stage changes. The boot, login, home and battle
 * sets reuse some ids, so one set's destroy also releases slots that another set filled. ShutDown
 * runs every destroy in turn.
 */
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
            // No stage destroy in this file names any of the six common ids. The wait block and
            // the other frames built here therefore stay registered through every stage change,
            // and they are released only when ShutDown calls Destroy_CommonUI. The
            // Bottom4FrameStack calls made by the battle, home and login destroys do not pass
            // these ids either.
            GUIFrameMgrFactory.GetInstance().BuildFrame<WaitingBlockFrame>((int)GUIFrameID.eWaitingBlockFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // CurtainCallFrame sits in the common set next to the wait block. Neither id is
            // touched by a stage destroy, so both stay registered while one stage set is destroyed
            // and the next one is built.
            GUIFrameMgrFactory.GetInstance().BuildFrame<CurtainCallFrame>((int)GUIFrameID.eCurtainCall, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            
            // The id names and class names differ in this pair. eItemHomeHomeUIFrame holds an
            // ItemHomeUINewFrame, and eItemDetailFrame holds an EquipControlMiniFrame.
            // Destroy_CommonUI addresses both by id only, so a search for the class name will not
            // lead to the destroy call; search for the id instead.
            GUIFrameMgrFactory.GetInstance().BuildFrame<ItemHomeUINewFrame>((int)GUIFrameID.eItemHomeHomeUIFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<EquipControlMiniFrame>((int)GUIFrameID.eItemDetailFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // Only this common set builds eMessageBoxJP and eBuyBoxJP. None of the stage sets in
            // this file builds either id, so within this file these two boxes exist only once
            // Build_CommonUI has run.
            GUIFrameMgrFactory.GetInstance().BuildFrame<MessageBoxJPFrame>((int)GUIFrameID.eMessageBoxJP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<BuyBoxJPFrame>((int)GUIFrameID.eBuyBoxJP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
        }
        /// <summary>
        /// Destroys the slots built by Build_CommonUI. ShutDown calls this first, before any stage
        /// set is destroyed.
        /// </summary>
        public static void Destroy_CommonUI()
        {
            // Each id released here pairs with one BuildFrame call in Build_CommonUI, in the same
            // order. The blank line splits the wait and curtain slots from the item and box slots
            // in both methods. In this file only ShutDown calls this method, so releasing a common
            // frame at a stage change would need its own DestroyFrame call in that stage's
            // destroy.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eWaitingBlockFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCurtainCall);
            
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eItemHomeHomeUIFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eItemDetailFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eMessageBoxJP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eBuyBoxJP);
        }

        /// <summary>
        /// Boot stage: builds the loading screen and shows it at once. The login set also builds
        /// the LoadingBoot slot, so the boot and login sets share that id.
        /// </summary>
        public static void Build_StageBootUI()
        {
            // The boot set holds this single frame. Build_LoginUI builds the same LoadingBootFrame
            // class into the same eGUIFrameBootLoading id. If the boot set is still registered
            // when the login set is built, the login build targets a slot that already holds a
            // frame. Running Destroy_StageBootUI before Build_LoginUI leaves the slot empty for
            // it.
            GUIFrameMgrFactory.GetInstance().BuildFrame<LoadingBootFrame>((int)GUIFrameID.eGUIFrameBootLoading, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // This must run after BuildFrame above, because it forwards the frame held in the
            // LoadingBoot slot. Passing null gives no extra argument to the frame.
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGUIFrameBootLoading, true, null);
        }
        /// <summary>
        /// Only LoadingBoot is removed here. Destroy_LoginUI also destroys the same slot id.
        /// </summary>
        public static void Destroy_StageBootUI()
        {
            // Destroy_LoginUI also releases this id. If this method runs after Build_LoginUI, it
            // removes the loading frame that the login set built, and Destroy_LoginUI later passes
            // the id again. ShutDown does the same: this call releases eGUIFrameBootLoading, and
            // Destroy_LoginUI, two calls later, names it once more.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGUIFrameBootLoading);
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
            // StageBattleFrame is the first frame built after the layer reset. Its id is built
            // only by this method in this file, so only Destroy_BattleUI releases it, right after
            // ePopUpWinFrame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<StageBattleFrame>((int)GUIFrameID.eStageBattleFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // Build_HomeUI also fills eStoryBoardFrame with the same StoryBoardFrame class, and
            // both destroy methods release it. For example, if the battle set is built and
            // Destroy_HomeUI runs afterwards, that call removes the battle's story board along
            // with the home frames.
            GUIFrameMgrFactory.GetInstance().BuildFrame<StoryBoardFrame>((int)GUIFrameID.eStoryBoardFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // Each battle result frame gets its own id: BattleWinResult and BattleLoseResult here,
            // WorldBossBattleResult next, and the PvP and arena pairs further down. Build_HomeUI
            // builds none of these result ids and Destroy_HomeUI does not name them, so only
            // Destroy_BattleUI releases them.
            GUIFrameMgrFactory.GetInstance().BuildFrame<BattleWinResultFrame>((int)GUIFrameID.eBattleWinResultFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<BattleLoseResultFrame>((int)GUIFrameID.eBattleLoseResultFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // This id is built only here. The WorldBoss, WorldBossEntry and WorldBossReport ids
            // are built only in Build_HomeUI. The world boss frames are therefore split across the
            // two sets, and no single destroy method releases all four.
            GUIFrameMgrFactory.GetInstance().BuildFrame<WorldBossBattleResultFrame>((int)GUIFrameID.eWorldBossBattleResultFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // TabFrameBaseImpl is used directly for this slot. Build_HomeUI registers the same
            // type under the same id.
            GUIFrameMgrFactory.GetInstance().BuildFrame<TabFrameBaseImpl>((int)GUIFrameID.eTabFrameBaseImple, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // This method and Build_HomeUI fill 18 of the same ids with the same classes, and
            // SoldierBaseFrame is one of them. The others include the level-up trio,
            // ChangeFormFrame, PokerHelper, the assistant pop-ups, HandsFrame and PopUpWinFrame.
            // Each of these ids is in both destroy lists, so ShutDown passes every one of them to
            // DestroyFrame twice: first from Destroy_BattleUI, then from Destroy_HomeUI.
            GUIFrameMgrFactory.GetInstance().BuildFrame<SoldierBaseFrame>((int)GUIFrameID.eSoldierBaseFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // RoleListForBattle lives under eRoleListForBattle in both sets. The home set also
            // builds a separate RoleListFrame under eCardListFrame. This method does not build
            // that id, and Destroy_BattleUI does not release it.
            GUIFrameMgrFactory.GetInstance().BuildFrame<RoleListForBattle>((int)GUIFrameID.eRoleListForBattle, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // LevelUpFrame, SkillLevelupFrame and ShowSkillLevelupFrame are built in this order
            // here and again in Build_HomeUI. Both destroy methods release them in the same order,
            // so the three ids appear together in either set.
            GUIFrameMgrFactory.GetInstance().BuildFrame<LevelUpFrame>((int)GUIFrameID.eLevelUpFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SkillLevelupFrame>((int)GUIFrameID.eSkillLevelupFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ShowSkillLevelupFrame>((int)GUIFrameID.eShowSkillLevelupFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // BloodFrame is built only in this set, as are the countdown, pause, skill splash and
            // quick-jump frames below. In this file they are registered only between
            // Build_BattleUI and Destroy_BattleUI.
            GUIFrameMgrFactory.GetInstance().BuildFrame<BloodFrame>((int)GUIFrameID.eBloodFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The PvP result pair is built win before lose, and Destroy_BattleUI releases them in
            // that order. The arena pair further down is built lose before win, and its destroy
            // calls keep that reversed order too.
            GUIFrameMgrFactory.GetInstance().BuildFrame<PvpBattleWinResultFrame>((int)GUIFrameID.ePvpBattleWinResultFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PvpBattleLoseResultFrame>((int)GUIFrameID.ePvpBattleLoseResultFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<CountDownFrame>((int)GUIFrameID.eCountDown, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // PlayerLevelUpFrame is shared with the home set under the same id. Both build methods
            // and both destroy methods name ePlayerLevelUpFrame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<PlayerLevelUpFrame>((int)GUIFrameID.ePlayerLevelUpFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The two assistant pop-ups are built one after the other here. In Build_HomeUI they
            // are apart: AssistantPopUpFrame is built next to HandsFrame, and
            // AssistantPopUpRightFrame is built after PlayerLevelUpFrame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<AssistantPopUpFrame>((int)GUIFrameID.eAssistantPopUpFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AssistantPopUpRightFrame>((int)GUIFrameID.eAssistantPopUpRightFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // BattleWinDott and BattleLoseDott use ids of their own and share none with the Dott
            // frames in Build_HomeUI, such as eDottFrame and eDottRankFrame. Releasing the home
            // Dott frames leaves these two in place.
            GUIFrameMgrFactory.GetInstance().BuildFrame<BattleWinDott>((int)GUIFrameID.eBattleWinDott, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<BattleLoseDott>((int)GUIFrameID.eBattleLoseDott, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TeachMoveFrame>((int)GUIFrameID.eTeachMoveFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ArenaBattleLoseResult>((int)GUIFrameID.eArenaBattleLoseResult, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ArenaBattleWinResult>((int)GUIFrameID.eArenaBattleWinResult, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // StoryFrame uses eStoryFrame, a different id from the eStoryBoardFrame built earlier
            // in this method. Only the story board id is shared with the home set, so
            // Destroy_HomeUI releases the board but leaves StoryFrame in place.
            GUIFrameMgrFactory.GetInstance().BuildFrame<StoryFrame>((int)GUIFrameID.eStoryFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The id is spelled eRinforceFrame while the class is ReinforceFrame. The home set
            // builds SetReinforceFrame under eSetReinforceFrame, which is a separate slot.
            // Destroy_BattleUI names eRinforceFrame, and Destroy_HomeUI names eSetReinforceFrame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<ReinforceFrame>((int)GUIFrameID.eRinforceFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // ChangeFormFrame fills eChangeFormArmy in both sets, but EmbattleChangeFormFrame on
            // the next line is battle-only. The home set builds its own DottChangeFormFrame under
            // eDottChangeForm, so each change-form class has its own id.
            GUIFrameMgrFactory.GetInstance().BuildFrame<ChangeFormFrame>((int)GUIFrameID.eChangeFormArmy, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<EmbattleChangeFormFrame>((int)GUIFrameID.eEmbattleChangeFormFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The build order here is PokerHelper, then BattlePauseFrame, while Destroy_BattleUI
            // releases eBattlePause before ePokerHelper. Builds and destroys are matched by id
            // only, so the two lists need not share an order.
            GUIFrameMgrFactory.GetInstance().BuildFrame<PokerHelper>((int)GUIFrameID.ePokerHelper, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<BattlePauseFrame>((int)GUIFrameID.eBattlePause, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // TabCardEquipAttr lives under eCardAttrWithEquip in both sets. Like the
            // TabFrameBaseImpl slot, this id is released by whichever of the two destroy methods
            // runs first.
            GUIFrameMgrFactory.GetInstance().BuildFrame<TabCardEquipAttr>((int)GUIFrameID.eCardAttrWithEquip, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AddStarFrame>((int)GUIFrameID.eAddStarFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<HeroBackGroundFrame>((int)GUIFrameID.eHeroBackGround, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // AddSoldier_New fills eAddSoldierFrame here and in the home set. The id name does not
            // carry the class name, so only this line and its home copy show which class the slot
            // holds.
            GUIFrameMgrFactory.GetInstance().BuildFrame<AddSoldier_New>((int)GUIFrameID.eAddSoldierFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // PopUpWinFrame is built near the end of this list, yet Destroy_BattleUI releases its
            // id before any other battle slot. The home set also builds it, and Destroy_HomeUI
            // releases it near the end, just before ePopUpSkillFrame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<PopUpWinFrame>((int)GUIFrameID.ePopUpWinFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // HandsFrame is the last shared id in this list. The last two builds, SkillSplashFrame
            // and CommonQuickJump, are battle-only, and Destroy_BattleUI releases them in reverse
            // order, quick jump first.
            GUIFrameMgrFactory.GetInstance().BuildFrame<HandsFrame>((int)GUIFrameID.eHandsFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SkillSplashFrame>((int)GUIFrameID.eSkillSplashFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<CommonQuickJump>((int)GUIFrameID.eQuickJumpFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
        }

        /// <summary>
        /// Destroys the battle slots. The list is not a mirror of Build_BattleUI: some ids here are
        /// not built there. Slots that were never built reach DestroyFrame as well, and ShutDown
        /// also calls this method whatever stage is running.
        /// </summary>
        public static void Destroy_BattleUI()
        {
            // POP_UP_WIN_FRAME is the first battle slot released, before STAGE_BATTLE.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePopUpWinFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eStageBattleFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eStoryBoardFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eBattleWinResultFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eBattleLoseResultFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eNoPveBattleLoseResultFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eWorldBossBattleResultFrame);
            // eBattleMainUIFrame, like eNoPveBattleLoseResultFrame two calls above, is named here
            // only in destroy calls. Neither Build_BattleUI nor Build_HomeUI fills either id.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eBattleMainUIFrame);
            // From eTabFrameBaseImple onward, this list mixes battle-only ids with the 18 ids that
            // the home set also builds. During ShutDown each shared id is released here first and
            // then named again by Destroy_HomeUI.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTabFrameBaseImple);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSoldierBaseFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eRoleListForBattle);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eLevelUpFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSkillLevelupFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eShowSkillLevelupFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eBloodFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePvpBattleWinResultFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePvpBattleLoseResultFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCountDown);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePlayerLevelUpFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAssistantPopUpFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAssistantPopUpRightFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eBattleWinDott);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eBattleLoseDott);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTeachMoveFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eArenaBattleLoseResult);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eArenaBattleWinResult);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eStoryFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eRinforceFrame);
            // eChangeFormArmy is a shared id. If the home set is still registered, releasing it
            // here also removes the ChangeFormFrame that Build_HomeUI placed in that slot.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eChangeFormArmy);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eEmbattleChangeFormFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eBattlePause);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePokerHelper);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCardAttrWithEquip);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAddStarFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eHeroBackGround);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAddSoldierFrame);
            // eChangeFormMiniFrame has no BuildFrame line in this file, unlike eChangeFormArmy and
            // eEmbattleChangeFormFrame above it. This call has a frame to release only if some
            // other code fills that slot.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eChangeFormMiniFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eHandsFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eQuickJumpFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSkillSplashFrame);
            // The last two ids released, eCommonMaitianFrame and eSkillSplashTenFrame, also have
            // no build in this file. eSkillSplashTenFrame is a different id from the
            // eSkillSplashFrame released one call earlier.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCommonMaitianFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSkillSplashTenFrame);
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
            // Unlike Build_BattleUI, this method does not return the layer indices before
            // building, and Destroy_HomeUI does not return them afterwards either. The home frames
            // therefore start from whatever layer state the previous stage left. The first block,
            // through VIPFrame, holds reward, pay and team frames whose ids are all home-only.
            GUIFrameMgrFactory.GetInstance().BuildFrame<ExchangeCodeFrame>((int)GUIFrameID.eExchangeCodeFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<StartServerRewardsFrame>((int)GUIFrameID.eStartServerRewardsFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SinglePayAward>((int)GUIFrameID.eSinglePayAwardFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SumPayAwardFrame>((int)GUIFrameID.eSumPayAwardFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<RechargeRebateFrame>((int)GUIFrameID.eRechargeAwardFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TotalExpenseFrame>((int)GUIFrameID.eTotalExpenseAwardFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SevenDayLogin>((int)GUIFrameID.eSevenLoginFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<HolidayAddLandingFrame>((int)GUIFrameID.eHolidayAddLandingFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<OpenServerFoundationFrame>((int)GUIFrameID.eOpenServerFoundation, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AllWelfareFrame>((int)GUIFrameID.eAllWelfareFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<WelfareDesFrame>((int)GUIFrameID.eWelfareDesFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TeamLevelFrame>((int)GUIFrameID.eTeamLevelFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TeamForcesFrame>((int)GUIFrameID.eTeamForcesFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TeamRushLevelFrame>((int)GUIFrameID.eTeamRushLevelFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // VIPFrame and the PayFrameJP that follows are both home-only. Destroy_HomeUI releases
            // eVIPFrame first and, after eControlMaterial and eControlDrawings, releases
            // ePayFrame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<VIPFrame>((int)GUIFrameID.eVIPFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            // The PayFrame slot is built with PayFrameJP.
            GUIFrameMgrFactory.GetInstance().BuildFrame<PayFrameJP>((int)GUIFrameID.ePayFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            // StoryBoardFrame is built just before the shared run and is itself shared:
            // Build_BattleUI fills eStoryBoardFrame with the same class.
            GUIFrameMgrFactory.GetInstance().BuildFrame<StoryBoardFrame>((int)GUIFrameID.eStoryBoardFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // These ids are also built by Build_BattleUI, so this set and the battle set both
            // claim them.
            GUIFrameMgrFactory.GetInstance().BuildFrame<TabFrameBaseImpl>((int)GUIFrameID.eTabFrameBaseImple, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SoldierBaseFrame>((int)GUIFrameID.eSoldierBaseFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // RoleListFrame goes into eCardListFrame, a home-only id. RoleListForBattle is built
            // further down under eRoleListForBattle, so the home set holds both list classes in
            // two slots.
            GUIFrameMgrFactory.GetInstance().BuildFrame<RoleListFrame>((int)GUIFrameID.eCardListFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<LevelUpFrame>((int)GUIFrameID.eLevelUpFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SkillLevelupFrame>((int)GUIFrameID.eSkillLevelupFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ShowSkillLevelupFrame>((int)GUIFrameID.eShowSkillLevelupFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // CardDropInfoFrameNew fills eSoulDroppedNewFrame, while CardDropInfoFrame is built
            // later under eCardDropInfoFrame. The two classes never share a slot, and
            // Destroy_HomeUI releases both ids separately.
            GUIFrameMgrFactory.GetInstance().BuildFrame<CardDropInfoFrameNew>((int)GUIFrameID.eSoulDroppedNewFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // HomeFrame is built under eStageHomeFrame in the middle of the list, not first. The
            // frames built before it, such as the reward and team frames, are already registered
            // when it is built.
            GUIFrameMgrFactory.GetInstance().BuildFrame<HomeFrame>((int)GUIFrameID.eStageHomeFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
			GUIFrameMgrFactory.GetInstance().BuildFrame<UnlockFeatureFrame>((int)GUIFrameID.eFlagUnlockFeatureFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // MailCommonTabFrame is built before MailFrame. The same layout, a common tab frame
            // followed by its content frames, repeats below with SocialCommonTabFrame and the
            // friend frames.
            GUIFrameMgrFactory.GetInstance().BuildFrame<MailCommonTabFrame>((int)GUIFrameID.eMailCommonTabFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<MailFrame>((int)GUIFrameID.eMailFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<MessageEvolve>((int)GUIFrameID.eMessageEvolve, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<MessageSoldier>((int)GUIFrameID.eMessageSoldier, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<MessageStar>((int)GUIFrameID.eMessageStar, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<IntelligenceFrame>((int)GUIFrameID.eIntelligenceFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<WarningMessageFrame>((int)GUIFrameID.eWarningMessage, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PlayerInfoFrame>((int)GUIFrameID.ePlayerInfoFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ShopFrame>((int)GUIFrameID.eShopFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TowerInfoTabFrame>((int)GUIFrameID.eTowerInfoFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // GachaFrame is one of three gacha classes built here, each under its own id:
            // GachaFrame here, GachaHeroInfoFrame beside the check-in frames, and
            // GachaTenTimesFrame near the first-pay frame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<GachaFrame>((int)GUIFrameID.eGachaFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // SocialCommonTabFrame and the four social frames after it are all home-only.
            // Destroy_HomeUI releases them together except eSocialPower, which it releases
            // earlier, right after eShopFrame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<SocialCommonTabFrame>((int)GUIFrameID.eSocialCommonFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<FriendListFrame>((int)GUIFrameID.eFriendListFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AddFriendFrame>((int)GUIFrameID.eAddFriendFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ApplyFriendFrame>((int)GUIFrameID.eApplyFriendFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SocialPowerFrame>((int)GUIFrameID.eSocialPower, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // AddSoldier_New sits among home-only frames here but is shared with the battle set.
            // Both destroy methods release its id.
            GUIFrameMgrFactory.GetInstance().BuildFrame<AddSoldier_New>((int)GUIFrameID.eAddSoldierFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SetReinforceFrame>((int)GUIFrameID.eSetReinforceFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // ArenaFrame starts the arena group, which runs through ChallengeRecord. The arena
            // result frames are not built here; Build_BattleUI builds them under
            // eArenaBattleWinResult and eArenaBattleLoseResult.
            GUIFrameMgrFactory.GetInstance().BuildFrame<ArenaFrame>((int)GUIFrameID.eArenaFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            // ActitRewdConl sits under eActivReward. The id and class names do not match, so the
            // eActivReward call in Destroy_HomeUI is the one that releases this frame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<ActitRewdConl>((int)GUIFrameID.eActivReward, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SweepSettlenebtFrame>((int)GUIFrameID.eSweepSettlenebtFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<HighHistory>((int)GUIFrameID.eHighHistory, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // TeamDetailedPop fills eArenaDetailed, and TargetPlayerDetailedPop later fills
            // eTargetDetailDetailed. Both detail pop-ups are home-only, and each is released by
            // its own id.
            GUIFrameMgrFactory.GetInstance().BuildFrame<TeamDetailedPop>((int)GUIFrameID.eArenaDetailed, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<RankingListHelp>((int)GUIFrameID.eRankListHelp, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<RankFrame>((int)GUIFrameID.eRankList, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ArenaShop>((int)GUIFrameID.eArenaShop, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ChallengeRecord>((int)GUIFrameID.eChallengeRecord, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<EquipPop>((int)GUIFrameID.eEquipPop, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // UsePropFrame, BatchUsePropFram and PropInfoConl fill ePropFrame, eBatchUsePropFrame
            // and ePropInfoConl. In Destroy_HomeUI these three ids are not next to each other:
            // eActivReward and eSummonAnimFrame are released between ePropInfoConl and
            // eBatchUsePropFrame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<UsePropFrame>((int)GUIFrameID.ePropFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<BatchUsePropFram>((int)GUIFrameID.eBatchUsePropFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PropInfoConl>((int)GUIFrameID.ePropInfoConl, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GetGiftListFrame>((int)GUIFrameID.eGetGiftListFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            GUIFrameMgrFactory.GetInstance().BuildFrame<SpecialRechargeRewardsFrame>((int)GUIFrameID.eSpecialRechargeRewardsFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            // SelectMapFrame and SelectPvpMapFrame are built before CloudEffectFrame and the stage
            // info frames. Destroy_HomeUI releases the two map ids and eCloudEffectFrame in the
            // same order.
            GUIFrameMgrFactory.GetInstance().BuildFrame<SelectMapFrame>((int)GUIFrameID.eSelectMapFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SelectPvpMapFrame>((int)GUIFrameID.eSelectPvpMapFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<CloudEffectFrame>((int)GUIFrameID.eCloudEffectFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            // PveStageInfoFrame and PvpStageInfoFrame each hold their own id. ActStageInfoFrame,
            // built later with the Dott frames, uses a third stage info id.
            GUIFrameMgrFactory.GetInstance().BuildFrame<PveStageInfoFrame>((int)GUIFrameID.ePveStageInfoFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PvpStageInfoFrame>((int)GUIFrameID.ePvpStageInfoFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // MapBoxInfoFrame fills eMapBoxFrame. Destroy_HomeUI releases this id far from its
            // build position, between eGameAnnounceFrame and eGameActivityFrame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<MapBoxInfoFrame>((int)GUIFrameID.eMapBoxFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<NoviceTeachingCardFrame>((int)GUIFrameID.eNoviceTeachingCard, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<CardDropInfoFrame>((int)GUIFrameID.eCardDropInfoFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // AssistantPopUpFrame and HandsFrame are shared with the battle set and are built here
            // between the card drop and gacha hero frames. AssistantPopUpRightFrame is built
            // further down, after PlayerLevelUpFrame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<AssistantPopUpFrame>((int)GUIFrameID.eAssistantPopUpFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<HandsFrame>((int)GUIFrameID.eHandsFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GachaHeroInfoFrame>((int)GUIFrameID.eGachaHeroInfoFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // CheckInFrame and CheckInHelpFrame, followed by QuestFrame and DailyQuestFrame, are
            // home-only pairs. Destroy_HomeUI releases them in the same order.
            GUIFrameMgrFactory.GetInstance().BuildFrame<CheckInFrame>((int)GUIFrameID.eCheckInFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<CheckInHelpFrame>((int)GUIFrameID.eCheckInHelpFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<QuestFrame>((int)GUIFrameID.eQuestFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<DailyQuestFrame>((int)GUIFrameID.eDailyQuestFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // ChangeFormFrame opens a stretch where shared and home-only ids alternate.
            // eChangeFormArmy, eCardAttrWithEquip, ePokerHelper, eRoleListForBattle, eAddStarFrame
            // and eHeroBackGround are shared with the battle set, while the purchase, equipment,
            // synthetic and GM frames between them are home-only.
            GUIFrameMgrFactory.GetInstance().BuildFrame<ChangeFormFrame>((int)GUIFrameID.eChangeFormArmy, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ConfirmPurchaseFrame>((int)GUIFrameID.eConfirmPurchaseFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<NoBuyBoxFrame>((int)GUIFrameID.eNoBuyBoxFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // EquipListFrame, ControlNoneEquip, ControlEqiupFrame and ControlMaterial each hold
            // their own id. The common set's EquipControlMiniFrame under eItemDetailFrame is a
            // separate slot, and Destroy_HomeUI does not release it.
            GUIFrameMgrFactory.GetInstance().BuildFrame<EquipListFrame>((int)GUIFrameID.eEquipListFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ControlNoneEquip>((int)GUIFrameID.eControlNoneEquip, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ControlEqiupFrame>((int)GUIFrameID.eControlEquipFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ControlMaterial>((int)GUIFrameID.eControlMaterial, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TabCardEquipAttr>((int)GUIFrameID.eCardAttrWithEquip, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SyntheticSuccessFrame>((int)GUIFrameID.eSyntheticSuccessFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PokerHelper>((int)GUIFrameID.ePokerHelper, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<RoleListForBattle>((int)GUIFrameID.eRoleListForBattle, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AddStarFrame>((int)GUIFrameID.eAddStarFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<HeroBackGroundFrame>((int)GUIFrameID.eHeroBackGround, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // GMFrame is built with no condition around it, so it is registered every time
            // Build_HomeUI runs.
            GUIFrameMgrFactory.GetInstance().BuildFrame<GMFrame>((int)GUIFrameID.eGMFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GetFourGiftsFrame>((int)GUIFrameID.eGetFourGiftsFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // PopUpWinFrame and PlayerLevelUpFrame are shared with the battle set. PopUpSkillFrame
            // between them is home-only.
            GUIFrameMgrFactory.GetInstance().BuildFrame<PopUpWinFrame>((int)GUIFrameID.ePopUpWinFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PopUpSkillFrame>((int)GUIFrameID.ePopUpSkillFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PlayerLevelUpFrame>((int)GUIFrameID.ePlayerLevelUpFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AssistantPopUpRightFrame>((int)GUIFrameID.eAssistantPopUpRightFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The announcement and activity frames from here through ActivityTakingFrame are
            // home-only. GameAnnounFrame fills eGameAnnounceFrame and ActivityTakingFrame fills
            // eActivTackFrame, ids spelled differently from the class names.
            GUIFrameMgrFactory.GetInstance().BuildFrame<GameAnnounFrame>((int)GUIFrameID.eGameAnnounceFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GameActivityFrame>((int)GUIFrameID.eGameActivityFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ActivityBattleFrame>((int)GUIFrameID.eActivityBattleFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ActivityTakingFrame>((int)GUIFrameID.eActivTackFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            //限时活动战斗
            GUIFrameMgrFactory.GetInstance().BuildFrame<TimeLimitBattleBaseFrame>((int)GUIFrameID.eTimeLimitBattleFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // ControlDrawings is built right after TimeLimitBattleBaseFrame, away from the other
            // Control frames above. Destroy_HomeUI releases eControlDrawings early, next to
            // eControlMaterial.
            GUIFrameMgrFactory.GetInstance().BuildFrame<ControlDrawings>((int)GUIFrameID.eControlDrawings, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            //限时活动攻防
            GUIFrameMgrFactory.GetInstance().BuildFrame<ActDottContentFrame>((int)GUIFrameID.eAct_DottFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The Dott frames from ActDottContentFrame to DottRankFrame are home-only. Their ids
            // are unrelated to the battle set's eBattleWinDott and eBattleLoseDott. DottHelpFrame
            // and DottChangeFormEnemyListFrame are built later in this method.
            GUIFrameMgrFactory.GetInstance().BuildFrame<DottFrame>((int)GUIFrameID.eDottFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<DottEnemyDetail>((int)GUIFrameID.eDottEnemyDetailFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<DottChangeFormFrame>((int)GUIFrameID.eDottChangeForm, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<DottBoxDetail>((int)GUIFrameID.eDottBoxFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<DottSupplyDetail>((int)GUIFrameID.eDottSupplyFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<DottRankFrame>((int)GUIFrameID.eDottRankFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<WorldBossFrame>((int)GUIFrameID.eWorldBossFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<WorldBossEntryFrame>((int)GUIFrameID.eWorldBossEntryFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<WorldBossReportFrame>((int)GUIFrameID.eWorldBossReportFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ActStageInfoFrame>((int)GUIFrameID.eActStageInfo, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            GUIFrameMgrFactory.GetInstance().BuildFrame<TargetPlayerDetailedPop>((int)GUIFrameID.eTargetDetailDetailed, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // FirstRechargeRewardsFrame fills eFirstPayFrame. The id and class names differ, so
            // the destroy call for this frame is the one for eFirstPayFrame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<FirstRechargeRewardsFrame>((int)GUIFrameID.eFirstPayFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GachaTenTimesFrame>((int)GUIFrameID.eGachaTenTimes, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // StrengThen_FirstFrame is built here under eStrengFirstFrame, yet Destroy_HomeUI
            // releases that id before any other home id. ChangeStrongFrame and
            // ChangeStrongContentFrame, built next, go under eStrongFrameId and
            // eStrongContentFrame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<StrengThen_FirstFrame>((int)GUIFrameID.eStrengFirstFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ChangeStrongFrame>((int)GUIFrameID.eStrongFrameId, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ChangeStrongContentFrame>((int)GUIFrameID.eStrongContentFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // TalkFrame and TalkPlayerFrame fill eTalkFrame and eTalkDetail, and Destroy_HomeUI
            // releases them one after the other.
            GUIFrameMgrFactory.GetInstance().BuildFrame<TalkFrame>((int)GUIFrameID.eTalkFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<TalkPlayerFrame>((int)GUIFrameID.eTalkDetail, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<DottHelpFrame>((int)GUIFrameID.eDottHelpFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<RewardDayFrame>((int)GUIFrameID.eRewardDay, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ActivityShowPicFrame>((int)GUIFrameID.eShowActPicFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // PveBattleBeforeFrame under ePveBattleBefore is home-only even though its name
            // mentions battle. Build_BattleUI does not build it, and Destroy_BattleUI does not
            // release it.
            GUIFrameMgrFactory.GetInstance().BuildFrame<PveBattleBeforeFrame>((int)GUIFrameID.ePveBattleBefore, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
          
            GUIFrameMgrFactory.GetInstance().BuildFrame<ChangePotraitFrame>((int)GUIFrameID.eChangePotrait, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // CreatePlayerFrame is also built by Build_LoginUI under the same id.
            GUIFrameMgrFactory.GetInstance().BuildFrame<CreatePlayerFrame>((int)GUIFrameID.eCreatePlayerFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The frames from ChangeSignatureFrame to PlayerSettingFrame are home-only.
            // Destroy_HomeUI releases them in the same order, right after eCreatePlayerFrame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<ChangeSignatureFrame>((int)GUIFrameID.eChangeSignatureFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GetNewHeroFrame>((int)GUIFrameID.eGetNewHeroFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SendCodeFrame>((int)GUIFrameID.eSendCodeFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GetCodeFrame>((int)GUIFrameID.eGetCodeFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PlayerSettingFrame>((int)GUIFrameID.ePlayerSettingFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
          
            // The LoginDataTranslateFrame id is shared with the login set, which builds the same
            // type.
            GUIFrameMgrFactory.GetInstance().BuildFrame<LoginDataTranslateJPFrame>((int)GUIFrameID.eLoginDataTranslateJPFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // LoginDataTranslateSetJPFrame is home-only, while the LoginDataTranslateJPFrame just
            // above is also in the login set. Destroy_LoginUI releases only the latter.
            GUIFrameMgrFactory.GetInstance().BuildFrame<LoginDataTranslateSetJPFrame>((int)GUIFrameID.eLoginDataTranslateSetJPFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
           
            // DisclaimerCloseFrame is the third id shared with the login set, after
            // eCreatePlayerFrame and eLoginDataTranslateJPFrame. The login set's DisclaimerFrame
            // under eDisclaimerFrame is not built here.
            GUIFrameMgrFactory.GetInstance().BuildFrame<DisclaimerCloseFrame>((int)GUIFrameID.eDisclaimerCloseFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<GetExpWayFrame>((int)GUIFrameID.eGetExpWayFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AgeJPFrame>((int)GUIFrameID.eAgeJPFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<BirthdayJPFrame>((int)GUIFrameID.eBirthdayJPFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<BuyLimitJPFrame>((int)GUIFrameID.eBuyLimitJPFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // ProtocolJPFrame and PayRecordsFrame are the last two ids released in Destroy_HomeUI,
            // just before its stack call.
            GUIFrameMgrFactory.GetInstance().BuildFrame<ProtocolJPFrame>((int)GUIFrameID.eProtocolJPFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<PayRecordsFrame>((int)GUIFrameID.ePayRecordsFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            // DottChangeFormEnemyListFrame is the last home build and is kept apart from the other
            // Dott frames. Destroy_HomeUI releases its id just before eProtocolJPFrame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<DottChangeFormEnemyListFrame>((int)GUIFrameID.eDottEnemyListOnChangeFormFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
        }

        /// <summary>
        /// Destroys the home slots. The order does not follow Build_HomeUI, and some ids are listed
        /// that this file does not build. ShutDown calls this method whatever stage is running.
        /// </summary>
        public static void Destroy_HomeUI()
        {
            // The list opens with eStrengFirstFrame, which Build_HomeUI builds late, beside
            // ChangeStrongFrame. Apart from a few moves like this one, the order roughly follows
            // the build list, starting with the reward and pay frames.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eStrengFirstFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eExchangeCodeFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eStartServerRewardsFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSinglePayAwardFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSumPayAwardFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eRechargeAwardFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTotalExpenseAwardFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSevenLoginFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eHolidayAddLandingFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eOpenServerFoundation);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAllWelfareFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eWelfareDesFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTeamLevelFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTeamForcesFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTeamRushLevelFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eVIPFrame);
            // eControlMaterial and eControlDrawings are moved forward here, between eVIPFrame and
            // ePayFrame. Build_HomeUI builds them among the equipment frames and beside
            // TimeLimitBattleBaseFrame.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eControlMaterial);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eControlDrawings);
            // ePayFrame is released by id, so this call frees the PayFrameJP that Build_HomeUI
            // placed in the slot, even though the id name has no JP suffix.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePayFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eActivTackFrame);
            // The run from eStoryBoardFrame through eLevelUpFrame and the two skill level-up ids
            // holds ids that the battle set also uses. Calling this method while the battle set is
            // registered releases the battle's copies of these frames as well.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eStoryBoardFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTabFrameBaseImple);
            // eStageHomeFrame holds the HomeFrame class. It is released in the middle of the list,
            // so the frames released after it, such as the mail and social frames, are still
            // registered at that point.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eStageHomeFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eFlagUnlockFeatureFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSoldierBaseFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eLevelUpFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSkillLevelupFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eShowSkillLevelupFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSoulDroppedNewFrame);
            // Build_HomeUI puts RoleListFrame in eCardListFrame, a home-only id.
            // eRoleListForBattle, further down, is also filled by the battle set.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCardListFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eArenaFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eRankListHelp);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSweepSettlenebtFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eControlNoneEquip);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eEquipPop);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eHighHistory);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePropFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePropInfoConl);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eActivReward);
            // eSummonAnimFrame has no BuildFrame call in this file, and the same holds for
            // eGachaCardsFrame and eGMChangeFrame below. These calls have a frame to release only
            // if other code fills those slots.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSummonAnimFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eBatchUsePropFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGetGiftListFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSpecialRechargeRewardsFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eMessageEvolve);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eMessageSoldier);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eMessageStar);
            // eGachaCardsFrame is a different id from eGachaFrame, eGachaHeroInfoFrame and
            // eGachaTenTimes, which Build_HomeUI does fill. Those three built gacha ids are
            // released separately further down.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGachaCardsFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eArenaDetailed);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eRankList);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eArenaShop);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eChallengeRecord);
            // eGMChangeFrame is a different id from eGMFrame. eGMFrame holds GMFrame and is
            // released later in this list.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGMChangeFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eWarningMessage);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eMailCommonTabFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eMailFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eIntelligenceFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePlayerInfoFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eShopFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSocialPower);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTowerInfoFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGachaFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSocialCommonFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eFriendListFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAddFriendFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eApplyFriendFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAddSoldierFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSetReinforceFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSelectMapFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSelectPvpMapFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCloudEffectFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eShopFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePveStageInfoFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePvpStageInfoFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eNoviceTeachingCard);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCardDropInfoFrame);
            // eAssistantPopUpFrame and eHandsFrame are shared with the battle set. They are
            // released here next to each other, in the same order Build_HomeUI builds them.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAssistantPopUpFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eHandsFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCheckInFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCheckInHelpFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eQuestFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDailyQuestFrame);
            // This stretch includes eChangeFormArmy, eCardAttrWithEquip, ePokerHelper,
            // eRoleListForBattle, eAddStarFrame and eHeroBackGround, all shared with the battle
            // set. During ShutDown these ids reach DestroyFrame a second time here, after
            // Destroy_BattleUI has already released them.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eChangeFormArmy);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eConfirmPurchaseFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eNoBuyBoxFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eControlEquipFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eEquipListFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCardAttrWithEquip);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePokerHelper);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eRoleListForBattle);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAddStarFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eHeroBackGround);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGMFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGetFourGiftsFrame);
            // ePopUpWinFrame is released here, after most home frames, while Destroy_BattleUI
            // releases it before any other battle slot. Both destroy methods name it, so where it
            // falls in the release order depends on which destroy runs.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePopUpWinFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePopUpSkillFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePlayerLevelUpFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAssistantPopUpRightFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGameAnnounceFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eMapBoxFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGameActivityFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eActivityBattleFrame);
            // eTimeLimitBattleFrame is released first, then the Dott ids from eAct_DottFrame to
            // eDottRankFrame in build order, then eActStageInfo. eDottHelpFrame and
            // eDottEnemyListOnChangeFormFrame are built later in Build_HomeUI and are released
            // later here too.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTimeLimitBattleFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAct_DottFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDottFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDottEnemyDetailFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDottChangeForm);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDottBoxFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDottSupplyFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDottRankFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eActStageInfo);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTargetDetailDetailed);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eFirstPayFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGachaHeroInfoFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSyntheticSuccessFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGachaTenTimes);
            // The three world boss ids are released here with report before entry, the reverse of
            // their build order. WorldBossBattleResultFrame belongs to the battle set and is not
            // named here.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eWorldBossFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eWorldBossReportFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eWorldBossEntryFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eStrongFrameId);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eStrongContentFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTalkFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTalkDetail);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eRewardDay);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eShowActPicFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDottHelpFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePveBattleBefore);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eChangePotrait);
            // Destroy_LoginUI also releases eCreatePlayerFrame, because the login set builds
            // CreatePlayerFrame under the same id. Calling this while the login set is registered
            // removes the login's create-player frame as well.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCreatePlayerFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eChangeSignatureFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGetNewHeroFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSendCodeFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGetCodeFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePlayerSettingFrame);
            // eLoginDataTranslateJPFrame, eDisclaimerCloseFrame two calls down, and
            // eCreatePlayerFrame above are the home ids that Destroy_LoginUI also names.
            // eLoginDataTranslateSetJPFrame, between them, is home-only.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eLoginDataTranslateJPFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eLoginDataTranslateSetJPFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDisclaimerCloseFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGetExpWayFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDottEnemyListOnChangeFormFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eProtocolJPFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePayRecordsFrame);
            // The frame stack is cleared to the bottom after the home slots are destroyed. Unlike
            // Destroy_BattleUI, the layer indices are not returned here.
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(true);

        }

        /// <summary>
        /// Login stage set. It builds LoadingBoot again, which is the same id the boot stage uses.
        /// </summary>
        public static void Build_LoginUI()
        {
            // StageLoginFrame, AccountFrame and SelectServer are login-only ids. The JP-suffixed
            // login frames below use their own ids, so eSelectServer and eSelectServerJPFrame are
            // two separate slots.
            GUIFrameMgrFactory.GetInstance().BuildFrame<StageLoginFrame>((int)GUIFrameID.eStageLoginFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<AccountFrame>((int)GUIFrameID.eAccountFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SelectServer>((int)GUIFrameID.eSelectServer, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // Build_StageBootUI also builds this slot. Here it is built but not forwarded.
            GUIFrameMgrFactory.GetInstance().BuildFrame<LoadingBootFrame>((int)GUIFrameID.eGUIFrameBootLoading, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // CreatePlayerFrame is shared with the home set. Destroy_LoginUI releases
            // eCreatePlayerFrame, so calling it after Build_HomeUI also removes the home set's
            // frame in that slot.
            GUIFrameMgrFactory.GetInstance().BuildFrame<CreatePlayerFrame>((int)GUIFrameID.eCreatePlayerFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            // LoginJPFrame, SelectServerJPFrame and LoginHelpJPFrame, together with
            // MigrationResultPreviewFrame and DisclaimerFrame, are login-only. Destroy_LoginUI
            // releases them in the same order.
            GUIFrameMgrFactory.GetInstance().BuildFrame<LoginJPFrame>((int)GUIFrameID.eLoginJPFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<SelectServerJPFrame>((int)GUIFrameID.eSelectServerJPFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<LoginHelpJPFrame>((int)GUIFrameID.eLoginHelpJPFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<MigrationResultPreviewFrame>((int)GUIFrameID.eMigrationResultPreviewFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<DisclaimerFrame>((int)GUIFrameID.eDisclaimerFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // DisclaimerCloseFrame and LoginDataTranslateJPFrame end the list. Both are shared
            // with the home set under the same classes and ids.
            GUIFrameMgrFactory.GetInstance().BuildFrame<DisclaimerCloseFrame>((int)GUIFrameID.eDisclaimerCloseFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<LoginDataTranslateJPFrame>((int)GUIFrameID.eLoginDataTranslateJPFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
        }

        /// <summary>
        /// Destroys the login slots and ends with a clear of the frame stack to the bottom.
        /// JpRecharge is destroyed here but is not built in this file.
        /// </summary>
        public static void Destroy_LoginUI()
        {
            // The order follows Build_LoginUI with the same blank-line grouping: the three opening
            // login frames, then the create-player and loading slots in swapped order, then the
            // JP-suffixed group.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eStageLoginFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAccountFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSelectServer);

            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCreatePlayerFrame);
            // Both the boot and login sets use eGUIFrameBootLoading. If the boot set was never
            // destroyed, this call also removes the loading frame that Build_StageBootUI left.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGUIFrameBootLoading);

            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eLoginJPFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSelectServerJPFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eLoginHelpJPFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eMigrationResultPreviewFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDisclaimerFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDisclaimerCloseFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eLoginDataTranslateJPFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eJpRechargeFrame);
            // Bottom4FrameStack(true) runs after every login id, including the loading slot, has
            // been released. Unlike Destroy_BattleUI, this method does not return the layer
            // indices.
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
            // The common frames are released first, so the wait block and the message and buy
            // boxes are gone before any stage set is torn down.
            Destroy_CommonUI();
            // The boot destroy runs before the login destroy, so the loading slot is released here
            // and named again when Destroy_LoginUI runs at the end.
            Destroy_StageBootUI();
            // Battle is destroyed before home. The 18 shared ids are released by Destroy_BattleUI,
            // and the layer indices are returned, before Destroy_HomeUI passes the same ids again.
            Destroy_BattleUI();
            // Destroy_HomeUI also releases eCreatePlayerFrame, eDisclaimerCloseFrame and
            // eLoginDataTranslateJPFrame, so those ids have already been released when
            // Destroy_LoginUI reaches them.
            Destroy_HomeUI();
            // Login is destroyed last, so its Bottom4FrameStack call is the final action of
            // ShutDown.
            Destroy_LoginUI();
        }
    }
}
