/*
 * Names the passive skill for each show hand. Each member takes its value straight from an
 * EShowHand member, so a hand converts to its passive skill with a cast and no lookup table.
 */
namespace Welvavex.Logic.UData
{
    /// <summary>
    /// The passive skill of each show hand: its skill_passive_info id is the hand's EShowHand
    /// value (as Formula_cs.GetPassiveSkillByID((int)showHand) reads it).
    /// </summary>
    public enum EPassiveSkill
    {
        eNoPairAct = (int)EShowHand.eNo_pair,
        eOnePairAct = (int)EShowHand.eOne_pair,
        eTwoPairsAct = (int)EShowHand.eTwo_pairs,
        eThreeKindAct = (int)EShowHand.eThree_of_a_kind,
        /// <summary>
        /// This member carries the plain eStraight value. The straight flush values belong to the
        /// members ending in Act2.
        /// </summary>
        eStraightFlushAct = (int)EShowHand.eStraight,
        eDiamondFlushAct = (int)EShowHand.eFlush_diamond,
        eClubFlushAct = (int)EShowHand.eFlush_club,
        eHeartFlushAct = (int)EShowHand.eFlush_heart,
        eSpadeFlushAct = (int)EShowHand.eFlush_spade,
        eFullHouseAct = (int)EShowHand.eFull_house,
        eFullKindAct = (int)EShowHand.eFour_of_a_kind,
        eDiamondFlushAct2 = (int)EShowHand.eStraight_flush_diamond,
        eClubFlushAct2 = (int)EShowHand.eStraight_flush_club,
        eHeartFlushAct2 = (int)EShowHand.eStraight_flush_heart,
        eSpadeFlushAct2 = (int)EShowHand.eStraight_flush_spade,
        /// <summary>
        /// The members ending in Act3 carry the royal flush values, one for each suit.
        /// </summary>
        eDiamondFlushAct3 = (int)EShowHand.eRoyal_flush_diamond,
        eClubFlushAct3 = (int)EShowHand.eRoyal_flush_club,
        eHeartFlushAct3 = (int)EShowHand.eRoyal_flush_heart,
        eSpadeFlushAct3 = (int)EShowHand.eRoyal_flush_spade,
    }
}
