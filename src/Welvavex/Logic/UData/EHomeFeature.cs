namespace Welvavex.Logic.UData
{
    /// <summary>
    /// Values 29, 37 to 39, 46 to 49 and 54 are unused. eMax follows 86 implicitly and is 87.
    /// </summary>
    public enum EHomeFeature
    {
        eNone = 0,	                    // 无
        eHomeRes = 1,	                // 资源1
        eHomeDiamond = 2,	            // 资源2
        eHomeShop = 3,	                // 商店
        eHomeTower = 4,                 // 箭塔
        eHeroLevelUp = 5,	            // 角色升级
        eHeroEvolve = 6,	            // 角色进化
        eHeroGrowStar = 7,	            // 角色升星
        eHeroSkillLevelUp = 8,	        // 技能升级
        eMapDiffHard = 9,	            // 地图难度切换
        eHomeArena = 10,	            // Home界面右下的arena按钮
        eDiamondGacha = 11,	            // 钻石抽卡按钮
        eHomeQuest = 12,	            // 成就任务的按钮
        eCallHero = 13,	                // 神王召唤界面
        eHomeForm = 14,                 // 编队界面
        eReinforcements = 15,           // 援军界面
        eFaithGacha = 16,               // 信仰抽卡
        eCheckIn = 17,                  // 签到
        eGoldInstance  = 18,            // 金币采集
        eRuneInstance = 19,             // 符文采集
        eArrivalInstance = 20,          // 礼包副本
        eSoulInstance = 21,             // 英雄碎片副本
        eSkillLvUp = 22,                // 神王技能升级
        eDefendTower = 23,              // 箭塔塔防
        eWorldBoss = 24,                // 世界boss
        eGoForRes = 25,	                // 攻城掠地的引导
        eDailyQuest = 26,	            // 每日任务奖励领取
        eGameAct = 27,	                // 活动（兑换码）
        eCleanOut = 28,	                // 扫荡
        eCallEquipment = 30,	        // 装备召唤界面
        /// <summary>
        /// The six equipment slots are consecutive, 31 to 36, so slot n is 30 + n.
        /// </summary>
        eEquipmentPos1 = 31,	        // 装备装备位置1
        eEquipmentPos2 = 32,	        // 装备装备位置2
        eEquipmentPos3 = 33,	        // 装备装备位置3
        eEquipmentPos4 = 34,	        // 装备装备位置4
        eEquipmentPos5 = 35,	        // 装备装备位置5
        eEquipmentPos6 = 36,	        // 装备装备位置6
        eFaith = 40,	                // 信仰，牌阵
        /// <summary>
        /// The five halo slots are 41 to 45, so slot n is 40 + n.
        /// </summary>
        eHaloPos1 = 41,	                // 信仰光环位置1
        eHaloPos2 = 42,	                // 信仰光环位置2
        eHaloPos3 = 43,	                // 信仰光环位置3
        eHaloPos4 = 44,	                // 信仰光环位置4
        eHaloPos5 = 45,	                // 信仰光环位置5
        eHomeNewMap = 50,	            // 选第 n 张关卡图
        eFightUp1 = 51,
        eFightUp2 = 52,	                // 点击出牌boss关卡
        eTeachMoving = 53,
        eGuild = 55,				    // 加入公会入口
        eCreateGuild = 56,		        // 创建公会（没有公会的时候为可点击状态）
        eGuildWar = 57,			        // 公会战（只有公会状态为可点击）
        eAttackNDefend = 58,	        // 攻城掠土地（竞技场）
        eShow1102 = 59,			        // 1102号弹窗显示状态
        eShow1101 = 60,			        // 1101号弹窗的开关
        /// <summary>
        /// The three box entries are consecutive, 61 to 63.
        /// </summary>
        eBox1 = 61,				        // 点击宝箱时间领取礼包
        eBox2 = 62,				        // 同上
        eBox3 = 63,                     // 同上
        ePeepByGold = 64,		        // 一次窥探是否以金币支付
        ePeepByGem = 65,	            // 一次窥探是否以钻石点出
        ePokerSkill = 66,               // 牌技
        eAutoFight = 67,                // 自动战斗
        eClickTarget = 68,              // 选中第几张牌
        eMorePokerSkill = 69,           // 免费牌技最大值
        eDiamondCleanOut = 70,          // 是否点击键盘上的70 为了计算产出
        eMoreCleanOut = 71,             // 是否用滑条购买扫荡次数
        eCleanArenaCD = 72,             // 竞技场中是否显示消除CD功能
        eWorldBossFightAuto = 73,       //APP内世界BOSS，自动战斗开关
        eWorldBossResurgence = 74,      //世界BOSS复活
        eSecretShop = 75,               //神秘商店引导
        eBlackMarketShop = 76,          //黑色魔晶商店引导
        eFateShop = 77,                 //命运商店引导
        eFateGacha = 78,                //命运抽卡引导
        eArmy =79,                      //军中内政
        eCallHeroIcon=80,        //召唤英雄图标
        /// <summary>
        /// The tower entries are consecutive, 81 to 83.
        /// </summary>
        eTower1 = 81,    //箭塔
        eTower2 = 82,    //箭塔
        eTower3 = 83,    //箭塔
        eTeachingMove2 = 84,
        eTeachingMove3 = 85,
        eBuyMonthCard = 86,
        /// <summary>
        /// Because eMax is implicit, anything added after eBuyMonthCard moves it.
        /// </summary>
        eMax
    }
}
