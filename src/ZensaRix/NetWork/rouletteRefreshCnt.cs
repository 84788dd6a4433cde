using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	/// <summary>
	/// Free draws and free refreshes left today on roulette rid.
	/// </summary>
	public class rouletteRefreshCnt
	{
		public int rid;
		public int today_free_cnt;
		public int today_free_refresh_cnt;

		/// <summary>
		/// Every key is optional: an absent key leaves its field unset.
		/// </summary>
		public static rouletteRefreshCnt Parse(JsonObject jo)
		{
			rouletteRefreshCnt o = new rouletteRefreshCnt();
			try
			{
				if (jo.ContainsKey("rid"))
				{
					o.rid = Convert.ToInt32(jo["rid"]);
				}
				if (jo.ContainsKey("today_free_cnt"))
				{
					o.today_free_cnt = Convert.ToInt32(jo["today_free_cnt"]);
				}
				if (jo.ContainsKey("today_free_refresh_cnt"))
				{
					o.today_free_refresh_cnt = Convert.ToInt32(jo["today_free_refresh_cnt"]);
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
