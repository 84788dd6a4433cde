using System.Collections.Generic;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.Scene
{
    /// <summary>
    /// Remembers, for each difficulty, the campaign map the player was last on (set by the map
    /// manager on each map change), so the map screen reopens a difficulty at that map.
    /// GetMapIdx_Diff gives -1 for a difficulty with no map yet.
    /// </summary>
    public class GameMapCommonUtil
    {
        private static GameMapCommonUtil inst = null;

        public static GameMapCommonUtil GetInstance()
        {
            if (null == inst)
            {
                inst = new GameMapCommonUtil();
            }
            return inst;
        }

        private Dictionary<EStageDifficulty, int> mapIdxDic = new Dictionary<EStageDifficulty, int>();

        public void SetMapIdx_Diff(EStageDifficulty diff, int mapId)
        {
            mapIdxDic[diff] = mapId;
        }

        public int GetMapIdx_Diff(EStageDifficulty diff)
        {
            int mapId;
            return mapIdxDic.TryGetValue(diff, out mapId) ? mapId : -1;
        }

        /// <summary>
        /// Takes the current campaign map under the current difficulty (the home stage calls it
        /// on entry).
        /// </summary>
        public void FreshCurMapIdx_Diff()
        {
            IGameMap map = IGameMapFactory.GetInstance();
            if (map.GetCurMapType() == EMapType.ePveMap && map.GetCurMap() > 0)
            {
                SetMapIdx_Diff(map.GetCurMapDifficulty(), map.GetCurMap());
            }
        }
    }
}
