using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	/// <summary>
	/// An operating activity module: its type, whether it is open, and a flag per week day (validDays).
	/// </summary>
	public class validModules
	{
		public int type;
		public int open;
		public List<int> validDays = new List<int>();

		/// <summary>
		/// Every key is optional: an absent key leaves its field unset.
		/// </summary>
		public static validModules Parse(JsonObject jo)
		{
			validModules o = new validModules();
			try
			{
				if (jo.ContainsKey("type"))
				{
					o.type = Convert.ToInt32(jo["type"]);
				}
				if (jo.ContainsKey("open"))
				{
					o.open = Convert.ToInt32(jo["open"]);
				}
				if (jo.ContainsKey("validDays"))
				{
					List<object> arr = jo["validDays"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++)
					{
						o.validDays.Add(Convert.ToInt32(arr[i]));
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
