/*
 * Reads the shop's gold and energy price, quantity, available and total counts from one JSON
 * object into public int fields. Parse returns the object even when a value fails to convert.
 */
using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	/// <summary>
	/// What the gold and energy shop has left today, and at what price.
	/// </summary>
	public class shopStatus
	{
		public int gold_price;
		public int gold_quantity;
		public int gold_available;
		public int gold_total;
		public int energy_price;
		public int energy_quantity;
		public int energy_available;
		public int energy_total;

		/// <summary>
		/// Every key is optional: an absent key leaves its field unset.
		/// </summary>
		public static shopStatus Parse(JsonObject jo)
		{
			// An absent key leaves its field at 0, so a reply without gold_available reads the
			// same as one that sends 0.
			shopStatus o = new shopStatus();
			try
			{
				if (jo.ContainsKey("gold_price"))
				{
					o.gold_price = Convert.ToInt32(jo["gold_price"]);
				}
				if (jo.ContainsKey("gold_quantity"))
				{
					o.gold_quantity = Convert.ToInt32(jo["gold_quantity"]);
				}
				if (jo.ContainsKey("gold_available"))
				{
					o.gold_available = Convert.ToInt32(jo["gold_available"]);
				}
				if (jo.ContainsKey("gold_total"))
				{
					o.gold_total = Convert.ToInt32(jo["gold_total"]);
				}
				if (jo.ContainsKey("energy_price"))
				{
					o.energy_price = Convert.ToInt32(jo["energy_price"]);
				}
				if (jo.ContainsKey("energy_quantity"))
				{
					o.energy_quantity = Convert.ToInt32(jo["energy_quantity"]);
				}
				if (jo.ContainsKey("energy_available"))
				{
					o.energy_available = Convert.ToInt32(jo["energy_available"]);
				}
				if (jo.ContainsKey("energy_total"))
				{
					o.energy_total = Convert.ToInt32(jo["energy_total"]);
				}
			}
			catch (Exception ex)
			{
				// The first key that fails to convert ends parsing: with gold_price valid and
				// gold_quantity non-numeric, only gold_price is set and every energy field stays
				// 0.
				Logger.LogWarning("TOC Parse exception  " + ex.ToString());
			}
			return o;
		}
	}
}
