/*
 * Collects battle result entries per brain type in two static dictionaries, one for player A and
 * one for every other side. They sit behind a lazily created singleton that also carries
 * per-instance tower health and side strings. Add merges entries, and ChangeInfo swaps the two
 * reports. Destroy resets the static totals, empties both reports and drops the instance, so the
 * next GetInstance builds a fresh one.
 */
using System.Collections.Generic;

using Welvavex.Logic.CoDef;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.BattleTeam.Imple
{
    public class BattleResult
    {
        private BattleResult()
        {
            // The static dictionaries are already created at their declaration, so these checks
            // only matter if one is null; creating an instance never clears existing entries.
            if (winReport == null)
            {
                winReport = new Dictionary<EBrainType, BattleResultInfo>();
            }
            if (loseReport == null)
            {
                loseReport = new Dictionary<EBrainType, BattleResultInfo>();
            }
        }

        public static int totalA = 0;
        public static int totalB = 0;

        public Dictionary<EPlayerSide, float> TowerBlood = new Dictionary<EPlayerSide, float>();
        public string side = string.Empty;
        public string l_side = string.Empty;

        /// <summary>
        /// 获胜方
        /// </summary>
        public static Dictionary<EBrainType, BattleResultInfo> winReport = new Dictionary<EBrainType, BattleResultInfo>();
        /// <summary>
        /// 失败方
        /// </summary>
        public static Dictionary<EBrainType, BattleResultInfo> loseReport = new Dictionary<EBrainType, BattleResultInfo>();
        private static BattleResult btResult = null;

        public static BattleResult GetInstance()
        {
            if (btResult == null)
            {
                btResult = new BattleResult();
            }
            return btResult;
        }

        public static void Add(EPlayerSide _side, EBrainType type, BattleResultInfo info)
        {
            // Only ePlayerA goes to winReport; any other side value lands in loseReport.
            if (_side == EPlayerSide.ePlayerA)
            {
                if (winReport.ContainsKey(type))
                {
                    winReport[type].Add(info);
                }
                else
                {
                    // The first entry for a type is stored as the very object passed in, so later
                    // Adds for that type call Add on that caller's object.
                    winReport.Add(type, info);
                }
            }
            else
            {
                if (loseReport.ContainsKey(type))
                {
                    loseReport[type].Add(info);
                }
                else
                {
                    loseReport.Add(type, info);
                }
            }
        }

        public static void ChangeInfo()
        {
            Dictionary<EBrainType, BattleResultInfo> report = winReport;
            // Swaps references only and copies no entries, so calling it twice restores the
            // original assignment.
            winReport = loseReport; 
            loseReport = report;
        }

        public static void Destroy()
        {
            totalA = 0;
            totalB = 0;
            winReport.Clear();
            loseReport.Clear();
            // Entries are cleared in place, then the singleton is dropped so TowerBlood, side and
            // l_side start empty on the next GetInstance.
            btResult = null;
        }
    }
}
