namespace ZensaRix.UI
{
/// <summary>
/// Frame IDs are handed to GUIFrameMgr as plain ints, so each entry's value is its position in this
/// list. Inserting or removing an entry anywhere but just before eNone shifts every later ID. Any
/// stored or table-driven int would then point at a different frame.
/// </summary>
public enum GUIFrameID
{
    /// <summary>
    /// First entry, so eStageBattleFrame is 0, which is also default(GUIFrameID).
    /// </summary>
    eStageBattleFrame,
    eStoryBoardFrame,
    eStageHomeFrame,
    eSoldierBaseFrame,
    eCardListFrame,
    eSkillsTree,
    eMailFrame,
    eBattleWinResultFrame,
    eChooseCard,
    eWarningMessage,
    eFormationFrame,
    eFormationChooseCardFrame,
    eChangeArmyFrame,
    eOperateCardFrame,
    eStageLoginFrame,
    eSelectMapFrame,
    eEvolveFrame,
    eLevelUpFrame,
    eTabFrameBaseImple,
    ePveStageInfoFrame,
    ePlayerInfoFrame,
    ePvpStageInfoFrame,
    eSelectPvpMapFrame,
    eAccountFrame,
    eCreatePlayerFrame,
    eDetermineFrame,
    eMessageBoxFrame,
    eStageBattleFrameEm,
    ePopupMenuSuitsFrame,
    ePopupMenuQualityFrame,
    eBattleLoseResultFrame,
    eBattleWinLuckyDraw,

    /// <summary>
    /// 用户升级 血量回复
    /// 失败血量减少
    /// </summary>
    eBloodFrame,

    /// <summary>
    ///  商店界面
    /// </summary>
    eShopFrame,
    /// <summary>
    /// 神塔具体信息显示界面
    /// </summary>
    eTowerInfoFrame,
    /// <summary>
    ///  神塔层数升级界面
    /// </summary>
    eTowerLevelupFrame,
    /// <summary>
    ///  神塔的技能界面
    /// </summary>
    eTowerSkillFrame,

    /// <summary>
    /// Loading, cloud transition and waiting-block frames sit in the same numbering as ordinary
    /// screens. They are opened through the same Active or ShowModal calls as any other ID.
    /// </summary>
    eLoadingFrame,
    eCloudEffectFrame,
    eGachaFrame,
    eSocialCommonFrame,
    eFriendListFrame,
    eAddFriendFrame,
    eApplyFriendFrame,

    eScreenTipsFrame,

    /// <summary>
    /// Shown while GUIFrameMgr.IsWaitingBlock is in use to cover flows that must not be
    /// interrupted.
    /// </summary>
    eWaitingBlockFrame,

    eMailCommonTabFrame,

    eIntelligenceFrame,
    /// <summary>
    /// Server selection has a separate eSelectServerJPFrame entry further down. The two are
    /// distinct IDs and must not be merged.
    /// </summary>
    eSelectServer,

    /// <summary>
    ///  玩家对玩家争霸 赢得对战
    /// </summary>
    ePvpBattleWinResultFrame,
    /// <summary>
    ///  玩家对玩家争霸 输的对战
    /// </summary>
    ePvpBattleLoseResultFrame,
    /// <summary>
    /// 资源界面
    /// </summary>
    ehomeResInfoFrame,

    /// <summary>
    /// The comment-free entries between documented ones still take a value each. Deleting one as
    /// unused renumbers everything after it.
    /// </summary>
    eCountDown,

    /// <summary>
    /// 牌争界面
    /// </summary>
    eCardFightFrame,
    /// <summary>
    /// 资源更新界面
    /// </summary>
    eUpdatingFrame,

    eAddSoldierFrame,

    /// <summary>
    ///  好友信息
    /// </summary>
    efriendInfoFrame,
    eSocialPower,

    ePlayerLevelUpFrame,
    /// <summary>
    /// 新手教学阵容卡牌显示
    /// </summary>
    eNoviceTeachingCard,

    /// <summary>
    /// 卡牌掉落详细信息
    /// </summary>
    eCardDropInfoFrame,
    /// <summary>
    /// 角色列表。用在战斗中
    /// </summary>
    eRoleListForBattle,
    /// <summary>
    /// 小助手
    /// </summary>
    eAssistantPopUpFrame,
    /// <summary>
    /// Undocumented entries keep their place in the numbering like any other entry.
    /// </summary>
    eHandsFrame,

    eFaithFrame,
    /// <summary>
    /// 强化界面
    /// </summary>
    eRinforceFrame,
    /// <summary>
    /// 签到界面
    /// </summary>
    eCheckInFrame,
    /// <summary>
    /// 签到说明界面
    /// </summary>
    eCheckInHelpFrame,
    /// <summary>
    /// eGetGiftFrame and eCloseGetGiftFrame are separate IDs, so opening and closing flows can
    /// target different frames.
    /// </summary>
    eGetGiftFrame,
    eCloseGetGiftFrame,

    /// <summary>
    /// 任务模块主界面
    /// </summary>
    eQuestFrame,
    /// <summary>
    /// 每日任务界面，显示任务细节
    /// </summary>
    eDailyQuestFrame,

    eEquipFrame,
    /// <summary>
    /// 换阵容界面
    /// </summary>
    eChangeFormArmy,

    /// <summary>
    /// 购买礼包的logo界面
    /// </summary>
    eConfirmPurchaseFrame,
    eNoBuyBoxFrame,

    /// <summary>
    /// 装备界面
    /// </summary>
    eEquipListFrame,
    /// <summary>
    /// 控制装备弹出框
    /// </summary>
    eControlEquipFrame,
    /// <summary>
    /// 套装弹出框
    /// </summary>
    eSuitEquipFrame,
    /// <summary>
    /// 显示卡牌加成。在装备强化中显示
    /// </summary>
    eCardAttrWithEquip,
    /// <summary>
    /// 强化界面
    /// </summary>
    eEquipStrenthen,
    /// <summary>
    /// eGiftFrame, eGetFourGiftsFrame and eGetFourGiftFrame are three distinct IDs with similar
    /// names. Pick by exact spelling.
    /// </summary>
    eGiftFrame,

    /// <summary>
    ///  扑克小精灵/PK小助手
    /// </summary>
    ePokerHelper,

    /// <summary>
    /// 增加星级界面
    /// </summary>
    eAddStarFrame,

    /// <summary>
    /// eGMFrame is an ordinary entry here. Nothing in this enum separates debug frames from
    /// player-facing ones.
    /// </summary>
    eHeroBackGround,
    eGMFrame,

    /// <summary>
    /// 兑换礼品界面
    /// </summary>
    eExchangeGiftFrame,
    /// <summary>
    /// 领取四个礼品
    /// </summary>
    eGetFourGiftsFrame,

    /// <summary>
    /// 通用界面
    /// </summary>
    ePopUpWinFrame,
    /// <summary>
    /// The eGetOne/Two/Three/FourGiftFrame entries are separate frames per item count, not one
    /// frame with a parameter.
    /// </summary>
    ePopUpTextWinFrame,    // 有图片和文本的通用弹出
    eServerFixAnnounFrame,   // 维护公告
    eGetOneGiftFrame,       //通用领取一个物品弹窗
    eGetTwoGiftFrame,       //通用领取两个物品弹窗
    eGetThreeGiftFrame,     //通用领取三个物品弹窗
    eGetFourGiftFrame,      //通用领取四个物品弹窗
    eAssistantPopUpRightFrame,   // 小助手 弹窗框架
    /// <summary>
    /// 竞技场 3.0
    /// </summary>
    eArenaFrame,
    /// <summary>
    /// 排行榜帮助
    /// </summary>
    eRankListHelp,
    /// <summary>
    /// 排行榜
    /// </summary>
    eRankList,
    /// <summary>
    /// 竞技场详情
    /// </summary>
    eArenaDetailed,
    /// <summary>
    /// 挑战记录界面
    /// </summary>
    eChallengeRecord,
    /// <summary>
    /// 竞技场商店界面
    /// </summary>
    eArenaShop,
    /// <summary>
    /// eGUIFrameBootLoading and eLoadingFrame are different IDs. Boot-time loading uses its own
    /// frame.
    /// </summary>
    eGameAnnounceFrame,     //公告
    eEquipPop,           // 装备通用弹出框
    eHighHistory,         //竞技场排名黑历史
    eGUIFrameBootLoading,

    /// <summary>
    /// 主线功能解锁界面
    /// </summary>
    eNewFeatureUnlockFrame,
    /// <summary>
    /// 地图宝箱
    /// </summary>
    eMapBoxFrame,
    /// <summary>
    /// 扫荡结算界面
    /// </summary>
    eSweepSettlenebtFrame,
    /// <summary>
    ///  活动关卡弹出框
    /// </summary>
    eActivityBattleFrame,
    /// <summary>
    /// 世界Boss界面
    /// </summary>
    eAct_WorldBossFrame,
    /// <summary>
    ///  赌金矿
    /// </summary>
    eAct_DottFrame,
    /// <summary>
    /// 抢宝界面
    /// </summary>
    eAct_RobTreasureFrame,
    /// <summary>
    /// 水晶折扣领货商店
    /// </summary>
    eAct_CrystalRefillFrame,
    /// <summary>
    /// 新活动主界面
    /// </summary>
    eGameActivityFrame,

    /// <summary>
    /// 限时关卡
    /// </summary>
    eTimeLimitBattleFrame,

    /// <summary>
    /// 教学关弹出界面
    /// </summary>
    eTeachMoveFrame,

    /// <summary>
    /// 赌金矿对手的信息
    /// </summary>
    eDottEnemyDetailFrame,

    /// <summary>
    /// eDottFrame and eAct_DottFrame are different values; keep references to each distinct.
    /// </summary>
    eDottFrame,
    ePropFrame,
    ePropInfoConl,
    ePayFrame,
    eVIPFrame,
    eFragConl,

    eDottChangeForm,
    /// <summary>
    /// 金矿宝箱
    /// </summary>
    eDottBoxFrame,
    /// <summary>
    /// 赌金矿资源补给
    /// </summary>
    eDottSupplyFrame,
    /// <summary>
    /// 活动领奖
    /// </summary>
    eActivReward,
    /// <summary>
    /// 活动获得界面
    /// </summary>
    eActivTackFrame,
    /// <summary>
    ///  赌金矿排名界面
    /// </summary>
    eDottRankFrame,
    /// <summary>
    /// 通用UI效果界面
    /// </summary>
    eUIEffectFrame,
    /// <summary>
    /// 卡包/宝物合成界面
    /// </summary>
    eTreaSyntheticFrame,

    /// <summary>
    /// Battle result frames exist per mode (plain, Pvp, Dott, Arena, WorldBoss). A new mode needs
    /// its own entries.
    /// </summary>
    eRobArenaFrame,

    eBattleWinDott,
    eBattleLoseDott,

    eShowRestraintFrame,

    /// <summary>
    /// 碎片获得界面
    /// </summary>
    eRobFragInfo,
    /// <summary>
    /// 抢碎片界面
    /// </summary>
    eRobWinAndLoseFrame,

    /// <summary>
    /// Treasure strengthening is a separate ID from eEquipStrenthen and eRinforceFrame.
    /// </summary>
    eTreaStrengthenFrame,

    /// <summary>
    /// 通用关卡活动界面
    /// </summary>
    eActStageInfo,
    /// <summary>
    /// 兑换码界面
    /// </summary>
    eExchangeCodeFrame,

    /// <summary>
    /// 服务器开服活动
    /// </summary>
    eStartServerRewardsFrame,

    /// <summary>
    /// 单笔充值奖励
    /// </summary>
    eSinglePayAwardFrame,
    /// <summary>
    /// 累充奖励
    /// </summary>
    eSumPayAwardFrame,
    /// <summary>
    /// 充值总额
    /// </summary>
    eRechargeAwardFrame,
    /// <summary>
    /// 累积消耗
    /// </summary>
    eTotalExpenseAwardFrame,
    /// <summary>
    /// 七天登录
    /// </summary>
    eSevenLoginFrame,
    /// <summary>
    /// 节日 新版活动面板
    /// </summary>
    eHolidayAddLandingFrame,
    /// <summary>
    /// 简单提示栏
    /// </summary>
    ePopUpSimpleWinFrame,
    /// <summary>
    /// 悬浮显示技能界面
    /// </summary>
    ePopUpSkillFrame,
    /// <summary>
    /// 赌金矿对手详细信息
    /// </summary>
    eTargetDetailDetailed,
    /// <summary>
    /// 批量使用道具
    /// </summary>
    eBatchUsePropFrame,
    /// <summary>
    /// 首冲界面
    /// </summary>
    eFirstPayFrame,

    /// <summary>
    /// 领取界面
    /// </summary>
    eGetGiftListFrame,
    /// <summary>
    /// Undocumented entries still count toward the numbering of every later frame.
    /// </summary>
    eFlashTipsFrame,
    /// <summary>
    /// 竞技场战斗失败界面
    /// </summary>
    eArenaBattleLoseResult,
    /// <summary>
    /// 竞技场战斗胜利界面
    /// </summary>
    eArenaBattleWinResult,
    /// <summary>
    /// 创建工会和搜索工会
    /// </summary>
    eBuildGuildTabFrame,

    /// <summary>
    /// 公会中的功能面板
    /// </summary>
    eGuildListFrame,
    /// <summary>
    /// 创建公会
    /// </summary>
    eBuildGuildFrame,
    /// <summary>
    /// 寻找公会信息列表
    /// </summary>
    eFindGuildFrame,
    /// <summary>
    /// 设置公会图标
    /// </summary>
    eChangeGuildIconFrame,

    /// <summary>
    /// eGuildFrame sits between guild sub-frames. Its value depends on all the entries above it.
    /// </summary>
    eGuildFrame,
    /// <summary>
    /// 申请了加入公会的列表
    /// </summary>
    eApplyForGuildListFrame,
    /// <summary>
    /// 公会设置帮派成员
    /// </summary>
    eGuildPlayerSettingFrame,
    /// <summary>
    /// 有权限的管理员公会设置帮派成员
    /// </summary>
    eGuildVCPlayerSettingFrame,
    /// <summary>
    /// 公会设置
    /// </summary>
    eGuildSettingFrame,
    /// <summary>
    /// 捐献的界面
    /// </summary>
    eDonate2Guild,

    /// <summary>
    /// 公会商店
    /// </summary>
    eGuildShop,
    /// <summary>
    /// 世界BOSS战斗胜利和失败界面
    /// </summary>
    eWorldBossBattleResultFrame,
    /// <summary>
    /// 世界BOSS界面
    /// </summary>
    eWorldBossFrame,
    /// <summary>
    /// 世界BOSS主界面
    /// </summary>
    eWorldBossEntryFrame,
    /// <summary>
    /// 世界BOSS战报
    /// </summary>
    eWorldBossReportFrame,
    /// <summary>
    /// 卡包 十连抽
    /// </summary>
    eGachaTenTimes,
    /// <summary>
    /// 强化信息
    /// </summary>
    eStrongFrameId,

    /// <summary>
    /// The Message* entries that follow are separate prompt frames, one per condition.
    /// </summary>
    eStrongContentFrame,
    /// <summary>
    /// 剧情
    /// </summary>
    eStoryFrame,
    /// <summary>
    /// 装备强化快捷操作界面
    /// </summary>
    eFastEquipStrengthen,

    /// <summary>
    /// 可进化卡牌  
    /// </summary>
    eMessageEvolve,
    /// <summary>
    /// 可补充兵种 
    /// </summary>
    eMessageSoldier,
    /// <summary>
    /// 可升星        
    /// </summary>
    eMessageStar,
    /// <summary>
    /// eMessageTruce has no comment but still takes the next value after eMessageStar.
    /// </summary>
    eMessageTruce,

    /// <summary>
    /// Battle pause is a frame ID like any other, so it goes through the same manager calls.
    /// </summary>
    eBattlePause,

    /// <summary>
    /// Entries without comments here still take a value in sequence.
    /// </summary>
    eSuitPatternsSkillFrame,
    eCurtainCall,

    /// <summary>
    /// 对话界面
    /// </summary>
    eTalkFrame,
    /// <summary>
    /// 对话详情界面
    /// </summary>
    eTalkDetail,
    /// <summary>
    /// 幸运转盘
    /// </summary>
    eRouletteFrame,
    /// <summary>
    /// 装备强化说明界面
    /// </summary>
    eRingHelpFrame,
    /// <summary>
    /// 引导基础数据
    /// </summary>
    eSplashFirstStoryFrame,
    /// <summary>
    /// 战前调整布阵界面
    /// </summary>
    eEmbattleChangeFormFrame,
    /// <summary>
    /// 幸运转盘十次抽奖
    /// </summary>
    eRouletteTenTime,
    /// <summary>
    /// 积分商城
    /// </summary>
    eIntegralShopFrame,
    /// <summary>
    /// 幸运转盘界面展示奖励信息
    /// </summary>
    eRewardDay,
    /// <summary>
    /// 赌金矿说明界面
    /// </summary>
    eDottHelpFrame,
    /// <summary>
    /// 开服基金
    /// </summary>
    eOpenServerFoundation,
    /// <summary>
    /// 全民福利说明购买神塔资格界面
    /// </summary>
    eWelfareDesFrame,
    /// <summary>
    /// 全民福利
    /// </summary>
    eAllWelfareFrame,
    /// <summary>
    /// 队伍等级加速
    /// </summary>
    eTeamLevelFrame,
    /// <summary>
    /// 队伍强化弹出界面
    /// </summary>
    eTeamForcesFrame,
    /// <summary>
    /// 快速提升队伍等级界面
    /// </summary>
    eTeamRushLevelFrame,
    /// <summary>
    /// PVE战斗前展示队列
    /// </summary>
    ePveBattleBefore,

    /// <summary>
    /// Skill level-up has an operation frame and a display frame as two separate IDs.
    /// </summary>
    eSkillLevelupFrame,
    eShowSkillLevelupFrame,

    /// <summary>
    /// The three Control* entries are sibling popups. Keep them adjacent if reordering within the
    /// tail.
    /// </summary>
    eControlMaterial,
    eControlDrawings,
    eControlNoneEquip,
    /// <summary>
    /// 宝物掉落界面
    /// </summary>
    eSoulDroppedNewFrame,
    /// <summary>
    /// 更换头像
    /// </summary>
    eChangePotrait,

    /// <summary>
    /// 物品界面
    /// </summary>
    eGoodsFrame,

    /// <summary>
    /// Unused-looking entries must stay, because removing them renumbers later frames.
    /// </summary>
    eItemHomeHomeUIFrame,


    /// <summary>
    /// 功能解锁入口
    /// </summary>
    eFlagUnlockFeatureFrame,


    /// <summary>
    /// Undocumented entries still count toward every later value.
    /// </summary>
    eItemDetailFrame,

    /// <summary>
    /// These entries take values in sequence like all others.
    /// </summary>
    eStrengFirstFrame,
    eQuickJumpFrame,

    /// <summary>
    /// eGetNewHeroFrame is separate from eGachaHeroInfoFrame further down.
    /// </summary>
    eGetNewHeroFrame,


    /// <summary>
    /// Frames with the JP suffix are a separate set of IDs alongside the generic login and server
    /// frames.
    /// </summary>
    eLoginJPFrame,
    eSelectServerJPFrame,
    eLoginHelpJPFrame,

    /// <summary>
    /// 登录数据转移界面
    /// </summary>
    eLoginDataTranslateJPFrame,
    /// <summary>
    /// 登录数据转移设置界面
    /// </summary>
    eLoginDataTranslateSetJPFrame,

    /// <summary>
    /// Disclaimer open and close are two separate IDs.
    /// </summary>
    eDisclaimerFrame,
    eDisclaimerCloseFrame,
    eSendCodeFrame,
    eGetCodeFrame,
    /// <summary>
    /// Settings for the player are separate from eGuildPlayerSettingFrame.
    /// </summary>
    ePlayerSettingFrame,

    /// <summary>
    /// 经验魔晶道具界面
    /// </summary>
    eGetExpWayFrame,

    /// <summary>
    /// This ID belongs to the Dott flow but lives outside the Dott block. Don't move it, because
    /// moving renumbers it.
    /// </summary>
    eDottEnemyListOnChangeFormFrame,

    /// <summary>
    /// 技能演示界面
    /// </summary>
    eSkillSplashFrame,

    /// <summary>
    /// boss出场界面
    /// </summary>
    eEnemyBossShow,

    /// <summary>
    /// 未成年实名认证界面
    /// </summary>
    eAgeJPFrame,
    /// <summary>
    /// 日本迁移节点确定生日界面
    /// </summary>
    eBirthdayJPFrame,
    /// <summary>
    /// 限制购买界面
    /// </summary>
    eBuyLimitJPFrame,
    /// <summary>
    /// 购买 背包满
    /// </summary>
    eMessageBoxJP,
    /// <summary>
    /// 购买界面
    /// </summary>
    eBuyBoxJP,
    /// <summary>
    /// 充值记录
    /// </summary>
    ePayRecordsFrame,
    /// <summary>
    /// 用户协议界面
    /// </summary>
    eProtocolJPFrame,
    /// <summary>
    /// 展示抽卡武将详细信息界面
    /// </summary>
    eGachaHeroInfoFrame,
    /// <summary>
    /// 卡牌强化界面
    /// </summary>
    eSetReinforceFrame,
    /// <summary>
    /// 迁移结果查阅界面
    /// </summary>
    eMigrationResultPreviewFrame,
    /// <summary>
    /// 合成成功界面
    /// </summary>
    eSyntheticSuccessFrame,

    /// <summary>
    /// Undocumented entries still count toward the numbering.
    /// </summary>
    eShowActPicFrame,
    /// <summary>
    /// 特殊充值奖励界面
    /// </summary>
    eSpecialRechargeRewardsFrame,
    /// <summary>
    /// 更换签名
    /// </summary>
    eChangeSignatureFrame,
    /// <summary>
    /// 退货退款
    /// </summary>
    eRefundFrame,
    /// <summary>
    /// Frames the callers name that have no entry above: the ids that GUIFrameFact only destroys,
    /// and the marquee and first-story background frames. They stay just before eNone, so no
    /// earlier value moves.
    /// </summary>
    eBattleMainUIFrame,
    eChangeFormMiniFrame,
    eCommonMaitianFrame,
    eGachaCardsFrame,
    eGMChangeFrame,
    eJpRechargeFrame,
    eNoPveBattleLoseResultFrame,
    eSkillSplashTenFrame,
    eSummonAnimFrame,
    eMarqueeFrame,
    eFirstStoryBgFrame,
    /// <summary>
    /// Must stay last. Its value equals the number of real frames, so it can serve as a count or a
    /// no-frame marker.
    /// </summary>
    eNone
}
}
