using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	/// <summary>
	/// The rewards of one sweep (pass1Key): its index among the sweeps, gold, exp, hero exp and items.
	/// </summary>
	public class sweepInfo
	{
		public int index;
		public int reward_gold;
		public int reward_exp;
		public int hero_exp;
		public List<itemInfo> items = new List<itemInfo>();

		/// <summary>
		/// Every key is optional: an absent key leaves its field unset.
		/// </summary>
		public static sweepInfo Parse(JsonObject jo)
		{
			sweepInfo o = new sweepInfo();
			try
			{
				if (jo.ContainsKey("index"))
				{
					o.index = Convert.ToInt32(jo["index"]);
				}
				if (jo.ContainsKey("reward_gold"))
				{
					o.reward_gold = Convert.ToInt32(jo["reward_gold"]);
				}
				if (jo.ContainsKey("reward_exp"))
				{
					o.reward_exp = Convert.ToInt32(jo["reward_exp"]);
				}
				if (jo.ContainsKey("hero_exp"))
				{
					o.hero_exp = Convert.ToInt32(jo["hero_exp"]);
				}
				if (jo.ContainsKey("items"))
				{
					List<object> arr = jo["items"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++)
					{
						o.items.Add(itemInfo.Parse(arr[i] as JsonObject));
					}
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
