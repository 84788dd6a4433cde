/*
 * Quest condition kinds, numbered consecutively from 0 to 18, covering player level, stage clears,
 * gacha counts, month cards, time windows, hero evolution, summons and logins.
 */
namespace Welvavex.Logic.UData
{
    public enum QuestType
    {
        eNone = 0,
        ePlayerLevelArrived = 1,     // 玩家等级达到
        eFinishEasyLevel = 2,      // 完成指定简单关卡
        eFinishHardLevel = 3,      // 完成指定困难关卡
        eFinishEasyLevelTimes = 4,      // 完成指定简单关卡
        eFinishHardLevelTimes = 5,
        eFreeGachaTimes = 6, 
        eDiamondGachaTimes = 7,
        eFaithGachaTimes = 8,
        eGetMonthCardNum = 9,
        eTime1214 = 10,
        eTime1820 = 11,
        eFinishHeroGreenEvolveNum = 12,
        eFinishHeroBlueEvolveNum = 13,
        eFinishHeroPurpleEvolveNum = 14,
        eCallHeroNum = 15,
        eCallHeroByHeroId = 16,
        eContinuousLoginTimes = 17,
        eLoginTimes = 18,

        /// <summary>
        /// One past the last kind, so it equals the count of members including eNone.
        /// </summary>
        eMax = 19,

    }
}
