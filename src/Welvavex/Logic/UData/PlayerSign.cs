/*
 * Plain record of daily gift month, daily gift count and today.
 */
namespace Welvavex.Logic.UData
{
	public class PlayerSign
	{
		public int daily_gift_month;
		public int daily_gift_count;
		public int today;
	}
}
