using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	/// <summary>
	/// The player's purchase sums.
	/// </summary>
	public class purchaseInfo
	{
		public int diamonds;
		public int daily_purchase;
		public int oper_sum_purchase;

		/// <summary>
		/// Every key is optional: an absent key leaves its field unset.
		/// </summary>
		public static purchaseInfo Parse(JsonObject jo)
		{
			purchaseInfo o = new purchaseInfo();
			try
			{
				if (jo.ContainsKey("diamonds"))
				{
					o.diamonds = Convert.ToInt32(jo["diamonds"]);
				}
				if (jo.ContainsKey("daily_purchase"))
				{
					o.daily_purchase = Convert.ToInt32(jo["daily_purchase"]);
				}
				if (jo.ContainsKey("oper_sum_purchase"))
				{
					o.oper_sum_purchase = Convert.ToInt32(jo["oper_sum_purchase"]);
				}
			}
			catch (Exception ex)
			{
				Logger.LogWarning("TOC Parse exception  " + ex.ToString());
			}
			return o;
		}
	}
}
