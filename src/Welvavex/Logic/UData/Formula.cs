using System.Collections.Generic;
using System.Linq;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// The rules behind Formula_cs: a role's stat from its table values, and the poker hand that
    /// five cards make (the formation's show hand).
    /// </summary>
    public static class Formula
    {
        /// <summary>
        /// A role's stat: the base value at the quality/grade rate (percent), plus the growth per
        /// level for each level above 1, plus the extra value. Slots: 0 base, 1 rate, 2 level,
        /// 3 growth per level, 9 extra; the others are padding.
        /// For example base 100, rate 120, level 10, growth 5, extra 0 gives 120 + 45 = 165.
        /// </summary>
        public static int CalcRoleProperty(int[] p)
        {
            return CalcRoleBaseProperty(p) + (p.Length > 9 ? p[9] : 0);
        }

        /// <summary>
        /// A role's stat before extras: slots 0 base, 1 rate (percent), 2 level, 3 growth per
        /// level; the others (counts of overlaid skills and the like, 0 or 1 from the callers)
        /// are padding.
        /// </summary>
        public static int CalcRoleBaseProperty(int[] p)
        {
            long baseValue = (long)p[0] * p[1] / 100;
            long growth = (long)p[3] * (p[2] - 1);
            return (int)(baseValue + growth);
        }

        /// <summary>
        /// The hand the cards make. A card is its rank times 10 plus its suit (1 diamond, 2 club,
        /// 3 heart, 4 spade; ace 14), so 144 is the ace of spades; the negative cards (Card.eN*)
        /// have a negative rank and suit and so pair only with each other and never make a flush.
        /// A straight or flush needs five cards or more, all of them in it; ace-to-five counts as
        /// a straight, ten-to-ace of one suit as a royal flush. Flushes are split by suit.
        /// </summary>
        public static EShowHand CalculateShowHand(List<int> cards)
        {
            List<int> ranks = cards.Select(c => c / 10).ToList();
            List<int> suits = cards.Select(c => c % 10).ToList();
            List<int> counts = ranks.GroupBy(r => r).Select(g => g.Count()).OrderByDescending(c => c).ToList();

            int suit = suits.Count > 0 ? suits[0] : 0;
            bool flush = cards.Count >= 5 && 1 <= suit && suit <= 4 && suits.All(s => s == suit);

            List<int> distinct = ranks.Distinct().OrderBy(r => r).ToList();
            bool allDistinct = cards.Count >= 5 && distinct.Count == cards.Count;
            bool wheel = allDistinct && distinct.SequenceEqual(new List<int> { 2, 3, 4, 5, 14 });
            bool straight = allDistinct && (distinct[distinct.Count - 1] - distinct[0] == distinct.Count - 1 || wheel);

            if (flush && straight)
            {
                bool royal = !wheel && distinct[distinct.Count - 1] == 14;
                return (EShowHand)((royal ? (int)EShowHand.eRoyal_flush_diamond : (int)EShowHand.eStraight_flush_diamond) + suit - 1);
            }
            int top = counts.Count > 0 ? counts[0] : 0;
            int second = counts.Count > 1 ? counts[1] : 0;
            if (top >= 4)
                return EShowHand.eFour_of_a_kind;
            if (top == 3 && second >= 2)
                return EShowHand.eFull_house;
            if (flush)
                return (EShowHand)((int)EShowHand.eFlush_diamond + suit - 1);
            if (straight)
                return EShowHand.eStraight;
            if (top == 3)
                return EShowHand.eThree_of_a_kind;
            if (top == 2 && second == 2)
                return EShowHand.eTwo_pairs;
            if (top == 2)
                return EShowHand.eOne_pair;
            return EShowHand.eNo_pair;
        }
    }
}
