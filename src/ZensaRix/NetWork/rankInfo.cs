/*
 * Fills one ranking row: player_id and player_name through an as string cast, which gives null for
 * non-strings, and the numbers through Convert.ToInt32. Errors are logged, never thrown.
 */
using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	/// <summary>
	/// One row of the glory ranking.
	/// </summary>
	public class rankInfo
	{
		public string player_id;
		public string player_name;
		public int level;
		public int rank;
		public int arg1;
		public int show_card_id;
		public int show_force;

		/// <summary>
		/// Every key is optional: an absent key leaves its field unset.
		/// </summary>
		public static rankInfo Parse(JsonObject jo)
		{
			rankInfo o = new rankInfo();
			try
			{
				if (jo.ContainsKey("player_id"))
				{
					o.player_id = jo["player_id"] as string;
				}
				if (jo.ContainsKey("player_name"))
				{
					o.player_name = jo["player_name"] as string;
				}
				if (jo.ContainsKey("level"))
				{
					// Convert.ToInt32 rounds a fractional JSON number to even, so 2.5 becomes 2
					// and 3.5 becomes 4. A value beyond the int range throws OverflowException,
					// which the catch below logs before skipping the remaining keys.
					o.level = Convert.ToInt32(jo["level"]);
				}
				if (jo.ContainsKey("rank"))
				{
					o.rank = Convert.ToInt32(jo["rank"]);
				}
				if (jo.ContainsKey("arg1"))
				{
					o.arg1 = Convert.ToInt32(jo["arg1"]);
				}
				if (jo.ContainsKey("show_card_id"))
				{
					o.show_card_id = Convert.ToInt32(jo["show_card_id"]);
				}
				if (jo.ContainsKey("show_force"))
				{
					o.show_force = Convert.ToInt32(jo["show_force"]);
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
