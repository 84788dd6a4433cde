/*
 * Named result codes for game logic calls such as CanMapBeActived and CanPveStageBeActived, which
 * return this type. Zero is success and every other member is a fixed numeric code; the members
 * are grouped loosely and not sorted, so their place in the list says nothing about their value.
 * Any int casts to this type, so a code with no member still arrives as a value that matches no
 * name.
 */
namespace Welvavex.Logic.UData
{
    public enum ELogicErrorCode
    {
		/// <summary>
		/// Being zero, this is also the value of a new, unassigned ELogicErrorCode field, so an
		/// unset result reads as success.
		/// </summary>
		eSucceed = 0,							// 成功
		/// <summary>
		/// Distinct from eFeatureLocked (70158) and eFeatureTimeLimit (70238), so a check for a
		/// locked feature has to name whichever code is actually returned.
		/// </summary>
		eFeatureNotEnabled		= 60001,		// 功能未开放
        eCardUniteOwned         = 70006,        // 悲剧啦 英雄已经拥有
        ePlayerLevelNotEnough   = 70165,        // LV不足
        eNotEnoughGold          = 70106,        // 没有足够的金币
        eNotEnoughGem           = 70107,        // 没有足够的钻石
        ePlayerLevelMax         = 70110,        // 人物等级Max
        eCardQualityMax         = 70111,        // 卡片品质Max
        eNotEnoughSoul          = 70112,        // 没有足够的灵魂
        eGrowStarLimitReach     = 70114,        // 已经到突破上限

        eNotEnoughCardLevel     = 50008,        // 角色卡等级不足
        eNotCardsForEvolve      = 50009,        // 没有进化卡片
        eEvolveBaseCardNull     = 50010,        // 被进化的卡片不存在
        eAlreadyApplied         = 50034,        // 已经装备
        //增加一个等级上限错误提示
        eCardStarReachedMax     = 70148,        // 已达到进化品质
        eDataError              = 70149,        // 数据错误
        eNotEnoughRune          = 70150,        // 符文材料不足
        //end
        eBuildSkillNeedFiveCards     = 70124,   // 技能释放需要5张牌
        eBuildSkillCardUsedByOtherSys= 70129,   // 牌被其他系统占用
        eCardUsedByFormation    = 70131,        // 你可不能把出战角色卖了
        ePlayerLevelNoEnoughTowerLevelup = 70139,  // 玩家等级不足，塔不能升级
        eNotEnoughCreditForGacha= 70140,        // 积分不足,不能允许使用神择
        eSoldierCountMaxThisQuality = 70142,    //该角色兵兵数量已达上限
        eNotEnoughSoldierCardForAddSouldier= 70143,//兵兵卡数量不足，加不动啦
        eCardForAddSouldierUpMax = 70208,   // 担当兵兵职责的卡片等级已经达到最大值，不能再加了（和112对应）
        eNotEnoughMoneyForAddSouldier= 70144,   //招募兵兵花姿金币不够呀
        eNotEnoughCardSoulForEvolve = 70145,    //没有足够的卡魂来进阶
        eCardLevelMax           = 70147,        //已经到了卡片等级上限

        eSellUsedByCard         = 70153,        //要卖的牌在队伍中
        eEquipmentUpLeve        = 70157,        //要卖的装备已经强化
        eCodeTypeErr            = 70159,        //兑换码不存在
        eCodeTimesLimit         = 70160,        //兑换码领取次数达到上限
        eCOdeUsed               = 70161,        //兑换码已经被用过了
        eRewardCantGet          = 70164,        // 当前不能领取奖励
        ePlayerNotExists        = 70167,        // 玩家不存在
        eCannotAddSelf          = 70168,        // 不能加自己为好友
        eFriendAlreadyBeFriends = 70171,        // 已经是好友了
        eNameExisting           = 70175,        // 名字已被使用
        ePlayerNameInvalid      = 70176,        // 玩家名字无效
        ePlayerNameEmpty        = 70177,        // 玩家名字不能为空
        ePlayerNameTooLong      = 70178,        // 玩家名字过长
        eBuyNoDiamond           = 70179,        // 钻石不足不能购买
        ePveOverTimes           = 70180,        // 超出当天可挑战次数
		eUnableLog              = 70181,        // 分享失败
		eAttackCooling          = 70182,        // 攻击冷却更新
		eLevelLimited           = 70183,
		eRankBeyond             = 70184,
		/// <summary>
		/// Shares 70185 with eMAP_PVP_UNDER_ATTACK: the two are one value, compare equal, and
		/// cannot both label cases in the same switch.
		/// </summary>
		eDefenderInProtectedAndDouble = 70185,//防御方采集，保护模式
		eFichtTimesuseUp = 70186,//挑战次数已用完
		/// <summary>
		/// Shares 70187 with eStateError_RequireLogin, with the same consequences as the 70185
		/// pair.
		/// </summary>
		eRankNilTarget = 70187,//被挑战玩家数据不存在
		ePvpGatherResourceNotSele = 70207,
        ePvpStageBelongToSelf   = 70209,      //玩家自己的岛屿不能占领
        ePvpUnderProtect        = 70210,      // 目标玩家在保护时间内
        ePvpRefreshTimeLimit    = 70212,
        eMailAlreadyGot         = 70215,        //邮件物品已领取
        eSignMonthlySigned      = 70217,
        eQuestLevelLimit        = 70218,            //  该功能需要几级玩家才可开启

        eSellKtyNotAvailableCard  = 70219,              //卡类型不可以出售(世界BOSS卡
        eChildrenProtectTime      = 70221,				//受保护的时间

        eEnergyAlreadySent = 100106,                //当天已赠送过体力了

        eLoginAccountFailed     = 70204,        //登录账户锁定或者解锁
        eLoginFreezed           = 70206,        //登录账户被锁定（老子不干啦

        eShopBuyNoArenaCoin           = 100037,    // 竞技之证不足没办法卖东西
        eFreeNotEnoughChance          = 101113,     //时代币不足
        eCardLevelEqualsUserLevel   = 100828,     //你没法合作哦
        eSeltectedBattleCardOverMax = 100827,   //战斗队伍已经达到上限   
        eLeaderCannotUnLoad         = 100826,    //该角色是队长不能卸下
        eNoFightForm                = 70242,
        ePlayerSelfStatusInvalid = 70117,   // 玩家自己的状态不允许
		ePlayerNameRepeat        = 70118,   // 玩家名字重复
		/// <summary>
		/// The four disconnect codes run consecutively from 70134 to 70137.
		/// </summary>
		eNetDisconnect_KICK         = 70134,    // Server踢出掉线
		eNetDisconnectr_ANOMALY     = 70135,    // 网络异种掉线
		eNetDisconnectr_FATALERROR  = 70136,    // 客户端产生致命错误掉线
		eNetDisconnectr_FATALERRORPING = 70137,    //网络状态不好

        eThereNotPlayerName = 70122,    //角色名字中存在非法字符
        ePlayerNameOrPlayerPasswordInvaild = 70123,//帐户或者密码非法

        eCardUpgradeCardUnexist = 70213,    //升级目标卡片不存在
        ePermissionDenied= 70214,
        /// <summary>
        /// A different value from eSignMonthlySigned at 70217, so comparing against one does not
        /// match the other.
        /// </summary>
        eHomeSignMonthlySigned      =   50036,
        eSendMsgError				=	50037,

        eRankAttackInProtected = 70199,  //攻城掠地，匹配的对手失去保护
		/// <summary>
		/// eFriendNumSelfMax and eFriendNumTargetMax are 50027 and 50046, far apart in value though
		/// listed together.
		/// </summary>
		eFriendNumSelfMax       = 50027,	// 好友数量到达最大值
		eFriendNumTargetMax     = 50046,    //好友列表已满
        eGameVersionNeedUpdate  = 50047,    //游戏版本需要更新
        ePvpTimeOut             = 50048,  //攻城掠地，匹配对手，时间到太长了
        ePlayerNameCannotUser   = 50049,  //角色名字不能中有非法字符
        ePrestageNotSatisfy     = 50050,
        ePremapNotSatisfy       = 50051,
        eCallHeroCardNotEnoughGold = 50052,     //召唤英雄卡，金币不足
        eUnknowError            = 100831,
		eMAP_PVP_BUY_TIMES_UP            = 50040, //已攻打该首领过多次。
		/// <summary>
		/// Same value as eDefenderInProtectedAndDouble; ToString on 70185 may return either name,
		/// since the name chosen for a shared value is not specified.
		/// </summary>
		eMAP_PVP_UNDER_ATTACK            = 70185, // 该玩家正在被攻打，无法攻打

        /// <summary>
        /// Same value as eRankNilTarget, so a check against either name also matches the other.
        /// </summary>
        eStateError_RequireLogin= 70187,          //因为产生异常响应必须重新登录

        eAddStar_SolNumNotEnough= 70225,        //卡魂数量不足
        eDottLegionAlreadyDead = 70241,        //当前部队已经被击杀过
        ePlayModeLockedInArena = 70237,             // 玩家在竞技场，不允许切后台（卡级爆负！）
        eFeatureLocked = 70158,                 // 功能未开启
        eFeatureTimeLimit      = 70238,             // 功能时间限制
        eNormalMapNotClear = 70254,     //当前关卡未通关，无法挑战该难度
        eEquipStrengNoGold      = 101172,       //强化装备的时候金币不足
        eExpPoolNotEnough= 70285,       //经验池余额不足
        eFirstInstall = 900057,     //第一次安装屏蔽客户端红点
        eTeamSkillMemberNotEnough =900126,  //牌面已被掀开
        eAccountFreeze             = 901063,
        /// <summary>
        /// The battle result codes run upward from eBattleResult_NoOneDead at 910418 to
        /// ManyHeroesDead at 910420, listed here in reverse.
        /// </summary>
        eBattleResult_ManyHeroesDead = 910420,
        eBattleResult_OneHeroDead    = 910419,
        eBattleResult_NoOneDead      = 910418 ,
        /// <summary>
        /// Tower results use 910731 and 910737, apart from the 910418 to 910420 run.
        /// </summary>
        eBattleResult_TowerDead      = 910731,
        eBattleResult_TowerDeadAndHeroDead= 910737,         //箭塔和英雄均死亡
        /// <summary>
        /// Not the highest member: the three members after it reach 990061.
        /// </summary>
        eMaxCount = 910738,     //最大计数
        /// <summary>
        /// The next two members take the implicit values 990060 and 990061 from this one.
        /// </summary>
        ECode_succeedToaceepteney = 990059,
        ECode_aceepteneyMaxLimit,
        eFriendApplySuccess,
    }
}
