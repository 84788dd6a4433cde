/*
 * Grid entry for one check-in reward: its row, claim state and index.
 */
using static ZensaRix.Db.checkin_info;

namespace Welvavex.Logic.UData {
	public class DailyGift : GridContentUserData
	{
		public checkin_info_data data;
		public EDailyGiftGotStat gotStat;
		public int index;
	}
}
