using System.Collections.Generic;
using Welvavex.Logic.NetWork;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// The gold and gems stored in the player's PvP mines (the stages with status 1): how much is
    /// waiting, and gathering all of it at once.
    /// </summary>
    public class StageStorage
    {
        static StageStorage instance = null;

        public static StageStorage GetInstance()
        {
            if (null == instance)
            {
                instance = new StageStorage();
            }
            return instance;
        }

        // What the player's mines of that output hold now.
        public int CalcCurAllOutCome(EStageOutputType type)
        {
            int gold = 0;
            int gem = 0;
            Formula_cs.GetPvpStageAllOutcome(out gold, out gem);
            return EStageOutputType.eGold == type ? gold : gem;
        }

        /// <summary>
        /// Gathers every mine of that output that holds something and gives the total gathered.
        /// </summary>
        public int OutPutAll(EStageOutputType type)
        {
            EMoneyType money = EStageOutputType.eGold == type ? EMoneyType.eGold : EMoneyType.eDiamond;
            int total = 0;
            List<StageListData> stages = LocalUserData.GetInstance().GetPvpStageArray();
            for (int i = 0; i < stages.Count; ++i)
            {
                if (1 != stages[i].pvpStageListData.status)
                {
                    continue;
                }
                int amount = 0;
                EMoneyType moneyType = EMoneyType.eNone;
                Formula_cs.GetPvpStageOutcome(stages[i], out amount, out moneyType);
                if (moneyType != money || 0 >= amount)
                {
                    continue;
                }
                MapHandler.GatherStage(stages[i]);
                total += amount;
            }
            return total;
        }
    }
}
