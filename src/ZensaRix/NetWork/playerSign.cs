using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	/// <summary>
	/// The player's monthly sign-in: month, count signed and whether today is signed.
	/// </summary>
	public class playerSign
	{
		public int month;
		public int cnt;
		public int today;

		/// <summary>
		/// Every key is optional: an absent key leaves its field unset.
		/// </summary>
		public static playerSign Parse(JsonObject jo)
		{
			playerSign o = new playerSign();
			try
			{
				if (jo.ContainsKey("month"))
				{
					o.month = Convert.ToInt32(jo["month"]);
				}
				if (jo.ContainsKey("cnt"))
				{
					o.cnt = Convert.ToInt32(jo["cnt"]);
				}
				if (jo.ContainsKey("today"))
				{
					o.today = Convert.ToInt32(jo["today"]);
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
