using System.Collections.Generic;
using ZensaRix.Db;
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// The roulettes the server has opened (login, updateNewRoulette), each with its
    /// roulette_config_info row, and the free counts of each after the server reset them
    /// (updateRouletteCntZero).
    /// </summary>
    public class RouletteData
    {
        private static RouletteData inst = null;

        public static RouletteData GetInstance()
        {
            if (null == inst)
            {
                inst = new RouletteData();
            }
            return inst;
        }

        public Dictionary<int, roulette_config_info.roulette_config_info_data> rouletteDic = new Dictionary<int, roulette_config_info.roulette_config_info_data>();
        public Dictionary<int, rouletteRefreshCnt> refreshCntDic = new Dictionary<int, rouletteRefreshCnt>();

        /// <summary>
        /// An id with no config row is left out.
        /// </summary>
        public void AddRoulette(List<int> ridList)
        {
            if (null == ridList)
                return;
            foreach (int rid in ridList)
            {
                roulette_config_info.roulette_config_info_data row = roulette_config_info.GetDataById(rid);
                if (null != row)
                    rouletteDic[rid] = row;
            }
        }

        public void ZeroRefreshDate(rouletteRefreshCnt rrc)
        {
            refreshCntDic[rrc.rid] = rrc;
        }

        public void ShutDown()
        {
            rouletteDic.Clear();
            refreshCntDic.Clear();
        }
    }
}
