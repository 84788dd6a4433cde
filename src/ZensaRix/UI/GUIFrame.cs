using UnityEngine;

namespace ZensaRix.UI
{
	/// <summary>
	/// 下面的GUIFrame是用于游戏逻辑而非编辑器
	/// </summary>
	public interface GUIFrame
	{
		/// <summary>
		/// Settable by the managing framework; see EFrameState for the order of states.
		/// </summary>
		EFrameState frameState { get; set; }

		void OnInitOnce();

		void OnActive();

		void OnDeactive();

		void OnRelease();

		void OnDestroy();

		void OnUpdate();

		void OnLoadAsset();

		/// <summary>
		/// Lets a frame hold back activation, for example until its assets have loaded.
		/// </summary>
		bool OnIsReadyActive();

		int GetID();

		void SetID( int aId );

		bool IsActive();

		void CloseByAndroidBackBtn();

		GameObject GetRoot();

		void SetRoot( GameObject aGo );

		bool AllowMutiTouch();

		/// <summary>
		/// Paired with AllowMutiTouch.
		/// </summary>
		void SetMultiTouch( bool aAllowed );

		void SetAssetType( GUIAssetType.EResoType type );

		GUIAssetType.EResoType GetAssetType();

		bool IsNeedShowBg();

		GUIAssetType GetGUIAssetType();

		int GetLayerIndex();

		bool IsCustomOpenCloseAnimation();

		bool IsReleaseAfterDeactive();

		void EnableUICamera( bool enable );

		Transform GetCamera();

		/// <summary>
		/// Depth range this frame takes up, which a manager can use when stacking frames.
		/// </summary>
		int GetOccupiedDepth();
	}

	public enum CloseFrameType  
	{
		DeActive = 0,	
		BackFrame
	}
	
	/// <summary>
	/// Members are declared in lifecycle order and numbered implicitly from 0 to 7, so inserting
	/// one shifts every later value.
	/// </summary>
	public enum EFrameState
	{
		eNone = 0,
		eRegistered, //已经被框架管理
		ePrepareOpen,
		eLoading, //正在加载资源
		eActivating, //正在激活
		eReady, //已经准备好，处于渐显状态
		ePrepareClose, 
		/// <summary>
		/// Deactived can be set while the fade-out is still playing, so it does not mean the frame
		/// is already invisible.
		/// </summary>
		eDeactived, //表示已经隐藏,或许还在渐变消失的过程中
	}

	/// <summary>
	/// Numbering starts at 21, not 0 or 1.
	/// </summary>
	public enum ELuaFrameType
	{
		eLuaStageLogin = 21,
		eLuaStageHome = 22,
		eLuaStageMap = 23,
		eLuaStageForm = 24,
		eLuaStageBattle = 25,
	}

	public enum EUIRootType
	{
		eUIRoot = 1,
		eUIPopRoot = 2,
		/// <summary>
		/// 3 equals eUIRoot | eUIPopRoot, so it covers both roots numerically.
		/// </summary>
		eAllRoot = 3,
	}
	
	/// <summary>
	/// Members without an explicit value take the previous value plus one. Adding or removing a
	/// member in a run changes every later ID up to the next explicit value.
	/// </summary>
	public enum GUIFrameEventID  //call static 
	{
		eNone = 0,
		/// <summary>
		/// Shares 0 with eNone. Two case labels with the same constant will not compile, so a
		/// switch can list only one of them.
		/// </summary>
		eBattleUseHeroSkill = eNone, //战斗使用英雄技能
		eBattleFight,				//战斗战斗
		eBattleSpeedUp,				//战斗加速
		eBattleRePlay,				//战斗重播
		eBattleView, 				//战斗视角
		eBattleCam,					//摄像机
		eBattleSpy,					//战斗下视
		eBattleHero1,				//英雄替换1
		eBattleSkill1,				//技能替换1
		eBattleSkill2,				//技能替换2
		eBattleClear,				//重置战场
		eBattleEm,					//战斗情报
		eBattleTactic1,				//战术1
		eBattleTactic2,				//战术2
		eBattleTactic3,				//战术3
		
		/// <summary>
		/// Implicit counting from 0 puts this at 15.
		/// </summary>
		eNextEntence,

		eAutoLoadASide,				//自动上场
		
		eClearASide,				//清空战场
		
		eHome2Battle,				//前往地图
		eHome2Market,				//前往商店
		
		eTempMap,					//临时地图
		eTempChangeCheckPoint,		//切换关卡点
		eTempCloseMap,				//关闭地图

		eFormBack,					//后退
		eFormClear,					//清空阵型
		eFormSave,					//保存阵型
		eFormChangeView,			//转换视角
		eFormSelectSoldier,			//选择一个兵
		eFormEditSoldierBtn,		//删除兵
		
		eHome2Form,					//前往队伍页面

		eFrameActived,				//框架开启
		eFrameDeactived,			//框架关闭
		
		eHomeNextDialogueWord,		//点击到下一句话
		
		eOperateCard_Tab,			//操作卡tab的点击事件
		eCardList_Tab,				//卡列表tab的点击事件
		
		eBattle2SelectedMap,		//战斗内部回到选图界面
		
		eBattleAllTeamCmd,			//点击全部出战
		eCardList_FilterBtn,		//过滤器按钮点击事件
		eBattleWinOk,
		eBattleLoseOnceMore,
		eBattleLoseToCardLevelUp,
		eLuckyDraw,
		/// <summary>
		/// The implicit run ends here at 43, which is why the explicit 44 below adds no gap.
		/// </summary>
		eBattleToHome,
		eAddReinForce = 44,
		eBattleAIBtn,
		eStartContiDrawBtn,			///< 点击开始连抽按钮
		eBackContiDrawBtn,			///< 取消连抽
		eChangeContiCardBtn,		///< 点击换牌按钮
		/// <summary>
		/// Runs 45 to 49 after the explicit 44.
		/// </summary>
		ePeepBtn,                   ///< 点击偷袭按钮
		
		eGachaFrame_Open = 75,		///< 从主界面打开抽卡界面
		eGachaSelect,				///< 在抽卡界面点确认,打开抽卡进程界面
		eGachaBackToSelect,			///< 在抽卡界面点击退出
		/// <summary>
		/// Runs 75 to 78.
		/// </summary>
		eGachaTry,					///< 在抽卡进程界面点击重抽
		
		eLevelUpConfirm = 85,		///<确认升级
		eFrame_Arrow   = 86,		///<点击Frame上的左右箭头，左右键
		eFrame_Back    = 87,		///Frame上的返回按钮
		eFrame_Close   = 88,		///Frame上的关闭按钮
		eLevelUpFrame_Open = 89,	///<打开升级界面

		eHome2PlayerInfo = 90,		///< 点击主界面头像打开个人信息面板
		ePlayerInfo_OK,				///< OK
		ePlayerInfo_ChangeAccount,	///< 切换玩家账号
		ePlayerInfo_ChangeHeadIcon,	///< 头像切换
		eClosePlayerLvUpFrame,		///< 关闭升级面板
		eHome2Troops = 96,			///< 从主界面点击到兵力配置
		
		eTroops2Home = 97,			///< 从兵力配置返回主界面
		eHome2Tactics = 99,
		eHome2GemList = 100,		///< 点击主界面宝石按钮右下脚按钮
		eHome2SoldierList = 101,	///< 点击主界面兵按钮右下脚按钮
		eCardList2Home = 102,		///< 从兵列表返回主界面
		eSoldierList2SoldierBase,	///< 兵列表到兵详情
		eSoldierBase2SoldierList,	///< 兵详情回兵列表
		/// <summary>
		/// Explicitly 128, which eLoginfirst also uses.
		/// </summary>
		eSoldierBaseClose			= 128, ///点击X按钮，关闭兵详情面板
		
		//卡列表
		eCardListCardSelect = 112,	///< 卡牌被点击事件
		/// <summary>
		/// Set back to 105, so eCardList_OK below becomes 106, just after eSoldierBase2SoldierList
		/// at 104.
		/// </summary>
		eCardListBack = 105,
		eCardList_OK,
		
		/// <summary>
		/// 121 also belongs to eEntryGame, and 122 to 125 are used only here.
		/// </summary>
		eEvolutionFrame_Open	=	121,	//进化界面被打开
		eEvolutionConfirm		=	122,	//强制进化
		eEvolveSelectItem		=	123,	//选择某张卡进行进化
		eGrowStarConfirm		=	124,	//强化
		eStorySkipAnim			=	125,	//跳过剧情动画
		
		/// <summary>
		/// Login values are assigned out of order, 118 to 121 and 128 to 137, and some of them
		/// repeat values used above.
		/// </summary>
		eLoginfirst				=	128,
		eLoginUserLogout		=	118,
		eLoginSelectServerClose=	119,	//关闭选择服务器面板
		eLoginSelectServer		=	120,	//选择服务器
		eEntryGame				=	121,	//进入游戏
		eLogin2Home				=	129,
		eLoginQuickGame			=	130,	//快速开始
		eLoginRegister			=	131,	//注册
		eLoginSwitching			=	132,	//切换用户
		eAccountEntryGame		=	133,
		eRegisterAccount		=	134,
		eCreatePlayerEntry		=	135,
		eCreatePlayerGuy		=	136,
		eCreatePlayerlady		=	137,
		eCreatePlayerNextName	=	144,	//下一步创建账号名字

		
		//技能书
		eHome2SkillsTree		=	145,	//技能树界面
		eSkillsTree2Home		=	146,	//技能树界面
		eClickSkillsTreeTab		=	147,	//技能树面板id
		eClickGird				=	148,	//技能树格子ItemID
		eChooseCard2SkillTree	=	149,	//剑术顾问跳转技能树
		eChooseCard2Home		=	150,	//从卡片界面跳转到主界面
		eSelectChooseCardPopUp  =   151, //点击卡牌
		eSortClose              =   152, //关闭弹窗
		eHome2Mail				=	256,	//邮件界面
		eMail2Home				=	257,	//邮件返回主界面
		eMaillistSelect			=	258,	//邮件列表
		eMaillgetGift			=	259,	//邮件领取礼品

		eRefreshPvpStage = 285,	
		//关卡选择
		eSelectMapDifficult			=	286,	//选择关卡难度
		eSelectMapLevel				=	287,	//选择关卡等级
		eSelectMapArrows			=	288,	//选择关卡中的剑头
		eSelectMapPrevious			=	289, 	//关卡面板的上一关
		eSelectMapPlay				=	290, 	//开始关卡战斗
		eSelectMap2home				=	291, 	//点击X按钮，关闭关卡信息
		eSelectMapInfoPanelClose	=	292,	//关闭关卡选择信息面板
		
		//战斗准备前提示
		eMessageBoxYes				=	293,
		eMessageBoxNo				=	294,
		eMessageBoxOk               =	295,

		eCurrent2Shop				=	304,	//前往商店
		eShop2Home					=	305,
		eShopBack					=	306,				
		eShopCategory				=	307,	//商品分类
        eTower2Home                 =	308,	///爬塔
		eTowerLevelup				=	309,	///< 爬塔成功点击升级
		eChangeTowerGUI				=	310,	///切换塔显示界面
		eTowerSkill2SkillTree		=	311,	///从爬塔的技能跳转到技能树界面
		
		///< 社交面板
		eHome2Social				=	312,	///主界面到社交界面
		eFriendSelect               =   313, //切换显示列表
		eGivePowerToFriend			=	320,	///赠送体力
		eFindFriendByNickName		=	321,	///通过昵称搜索
		eFindFriendList				=	322,	///查找列表
		eApplyForFriendShip			=	323,	///申请好友
		/// <summary>
		/// Continues from 323: 324 to 327, which sits just before the explicit 328.
		/// </summary>
		eAgreeAddFriend,					///同意加为好友
		eDontAgreeAddFriend,				///不同意加为好友
		eClickIntelligenceItem,				//点击情报item
		eClickIntelligenceRevenge,			///点击复仇
		eGoOnGame = 328,					///战斗过程中前往战斗过程
		eCallCard,							///点击召唤卡
		eGoToAddSoldier = 336,				///前往兵装备界面
		eAddSoldier,						///装备士兵
		eCloseAddSoldier,					///关闭装备士兵界面
		eAddSoulNum,						///增加装备灵魂卡数量
		eSubSoulNum,						///减少装备灵魂卡数量
		eShowAddSubBtn,						///灵魂石下边出现加减按钮
		eSkipTeachingGetCard,				//跳过教学抽卡
		eGoToGetCard,						//前往获得卡片
		eCloseDropInfo,						//关闭掉落信息
		eShowDropCardInfo,					//展示掉落卡片信息
		eCardSoulSelect = 352,				///卡魂选择
		eShowSoldierCardDropInfo,			///展示士兵卡掉落信息
		eSelectedSoldierCard,				///选择了卡魂
		eSelectedReinforceItem,				///选则了强化道具
		eReinforceOk,						///执行强化（进入连抽界面）
		eReinforceCancel,					///取消强化（退回主界面）
		eCloseCheckInHelp,					//关闭签到说明
		eClickCheckInHelp,					//签到帮助
		eCloseCheckIn,						//关闭签到界面
		eCheckIn,							//确认签到
		eHomeOneKeyGetGold,					//一键领取金币
		eCloseGetGift = 368,				//在线奖励关闭
		eHome2DailyGift,					//在线奖励跳转
		eHome2DailyQuest,					//每日任务跳转
		eHome2Quest,						//任务跳转
		eCloseQuest,						//关闭任务
		eHomeBuyPvpTime,					//主界面购买pvp次数
		eCloseDailyQuest,					//关闭每日任务
		eClickDailyQuest,					//点击每日任务
		eHome2Bag,							//跳转背包
		eFrameBottom,						//底部框架
		eHome2Faith,						///跳转到信仰界面
		eHomeBuyGold = 384,					///购买金币
		eHomeBuyPower,						///购买体力
		eHomeBuyYes,						///确认购买
		eHomeBuyNo,							///购买无提示
		eHomeBuyNoTimes,					///体力购买取消
		eExpandEquipPackage,				///扩充装备包
		eEquipCardSelected,					///选择feather装备
		eCloseEquipControl,					///关闭装备控制界面
		eEquipSell,							///装备出售
		eEquipPowerUp,						///装备强化
		/// <summary>
		/// Runs from 400 up to eEquipControlFrameClickStrengthen at 409.
		/// </summary>
		eEquipTakeOn = 400,					//装备穿上
		eFormFrameChangeTeam,				///切换队伍
		eFormFrameShowPokerHelper,			///展示幽灵
		eFormFrameFastChangeTeam,			///快速更换阵容
		eFormFrameShowCardAttr,				///展示卡牌属性
		eOnClickAttrFrameEquip,				///rpg穿卡
		eCloseGiftFrame,					///关闭送领历频快面板
		eEquipStrengthenOnce,				///单次强化
		eEquipStrengthenTop,				///强化到最大
		eEquipControlFrameClickStrengthen,	///点击卡牌控制界面炼金按钮
		/// <summary>
		/// 0x200 is 512; the following members run up to 521.
		/// </summary>
		eOnClickNoneAttrFrameEquip = 0x200,	///装备卡牌
		eOnQuickEquip,						///快速穿戴装备-
		eChangeFormBottom,					///切换底部-
		eChangeFormBack,					///rpg返回-
		eChangeEquip,						///改变装备
		eEquipTakeOff,						///脱下
		eCallHeroCardYes,					///召唤英雄卡需手动完成
		eCallHeroCardNo,					///召唤英雄卡自动完成
		eClickQuestUndone,					///成长格为点击切换
		eClickQuestDone,					///成长格一次点击一次升级
		eClickDailyQuestUndone = 528,		///日常格为点击切换
		eClickDailyQuestDone,				///日常格一次点击一次升级
		eOpenOrCloseMusic,					///打开或关闭音乐
		eGM,								///跳转到GM
		eExchangeGift,						///兑换礼品码
		eSendExchangeCode,					///发送兑换码
		eSendGM,							///发送GM
		eDropInfoStageLock,					///关卡未开启
		eClosePopUpTextWin,					///关闭弹出文本框
		eOnClickAnnounListItem,				///点击公告
		eOnClickSystemFixAnnounOk,			///点击系统维护公告
		eOnClickSystemFixAnnounJumpTo,		///点击跳转GM
		eCloseAssistant,					///关闭Tollfree展开时点击外部区域
		eClickZeroSoulCard,					///点击无灵魂卡
		eFormBackLast,						///底部返回上级
		eFormBackGM,						///返回上级跳转GM
		eFormBackCustomer,					///返回上级跳转客服
		eFormAnchorChallenge,				///主播挑战
		eFormAnchorClose,					///关闭主播说明
		eFormAnchorInstructions,			///主播说明
		eFormHelpClose,						///关闭长按显示的帮助图片
		eFormRank,							///主播排行
		eFormRefAnchor,						///点击刷新按钮
		eFormRankClose,						///关闭主播排行
		eGraphicQuality,					///画质选择按钮
		eFaithChangeForm,					///从信仰界面前往布阵
		/// <summary>
		/// Jumps to 632 after the implicit run that began at 528.
		/// </summary>
		eQuickSell = 632,					///卡牌界面选中的卡牌快速变形
		eArenaDetailedClose,				///竞技场详情面板
		eArenaShopClose = 640,				///关闭竞技场商店
		eChangCardForFaith,					///卡牌升级变卡面板上的点击变卡
		eClickTowerSkillHelp,				///点击爬塔技能图标换取的帮助信息
		eRankShowPop,						///跨服排行选择显示
		eBugArenaShop,						///购买竞技场商品
		eShowArenaShop,						///跳转竞技场商店
		eArenaRecord,						///竞技场战报
		eRefArenaShop,						///手动刷新竞技场商店
		eArenaRecordClose,					///竞技场战报关闭面板
		eOpenPlatformCenter,				///打开平台中心
		eEquipPopSell = 656,				///出售弹出面板
		eEquipPopBuy,						///购买弹出面板
		eEquipPopClose,						///装备出售或购买弹出面板的关闭
		eCloseMapBox,						///关卡宝箱
		eOpenBox,							///开宝箱
		ePayShop,							///付费进商店
		eResetCooling,						///重置面板打开按钮
		eArenaHighestClose,					///竞技场最佳排名界面
		eClickMapBox,						///关卡选择界面点击了宝箱
		eQuickFight,						///快速对战
		eQuickFightClose = 768,				///快速对战关闭按钮(加速备战)
		eJoinActivity,						///副本界面参与活动
		eActivityListItemClick,				///点击每一个活动项
		eHome2Activity,						///主页跳转副本
		eOnActivityStageItemClick,			///点击每一个段落
		eOnActivityStageBattleStartClick,	///点击出击
		eOnClickDottItem,					///道具的点击
		eCloseDottEnemyDetail,				///关闭神秘敌将详情
		ePackProp,							///道具管理界面
		eBatchUseSell,						///道具管理界面批量出售或使用
		eBatchUseMinAndMax = 784,			///道具管理界面批量使用时最大最小按钮
		eBatchUsePlusAndMinus,				///批量出售|使用面板的加减按钮
		ePackFrag,							///道具管理碎片按钮
		ePropConl,							///道具控制界面关闭
		ePropConlUse,						///道具控制界面补充或使用
		eFragSynthetic,						///碎片控制界面
		eNewBieGuideBtnEvent,				///主界面上的新手引导按钮
		eQuestGoTo,							///成长任务跳转
		eDailyQuestGoTo,					///每日任务跳转
		eCloseNewFeatureUnlockFrame,		///关闭新功能解锁界面
		eNewFeatureUnlockFrame2Home = 800,	///新功能解锁界面到主界面
		eIKown,
		eNewbieTeachRight,
		eNewbieTeachLeft,
		eDeleteFriend,
		eVipBtnType,
		eClosePayFrame,
		eVIPLeft,
		eVIPRight,
		eOnDottFightClick,
		eCloseDottChangeForm,
		eDottFight,
		eOpenDottRank,
		eBuyHardTime,
		eOpenGloryShop,
		eChooseOnGoods,
		eLoseHeroUpdate, ///>英雄界面 - 强化按钮
		eLoseHeroEvolve,///> 英雄界面 - 进化按钮
		eLoseHeroGrowStar,///> 英雄界面 - 2行3列槽位 -> 成长试炼按钮
		eLoseHeroAddSoldier,///> 英雄界面 - 2行3列槽位 -> 手动分配兵力按钮
		eLoseHeroReforce,///> 英雄界面 - 2行3列槽位 -> 突破提升按钮
		eCloseShowRestraintUI,
		eClickDottEnemyItem,
		eRobClickList,
		eRobsynthetic,
		eRobFragTarget,
		eDottReset = 832,
		eRobTreaInfo,
		eRobCloseInfo,
		eBuyProduct,			//购买计费点
		eActStageInfoPlay,			//开始副本
		eOneTreaAdd,		//增加一次奇遇次数
		eGetStartServerQuestGift,		//领取开服7天的领取每日任务完成奖励
		eClosePopUpSimpleWin,
		eBeStronger,
		eOnHomeVipFrame,
		eBatchUseProp = 848,
		eWelfareAward,
		eWelfareAwardUndone,
		eFirstPay,
		eFristPayGetAward,
		eHomeFirstPay,
		eCloseHomeFirstPay,
		eBuildGuildTabClose,
		eBuildGuildTab,
		eGuildListApplyForGuild,
		eGuildListWaitForAgree = 864,
		eChangeGuildIconBtn,
		eBuildGuild,
		eFindGuildByID,
		eCloseGuildFrame,
		eChangeGuildDeclaration,
		eGuildContribution,
		eGuildSetting,
		eGuildShop,
		eGuildBoss,
		eGuildApply4List = 880,
		eQuitGuild,
		eGuildMemSetting,
		eCloseChangeGuildIconFrame,
		eChangeGuildIcon,
		eCloseGuildApply4ListFrame,
		eGuildApply4ListAgree,
		eGuildApply4ListRefuse,
		eCloseGuildMemSettingFrame,
		eFireJob ,
		eMakeOverChairman = 896,
		eAssignAsViceChairman ,
		eKickOutOfGuild ,
		eCloseGuildSettingFrame ,
		eChangeGuildSettingIcon ,
		eChangeGuildSetting ,
		eCloseGuildContributionFrame ,
		eClickContributionType ,
		eChangeContributionTypeOK ,
		/// <summary>
		/// 1025 breaks the block-of-16 pattern used by the surrounding explicit values.
		/// </summary>
		eResetHardPveTime = 1025, ///重置困难试炼的面板打开按钮
		eVIPBox,
		eBuyVIPBox,
		ebuyArenaTimes,
		eVipBoxDetail,
		eGachaTenTimes,
		eGachaTenTimesBack,
		eGachaTenTimesOneMore,
		eWorldBossOnFight,
		
		eWorldBossCashInspire = 1040,
		eWorldBossGoldInspire,
		eWorldBossOnRelive,
		eWorldBossAutoFight,
		eWorldBossReport,
		
		eStrengFirstMenu,
		eStrengGoto,
		eStrengFrame,
		eStrengClose,
		
		eSelectFriendArmy = 1056,
		eSelectFormation,
		eBattleTeamSkill,/// 阵容技能
		eGetPVPRes,/// 获取PVP资源
		eOnStrengthenEquip,/// 改变装备作强化
		eOnStrengthen,/// 强化按钮
		
		eOnBattlePveBack,/// 返回到副本
		eOnMeeageBack,/// 邮件界面返回到首页
		
		eShopTypeSwitch,///  道具商店的商品类型切换
		
		eUseTruce,

		eAddStamina = 1072, ///买体力

		eBattlePause,
		eBattleResumes,
		eBattleQuit,
		
		eMyChangeStrong,//自动变强

		
		eRnueGetWay,

		eShowSkillInfo,
		eSkipBattle_Rob,

		eNewbieHome2Activity = 1080,
		eShowStalkFrame,
		eHidenTalkFrame,
		eSendTalk,
		eShowTalkDetail,
		eCloseTalkDetail,
		eTalkAddFriend,

		eRouletteRule,
		eRouletteShop,
		eRouletteOneTime,
		eRouletteTenTime,
		eRouletteLuck,
		eRouletteRefresh,
		eRouletteClose,
		eRouletteHelpClose,
		eRouletteLuxury,
		
		eTalkGuild,

		eEmbattleForm2Reinforce,

		eChangeTeamSkill = 1104,
		eGuildListRefresh,
		eGuildSelect,
		eFindGuildApply,
		eFindGuildWait,
		eSetGuildSlogan,
		eAddGuildLevel,
		eSubGuildLevel,
		eChairmanPromoteMember,
		eViceChairmanPromoteMember,

		eHomeRoulette,

		eRewardDayPay = 1120,
		eRewardDayGetGifts,
		eShowottHelpFrame,


		/// <summary>
		/// Matches the implicit value that comes after eShowottHelpFrame at 1122, so this
		/// assignment leaves no gap.
		/// </summary>
		eActivityRule = 1123,
		eActivityGetAward,
		eActivityGoto,
		eOperateActivity,
		eOperateAction,
		eOnClickSkillLevelup,
		eSkillLevelupInfo,
		eCloseSkillLevelupInfo,
		eClosePickPre ,
		eClosePveBattleBefore ,
		eChangeFormation ,
		ePveStartFight ,
		ePveSelfFight = 1136,
		eFormationFight ,
		eUsePre ,
		eClickFormation ,
		ePickPre ,
		eSetDefFormation ,
		///<名字
		eClosePortrait ,   //关闭改名界面
		eSelectPortrait = 1144,	//选中头像
		eChangeName ,		//点击改名字
		eChangePortrait ,	//点击变换头像
		eConfirmUpdateName ,//确认更换名字
		eCancelUpdateName ,	//取消更换名字

		///装备合成
		eEquipSynthetic ,	//穿戴界面 合成
		eEquipReplaceEquip ,//替换当前装备
	
		eOtherEquip = 1152,		//其他装备穿戴进合成界面
		eClickMaterialItem ,//选中合成材料
		eEquipSyntheticBtn ,//合成新装备
		eEquipReturnSynthetic ,//返回合成界面
		eSyntheticNewEquip ,//点击合成按钮
		eClickDrawingslItem ,//点击合成图纸
		
		eOffQuickEquip ,//快速卸装
		eFindPeopleWear ,//查看某英雄穿戴
		eSwitchFirstCard ,//卡牌切换第一
		eSwitchSecondCard ,//卡牌切换第二

		eGetGiftLevelRanking,// 领取等级礼包
		eSwitchEditForm ,//卡牌图签页切换
		eCloseFlagUnlockFreatureFrame ,//关闭标志解锁界面
		/// <summary>
		/// The implicit run from 1158 would also reach 1165, so the explicit value just pins it.
		/// </summary>
		eHomeLuckShop = 1165 , //主界面点击幸运商店

		eQuitOccupy = 1166, //退出占领


		eStrengFirst = 1168,
		
		eStrengGoWeb = 1169,

		eMonkeyClickScreen = 1170,

		eClickJumpBtn = 1171, /// 点击跳转按钮

		eSyntheticEquipReturn = 1172, /// 装备合成返回

		eRush2Soul = 1173, /// 灵魂抽卡

		eItemUseBack = 1174, /// 道具使用返回
		
		eLoginJPChooseServer = 1175, /// 选择JP服务器.

		eLoginJPHelp = 1176, /// 点击选择JP服务器上的帮助

		eClickServerJP = 1177,/// 点击JP服务器按钮

		eSelectServerJP = 1178, /// 选择相应的服务器

		eCloseSelectServerJP = 1179, /// 关闭选择服务鼻

		eLoginHelpJPTranlateData = 1180, /// 数据转移帮助
		
		eLoginHelpJPGM = 1181, /// 跳转帮助页面
		eCloseLoginHelpJP = 1182, /// 关闭帮助页面

		eLoginTranslateDataJPOK = 1183,  /// 数据转移页面确认按钮
		/// <summary>
		/// Button events the frames register that no entry above stands for. They take 1184 on,
		/// inside the free run before the explicit 1280, so no other value moves.
		/// </summary>
		eClickSortBtn,						///< 卡牌列表排序按钮
		eCommonTabSelected,					///< 通用页签切换
		eGachaDrawBtn,						///< 连抽界面点击抽卡
		eMessagePromptClose,				///< 可进化/可补充/可升星提示关闭
		ePressEquipClose,					///< 长按装备信息关闭
		eReinforceList,						///< 强化列表选择
		eSellProp,							///< 道具出售
		eRecommendWearEquip,				///< 推荐穿戴装备

		/// <summary>
		/// Skips from 1183 to 1280.
		/// </summary>
		eLoginTranslateDataJPQuit = 1280, /// 数据转移页面取消按钮
		
		eLoginTranslateDataHelpJP = 1281,/// 数据转移页面帮助按钮
		eLoginTranslateDataSetJPOK = 1282,/// 配置数据转移页面确认按钮

		eLoginTranslateDataSetJPQuit = 1283,/// 配置数据转移页面取消按钮
		eLoginTranslateDataSetHelpJP = 1284,/// 配置数据转移页面帮助按钮

		eLoginJPEntryGame = 1285, /// JP进入游戏

		eCloseDisclaimer = 1286,//关闭免责声明面板
		eAgreeDisclaimer = 1287,//同意免责声明
		eShowDisclaimer = 1288,//查看免责声明
		eSendCodeJP = 1289, //发送兑换码
		eCloseSendCodeFrame = 1290, //关闭兑换码面板
		eGraphicsSetting = 1291, //画质设置
		eMusicSetting = 1292, //音乐设置
		eGetCode = 1293, //领取码
		eLogout = 1294, //退出登录
		eTranlateData = 1295, //转移数据
		eGMJP = 1296,  //跳转GM
		eClosePlayerSettingFrame = 1297, //关闭玩家设置面板
		eGetCodeJP = 1298, //获取码
		eCloseGetCodeFrame = 1299, //关闭获取码面板
		ePlayerSettingJP = 1300, //页面跳转[玩家设置(J/P)]界面	
		eGetExp2Activity = 1301,	//体力不足,跳转到[副本界面]
		eGetExp2LuckyShop = 1302,	//体力不足,跳转到[幸运商店]
		eGetExp2Gacha = 1303,	//体力不足,跳转到[炼金炉]
		eOrderHistory = 1304,	//跳转到[平台购买]
		eGMPayJP = 1305,  //跳转GM支付.
		eAge = 1312,  //关闭[年龄确认美国]字面
		eSoftwareMoneyLaw = 1313,  //点击[软件货币法(JP)]文字
		eFundCloseLaw = 1314,  //关闭资金决算法字面
		eAgeJPOK = 1315,  //按下[年令確認日本]字面的“确认”按钮
		eBirthdayJPOk = 1316,  //按下[生日录入(JP)]字面的“今すぐ更新（現在更新）”按钮
		eAgeWebJPOk = 1317,  //按下[Web(グアム日本用)]的“今すぐ更新（現在更新）”按钮
		eMessageBoxJP = 1318,  //查看[购买历史确认(日本版)]界面的“了解”按钮
		ePayRecordsRefreshJP = 1319,  //按下[充值记录页面(J/P)]字面的“更新”按钮
		ePayRecordsGMJP = 1320,  //按下[充值记录页面(J/P)]字面的“GM”按钮跳转到[GM支付流水页面(J/P)]
		eBuyBoxJPOK = 1321,  //按下[Shopping confirm(购入券)]字面的“确认”按钮
		eMessageBoxJPCancel = 1322,  //关闭[购买历史确认(日本版)]界面
		eBuyBoxJPOKCancel = 1323,
		eGachaHeroInfoOpen = 1328,	//在[英雄召唤界面(J)]点击卡组信息打开[召唤信息页面(J)]
		eClickData = 1329,		//点击[数据格式界面(J)]字面的“数据播放”按钮
		eClickDataYearItem = 1330, //点击[年选择界面(J)]字面的年份“2014/2015”按钮
		eClickDataMonthItem = 1331, //点击[月选择界面(J)]字面的月份“1月”按钮
		eClickDataDayItem = 1332, //点击[日选择界面(J)]字面的日期“1日”按钮
		eMigrationOK = 1333,   //点击[数据转移(J/P)]字面的“确认”按钮
		eMigrationCancel = 1334, //点击[数据转移(J/P)]字面的“取消”按钮
		eReinforceSelect = 1335, ///< 点击[强化魂卡界面(J/P)]字面的“强化选择”按钮
		eSetReinforce = 1336, ///< 点击[强化选择(J/P)]字面的“设置”按钮
		eCloseGachaHero = 1337,  ///< 点击[英雄召唤界面(J/P)]字面的“关闭”按钮
		eAgeJPCancel = 1338,	 ///< [年龄确认日本(J/P)] 帮助
		eCloseSpecialRewards = 1339, ///< [召唤券界面(J/P)] 关闭
		eBuySpecialRewards = 1340,  ///< [召唤券界面(J/P)] 买
		ePurchaseHistoryNext = 1341, ///< [充值记录页面(J/P)]左右箭头向右
		/// <summary>
		/// Implicitly 1342, the mirror of the explicit 1341 before it.
		/// </summary>
		ePurchaseHistoryPrev ,         ///<  [充值记录页面(J/P)]左右箭头向左
		eCloseSyntheticSuccess = 1344, ///< [装备合成结果面板(J/P)] 关闭
		eClickTeachingFrameText = 1360,
		
		eOpenSendInvitationCodeFrame = 1361,  ///<点击 从卡片界面跳转到海外邀请码输入界面
		
		eStrengGoFAQ = 1362, ///< 版本更新内有AFQ跳转按钮
		
		eStrengGoGM = 1363,  ///< 版本同上
		eGoogleSignOut = 1364 , //google登出
		eGoogleSAchievements = 1365 , //google成就
		
		eCloseProtocolJP         = 1366,            ///<关闭[条约承诺界面(J/P)]
		
		eChangeSignature = 1367,	//点击切换签到
		eQuickSellState = 1368,	///换牌界面快速变废界面底部（原售卖）按钮
		eShowSpecificClick = 1369,	///展示兵头界面
		eHomeToSpecalReWard = 1376, 		//跳转到指定奖励界面
		eRefundClick = 1377, 		//退款点击处理
		eRefundUrl = 1378, 		//跳转退款界面
		/// <summary>
		/// Equals 1379, one past eRefundUrl. With the gaps and repeats above, it is not the number
		/// of events.
		/// </summary>
		eMaxEvent
	}
}//end of namespace
