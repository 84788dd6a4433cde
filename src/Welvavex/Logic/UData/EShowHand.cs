namespace Welvavex.Logic.UData
{
    /// <summary>
    /// Ascending strength. Flushes, straight flushes and royal flushes are split by suit in the
    /// order diamond, club, heart, spade, matching the Card suit digits 1 to 4.
    /// </summary>
    public enum EShowHand
    {
        eNo_pair = 1,                     // 散牌
		eOne_pair,                        // 一对
		eTwo_pairs,                       // 两对
		eThree_of_a_kind,                 // 叁条
		eStraight,		                  // 顺子
        /// <summary>
        /// eFlush_diamond is 6, so a flush of suit digit s is 5 + s.
        /// </summary>
        eFlush_diamond,                  // 同花 方片
		eFlush_club,                      // 同花 梅花
		eFlush_heart,                     // 同花 红桃
		eFlush_spade,                    // 同花 黑桃
		eFull_house,                      // 葫芦
		eFour_of_a_kind,                  // 四条
		/// <summary>
		/// Straight flushes are 12 to 15, which is 11 + suit digit.
		/// </summary>
		eStraight_flush_diamond,          // 同花顺 方片
		eStraight_flush_club,             // 同花顺 梅花
		eStraight_flush_heart,            // 同花顺 红桃
		eStraight_flush_spade,            // 同花顺 黑桃
		/// <summary>
		/// Royal flushes are 16 to 19, which is 15 + suit digit.
		/// </summary>
		eRoyal_flush_diamond,             // 皇家同花顺 方片
        eRoyal_flush_club,                // 皇家同花顺 梅花
        eRoyal_flush_heart,               // 皇家同花顺 红桃
        eRoyal_flush_spade               // 皇家同花顺 黑桃
    }
}
