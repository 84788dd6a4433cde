/*
 * Tab ids for welfare and activity tabs. Values are explicit and listed out of order: ExchangeCode
 * is 27 though placed after 9, HolidayAddLanding (28) follows SpecialRewards (29), and 10 has no
 * member.
 */
namespace Welvavex.Logic.UData
{
    public enum TabType
    {
        None = 0,
        RewardDay = 1,
        StartServerRewardsTabindex = 2,
        SevenContinueLogin = 3,
        FirstPay = 4,
        SinglePayAward = 5,
        SumPayAward = 6,
        RechargeRebate = 7,
        TotalExpense = 8,
        OpenServerFoundation = 9,
        ExchangeCode = 27,
        GacheDouble = 11,
        DaySign = 12,
        GivePower = 13,
        AllWelfare = 14,
        TeamLevel = 15,
        TeamForces = 16,
        TeamRushLevel = 17,
        GenPveDoubleDrop = 18,
        HardPveDoubleDrop = 19,
        NewPlayer = 20,
        PvpDoubleDrop = 21,
        WorldBossDoubleDrop = 22,
        TowerDoubleDrop = 23,
        ResPvpDoubleDrop = 24,
        GoldPveDoubleDrop = 25,
        ExpPveDoubleDrop = 26,
        SpecialRewards = 29,
        HolidayAddLanding = 28,
        ShowActPic1 = 30,
        ShowActPic2 = 31,
        ShowActPic3 = 32,
        ShowActPic4 = 33,
        ShowActPic5 = 34,
        WorldBossAddReward = 35,
        GuardTowerAddReward = 36,
        GachaAddReward = 37,
        ShopMustReward = 38,
        ArrivalReward = 39,
        /// <summary>
        /// One past ArrivalReward at 39; since 10 is unused, it is not a count of tabs.
        /// </summary>
        eMax = 40,
    }
}
