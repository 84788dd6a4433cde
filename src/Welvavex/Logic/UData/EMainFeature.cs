namespace Welvavex.Logic.UData
{
    /// <summary>
    /// The values 0 to 17 are explicit and contiguous.
    /// </summary>
    public enum EMainFeature{
        eNewbie = 0,	// 新手
        eMap = 1,	// 地图岛屿
        eShop = 2,	//  商店
        eArena = 3,	// 竞技场
        eGuild = 4,	// 公会
        eRes = 5,	//  资源
        eGacha = 6,	//  抽卡
        eBoss = 7,	//  世界BOSS
        eTower = 8,	// 箭塔
        eVIP = 9,	//  Vip
        eQuest = 10,	//  任务
        eDailyQuest = 11,   // 每日任务
        eInstance = 12,	// 副本
        eFight4Gem = 13,	// 越战越商
        eStronger = 14,	// 变强
        eWelfare = 15,	// 福利
        eChat = 16,	//  聊天频道
        eGuard = 17,	// 箭塔守卫
    }
}
