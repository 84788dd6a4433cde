/*
 * Plain counters for buying gold and energy, each with a price, a quantity and current and sum
 * times. It also holds buyTotalTimes and the PVE stage reset limit.
 */
namespace Welvavex.Logic.UData
{
	public class GoodData
	{
		public int gold_price;
		public int gold_quantity;
		public int energy_price;
		public int energy_quantity;
		public int gold_current_times;
		public int gold_sum_times;
		public int energy_current_times;
		public int energy_sum_times;
		
		public int buyTotalTimes;
		public int maxResetPveStageCount;
	}
}
