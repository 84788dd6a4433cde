/*
 * Hashes a map reward by its map, difficulty and box index.
 */
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
	public class MapRewardData 
	{
		public mapReward reward;

		public override int GetHashCode()
		{
			if (reward == null)
			{
				return 0;	
			}

			return MapRewardData.GenMapBoxKey(reward.mapID, reward.difficult, reward.boxIndex);
		}

		/// <summary>
		/// Map 3, difficulty 2 and box 1 give 321. Keys stay distinct only while box and difficulty
		/// are below 10.
		/// </summary>
		public static int GenMapBoxKey(int mapId, int diff, int boxType)
		{
			return boxType + diff * 10 + mapId * 100;
		}
	}
}
