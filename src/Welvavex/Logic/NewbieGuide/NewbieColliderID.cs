/*
 * Defines how guide colliders are toggled, and names each clickable target that the newbie guide
 * can single out, grouped by panel in the comments. Most ids carry explicit values, so each number
 * stays fixed even if entries move. The few runs without a value continue by one from the entry
 * before. EColliderState selects whether every collider is on, every one is off, or all are off
 * except a named id, and ENewbieColliderID supplies that named id. eMax sits one past the last id,
 * so it can bound loops or arrays.
 */
using UnityEngine;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// Values run 0, 1 and 2 in declaration order.
    /// </summary>
    public enum EColliderState
    {
        /// <summary>
        /// This is value 0, so a field of this type left at its default means every collider is
        /// closed except the specified one.
        /// </summary>
        eAllCloseButSpec = 0,   // 所有的碰撞体都关闭但是指定的碰撞体
        eAllOpen,           // 打开所有的碰撞体        
        eAllClose,          //关闭所有的碰撞体
    }
  
    // 新手引导ID
    public enum ENewbieColliderID
    {
        /// <summary>
        /// Value 0, the default of an unset id, stands for no target.
        /// </summary>
        eNone = 0,

        // HomePanel
        e3DBuildingCoin = 1,        // 建筑物金币
        e3DBuildingDiamond = 2,     // 建筑物钻石
        e3DBuildingFaithTower = 3,  // 建筑物信仰之塔
        e3DBuildingNewMap = 4,      // 建筑物新的关卡地图建筑
        e3DBuildingShop = 5,        // 建筑物商店
        e3DBuildingSummon= 6,       // 建筑物抽卡

        /// <summary>
        /// The home frame buttons start at 7, right after the six building ids 1 to 6.
        /// </summary>
        eHomeFramePlayerInfo = 7,    //点击“玩家信息”
        eHomeFrameCheckInBtn = 8,        // 签到
        eHomeFrameBuyPower = 9,      //点击体力加号
        eHomeFrameBuyGold = 10,           //点击金币加号
        eHomeFrameBuyDiamond = 11,        //点击钻石加号
        eHomeFrameDailyQuest = 12,     //点击“每日任务”        
        eHomeFrameQuest      = 13,          //点击“任务”
        eHomeFrameBag        = 14,          //点击“背包”
        eHomeFrameSocial     = 15,          //点击“社交”
        eHomeFrameMail       = 16,          //点击“邮件”
        eHomeFrameArmy       = 17,          //点击“士兵”
        eHomeFrameFormation  = 18,          //点击“阵型”      
        eHomeFrameMain       = 19,          // 点击主界面按钮
        
        /// <summary>
        /// Value 20 sits between the home range ending at 19 and the map range starting at 21.
        /// </summary>
        eQuestFrameClose = 20,             //关闭任务页面

        // MapPanel
        eMapFramePlayerInfo = 21,   //关卡界面———点击“玩家信息”
        eMapFrameBuyPower  = 22,    //关卡界面-------点击体力加号         
        eMapFrameBuyGold  = 23,     //关卡界面——点击金币加号
        eMapFrameBuyDiamond = 24,   //关卡界面——点击钻石加号        
        eMapFrameBack = 25,         //关卡界面----点击返回
        //  普通难度关卡进入界面
        eMapFrameCommonLevel = 26, // 普通难度关卡      
        //  精英难度关开进入界面
        eMapFrameEliteLevel = 27,  // 精英难度关卡

        // PvpMapPanel
        ePvpMapFramePlayerInfo = 28,   //关卡界面———点击“玩家信息”
        /// <summary>
        /// The PvP map ids 28 to 32 follow the map frame ids 21 to 25 in the same order, shifted by
        /// 7: player info, power, gold, diamond, back. For example, BuyPower is 22 on the map frame
        /// and 29 here.
        /// </summary>
        ePvpMapFrameBuyPower = 29,  //关卡界面-------点击体力加号   
        ePvpMapFrameBuyGold = 30,   //关卡界面——点击金币加号
        ePvpMapFrameBuyDiamond = 31,    //关卡界面——点击钻石加号   
        ePvpMapFrameBack = 32,      //关卡界面----点击返回

        // PvpMapPanel规则说明页面
        ePvpMapFrameOne = 33,   //开始挑战
        ePvpMapFrameBuyTimes = 34, // 购买次数

        // PvpInfoPanel
        ePvpInfoFrameFight = 35,     //战斗界面---------开始战斗
        ePvpInfoFrameRefresh = 36,   //战斗界面---------刷新
        ePvpInfoFrameBack = 37,      //战斗界面---------返回

        // 3DBattleGround
        // 具体的普通难度关卡
        e3DEliteLevel = 38,
        /// <summary>
        /// Common level n is 39 + n only for n = 1 to 5, giving 40 to 44. Level 6 is 127, level 7
        /// is 135 and levels 8 to 10 are 212 to 214.
        /// </summary>
        e3DMineLevel = 39,
        e3DCommonLevel1 = 40,
        e3DCommonLevel2 = 41,
        e3DCommonLevel3 = 42,
        e3DCommonLevel4 = 43,
        e3DCommonLevel5 = 44,

        // GachaFrame
        eGachaFrameGachaSelect1 = 45,
        /// <summary>
        /// Gacha select n is 44 + n for n = 1 to 3, and card select n is 47 + n for n = 1 to 4.
        /// </summary>
        eGachaFrameGachaSelect2 = 46,
        eGachaFrameGachaSelect3 = 47,
        eGachaFrameCardSelect1 = 48,
        eGachaFrameCardSelect2 = 49,
        eGachaFrameCardSelect3 = 50,
        eGachaFrameCardSelect4 = 51,
        eGachaFrameBack = 52,
        eGachaFrameBack2Select = 53,
        eGachaFrameOnMore = 54,

        // EditBattleFormPanel
        eEditBattleFormBack = 55,
        eEditBattleFormClose = 56,
        /// <summary>
        /// Change hero n is 56 + n, giving 57 to 61, and the big variants are 61 + n, giving 62 to
        /// 66.
        /// </summary>
        eEditBattleFormChangeHero1 = 57,
        eEditBattleFormChangeHero2 = 58,
        eEditBattleFormChangeHero3 = 59,
        eEditBattleFormChangeHero4 = 60,
        eEditBattleFormChangeHero5 = 61,
        eEditBattleFormChangeHeroBig1 = 62,
        eEditBattleFormChangeHeroBig2 = 63,
        eEditBattleFormChangeHeroBig3 = 64,
        eEditBattleFormChangeHeroBig4 = 65,
        eEditBattleFormChangeHeroBig5 = 66,
        eEditBattleFormHelp = 67,
        eEditBattleFormQuick = 68,

        // CardEquipmentPanel
        eCardEquipmentBack = 69,
        eCardEquipmentClose = 70,
        /// <summary>
        /// Equipment slot n is 70 + n, giving 71 to 76.
        /// </summary>
        eCardEquipmentSlot1 = 71,
        eCardEquipmentSlot2 = 72,
        eCardEquipmentSlot3 = 73,
        eCardEquipmentSlot4 = 74,
        eCardEquipmentSlot5 = 75,
        eCardEquipmentSlot6 = 76,
        eCardEquip = 77,
        eCardEquipmentLeft = 78,
        eCardEquipmentRight = 79,
        eCardEquipmentBannerBtn1 = 80,
        eCardEquipmentBannerBtn2 = 81,
        eCardEquipmentBannerBtn3 = 82,
        eCardEquipmentBannerBtn4 = 83,
        eCardEquipmentUpdateBtn = 84,

        // ControlEquipFrame
        eControlEquipFrameBack      =   85,
        eControlEquipFrameClose     =   86,
        eControlEquipStrengthen     =   87,
        eControlEquipTakeOff        =   88,
        eControlEquipToList         =   89,
        
        // EquipStrengthenFrame
        eEquipStrengthenFrameBack           =   90,
        eEquipStrengthenFrameClose          =   91,
        eEquipStrengthenFrameStrengthen     =   92,
        eEquipStrengthenFrameTackOn         =   93,

        // CardListFrame
        eCardListFrameClose     =   94,
        eCardListFrameHero      =   95,
        eCardListFrameSoul      =   96,
        eCardListFrameSoldier   =   97,


        // ReinforcementPanel
        eReinforcementBack      = 98,
        eReinforcementFight     = 99,
        /// <summary>
        /// Reinforcement slot n is 99 + n, giving 100 to 105.
        /// </summary>
        eReinforcementSlot1     = 100,
        eReinforcementSlot2     = 101,
        eReinforcementSlot3     = 102,
        eReinforcementSlot4     = 103,
        eReinforcementSlot5     = 104,
        eReinforcementSlot6     = 105,


        // EquipmentsPanel
        // SimpleEquipmentBackground
        eNewOperateCardBack     = 106,
        eNewOperateCardClose    = 107,
        eNewOperateCardLeft     = 108,
        eNewOperateCardRight    = 109,
        /// <summary>
        /// These banner buttons, 110 to 113, follow the card equipment banner buttons 80 to 83 at
        /// an offset of 30.
        /// </summary>
        eNewOperateCardBannerBtn1 = 110,
        eNewOperateCardBannerBtn2 = 111,
        eNewOperateCardBannerBtn3 = 112,
        eNewOperateCardBannerBtn4 = 113,

        // NewLevelUpFrame
        eNewLevelUpUpdateBtn = 114,

        /// <summary>
        /// Evolve, add soldier and add star take 115 to 117 directly after the level-up button at
        /// 114.
        /// </summary>
        eEvolveUpdateBtn    = 115,
        eAddSoldierUpdateBtn    = 116,
        eAddStarUpdateBtn       = 117,

        // EmbattleMainUI
        eEmbattleMainUIFlee = 118,
        eEmbattleMainUIFight = 119,

        // BattleMainUI
        eBattleMainUIFight          = 120,       // 战斗
        eBattleMainUIDef            = 121,       // 防御
        /// <summary>
        /// Battle skill n is 121 + n, giving 122 to 126.
        /// </summary>
        eBattleMainUISkill1         = 122,       // 杀伤技能
        eBattleMainUISkill2         = 123,       // 治疗技能
        eBattleMainUISkill3         = 124,       // 范围技能
        eBattleMainUISkill4         = 125,       // 目标技能
        eBattleMainUISkill5         = 126,       // 团队技能

        // 开启第六个普通难度关卡
        e3DCommonLevel6 = 127,

        // 选第五关信息界面
        eSelectMapInfoPanelClose = 128,//关闭选第五关
        eSelectMapPlay = 129,//去战斗

        eBlueCard = 130,//选蓝头像
        eGreenCard = 131,//选绿头像

        // 通用窗口确认
        eDetermineYes = 132,
        eDetermineNo = 133,

        eCardListClose = 134,
        e3DCommonLevel7 = 135,

        eBattleResultWinTryBtn = 136,
        eBattleResultWinOk = 137,
        eBattleResultLoseBackMap = 138,

        eHomeFrameRing = 139,         //铃铛
        eBattleUISpeedUp = 140,         //快进按钮
        eHomeBtnHalo       = 141,          // 光环按钮
        eHomeBtnActivity = 142,            // 活动按钮
        eGachaBackContiDrawBtn = 143,//返回抽卡
        eGachaChangeCardBtn = 144,//换一批
        eGachaPeepBtn = 145,//偷窥
        eGachaStartContiDrawBtn = 146,//开始连抽
        eMapFrameQuest = 147,//任务
        eBox1 = 148,//宝箱1
        eBox2 = 149,//宝箱2
        eBox3 = 150,//宝箱3  
        eSelectMapRight = 151,
        eEquipListClose = 152,
        eEquipListQuickSell = 153,
        eEquipListExpand = 154,//物品栏扩充按钮 
        eBattleMainUITeamSkill = 155, // 战斗中的团队技能  
        eHomeStronger = 156,      // 更强更优惠     
        eHomeFirstPay = 157,      // 首充—星卡  
        eHomeVIP = 158,       // vip             
        eHomeSword = 159,     // 剑
        eGachaGoldOneBtn = 160, // 金币抽卡
        eGachaGoldTenBtn = 161, // 金币十连抽
        eGachaGemOneBtn = 162, // 钻石抽卡
        eGachaGemTenBtn = 163, // 钻石十连抽
        eGachaSoulBoxBtn = 164, // 魂匣抽卡
        eHomeVIP1 = 165, // Vip新手引导礼包
        eSelectMapVip = 166, // 5-1的活动Vip
        eSelectMapVip1 = 167, // 5-1的活动Vip礼包
        eSelectMapSword = 168, // 5-1的剑
        eSelectMapBuyGold = 169, // VIP礼包＋的按钮宝物
        eSelectMapBuyGem = 170, // VIP礼包＋的按钮钻石
        eSelectMapBuyPower = 171, // VIP礼包＋的按钮体力

        eEmbattleFlee  = 172, // 战斗界面 撤退
        eEmbattleChangeForm = 173, // 战斗界面 变阵
        eEmbattleFight   = 174, // 战斗界面 战斗
        eEmbattleReinforcement = 175, // 战斗界面 增援
        /// <summary>
        /// Embattle hero n is 175 + n, giving 176 to 180.
        /// </summary>
        eEmbattleHero1 = 176, //战斗界面阵形1
        eEmbattleHero2 = 177, //战斗界面阵形2
        eEmbattleHero3 = 178, //战斗界面阵形3
        eEmbattleHero4 = 179, //战斗界面阵形4
        eEmbattleHero5 = 180, //战斗界面阵形5
        eActivityFrameClose = 181, // 活动关闭按钮
        eActivityInfoOK = 182, // 活动说明确定按钮
        eRobTreasureFrameClose = 183, // 夺宝关闭按钮
        /// <summary>
        /// Rob treasure flag n is 183 + n for n = 1 to 6.
        /// </summary>
        eRobTreasureFlag1 = 184, // 夺宝阵型1
        eRobTreasureFlag2 = 185, // 夺宝阵型2
        eRobTreasureFlag3 = 186, // 夺宝阵型3
        eRobTreasureFlag4 = 187, // 夺宝阵型4
        eRobTreasureFlag5 = 188, // 夺宝阵型5
        eRobTreasureFlag6 = 189, // 夺宝阵型6
        eTreasureInfoOk = 190, // 夺宝规则说明确定
        eTreasureInfoClose = 190, // 夺宝规则说明关闭
        eRobTreaArenaClose = 191, // 夺宝战斗前 关闭按钮
        /// <summary>
        /// Rob button n is 191 + n, giving 192 to 194.
        /// </summary>
        eRobTreaArenaRob1 = 192, // 夺宝战斗前 立即抢夺1
        eRobTreaArenaRob2 = 193, // 夺宝战斗前 立即抢夺2
        eRobTreaArenaRob3 = 194, // 夺宝战斗前 立即抢夺3
        eRobTreaArenaRefresh = 195, // 夺宝战斗前 刷新
        eBtnAutoEquip = 196, // 一键装备
        eBtnAutoStrong = 197, // 一键强化
        e3DHomeGuild = 198,      // 建筑物新的公会建筑
        e3DHomeWorldBoss = 199,      // 建筑物新的世界Boss建筑
        /// <summary>
        /// PvE drop n is 199 + n for n = 1 to 6, and the enemy army ids that follow are 205 + n for
        /// n = 1 to 5.
        /// </summary>
        ePveDrop1 = 200,     // 战役准备掉率
        ePveDrop2 = 201,     // 战役准备掉率
        ePveDrop3 = 202,     // 战役准备掉率
        ePveDrop4 = 203,     // 战役准备掉率
        ePveDrop5 = 204,     // 战役准备掉率
        ePveDrop6 = 205,     // 战役准备掉率
        ePveArmy1 = 206,     // 敌方部队
        ePveArmy2 = 207,
        ePveArmy3 = 208,
        ePveArmy4 = 209,
        ePveArmy5 = 210,
        eFlag_Unlock_Feature = 211,//强制解锁功能
        /// <summary>
        /// Common levels 8 to 10 are 204 + n, giving 212 to 214.
        /// </summary>
        e3DCommonLevel8 = 212,
        e3DCommonLevel9 = 213,
        e3DCommonLevel10 = 214,

        /// <summary>
        /// Reinforce skill n is 214 + n, giving 215 to 219.
        /// </summary>
        eReinforceSkill1  = 215,  //进化技能1
        eReinforceSkill2  = 216,  //进化技能2
        eReinforceSkill3  = 217,  //进化技能3
        eReinforceSkill4  = 218,  //进化技能4
        eReinforceSkill5  = 219,  //进化技能5
        eReinforceOK = 220, // 增援确认按钮
        eReinforceClose = 221, // 增援关闭按钮

        eStoryBoardNext = 222, // 剧情板子下一步

        eEquipSkill1 = 223,
        /// <summary>
        /// This run has no explicit values, so it counts on from 223: eEquipSkill2 is 224 and
        /// eEquipSkill5 is 227.
        /// </summary>
        eEquipSkill2,
        eEquipSkill3,
        eEquipSkill4,
        eEquipSkill5,

        /// <summary>
        /// The explicit 228 equals what the implicit run would reach next, so no gap or overlap
        /// opens after 227.
        /// </summary>
        eHomeFrameRouletteBtn = 228, //  拉霸新手引导

        eHomeChat = 229, // 主界面全屏点击和聊天按钮
        eHomeShop = 230,
        eHomeRecharge = 231,
        eBattleMainUIOffense = 232, // 战斗中的技能按钮
        eBattleMainUIPause = 233, // 战斗中的暂停按钮

        eProvenance = 234, // 起源按钮
        
        eTabBtn5 = 235,
        eCloseEquipControl3 = 236, // 升级时关闭弹出窗口

        /// <summary>
        /// Edit battle form position n is 236 + n, giving 237 to 239.
        /// </summary>
        eEditBattleForm1 = 237, // 阵型界面阵位 1
        eEditBattleForm2 = 238, // 阵型界面阵位 2
        eEditBattleForm3 = 239, // 阵型界面阵位 3

        eCloseDailyQuets = 240, //关闭每日任务 

        eArenaClose = 241,
        /// <summary>
        /// Arena fight n is 241 + n, giving 242 to 244.
        /// </summary>
        eArenaFight1 = 242,
        eArenaFight2 = 243,
        eArenaFight3 = 244,
        eArenaRank = 245,
        eArenaShop = 246,
        eArenaRefresh = 247,
        eArenaBattleList = 248,
        eArenaExplain = 249,
        eArenaFormBtn = 250,
        e3DBuildingArena = 251,

        ePveBeforeClose = 252,
        ePveBeforeChange = 253,
        ePveBeforeFight = 254,
        ePveBeforeFightWithoutReinforcement = 255,

        eCheckInClose = 256, //签到窗口关闭按钮
        eCheckIn=257, //签到窗口签到按钮
        eCheckInHelp=258, //签到窗口帮助
        eMapLeft = 259, // 关卡地图向左
        /// <summary>
        /// Counting on from 259 gives eMapRight 260, gold 261, gem 262, player info 263 and power
        /// 264. The explicit 265 on eHomeFaith continues this run with no gap.
        /// </summary>
        eMapRight,
        eMapBuyGold,
        eMapBuyGem,
        eMapPlayerInfo,
        eMapBuyPower,

        eHomeFaith = 265, // 主城的信仰按钮

        /// <summary>
        /// This id, 266, belongs to a separate enum from the guide task of the same name in
        /// ENewbieGuideTask (31), so the two values never mix.
        /// </summary>
        eHeroEvolve = 266, // 进化

        eQuestHomeFullClose = 267, // 任务关闭

        eCardListFilter1 = 268, // 武将列表排序过滤按钮
        eCardListFilter2 = 269,
        eHeroInfo = 270, // 进入武将详情

        eWaitBack= 271, // 等待返回按钮

        ePveGameLevelInfo_Close = 272,// ePveGameLevelInfo界面关闭按钮

        eGetGiftListFrame_Close = 273, // GetGiftListFrame界面关闭按钮

        eActivityDailyGiftFrame_Close = 274, // ActivityDailyGiftFrame界面关闭按钮

        /// <summary>
        /// This new activity button, 275, is a separate id from eHomeBtnActivity at 142.
        /// </summary>
        eHomeBtnActivityNew = 275, // 活动按钮
        /// <summary>
        /// This is 276, one past the last id at 275.
        /// </summary>
        eMax,

    }
}
