namespace Welvavex.Logic.UData
{
    /// <summary>
    /// The values run from 1 to 10 in rising hand strength, so hands can be ranked by comparing
    /// values. A default of 0 matches no member.
    /// </summary>
    public enum EFaithHand
    {
        eNo_pair = 1,      // 散牌
        eOne_pair,        // 一对
        eTwo_pairs,        // 两对
        eThree_of_a_kind,   // 叁条
        eStraight,		   // 顺子
        eFlush,            // 同花
        eFull_house,      // 葫芦
        eFour_of_a_kind,   // 四条
        eStraight_flush,		// 同花顺
        eRoyal_flush		// 皇家同花顺
    }
}
