/*
 * Builds one PvP history entry by copying each key that is present into the public field of the
 * same name. Parse always returns an object, even when reading stops partway.
 */
using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	/// <summary>
	/// One entry of the player's PvP history.
	/// </summary>
	public class pvpHistory
	{
		public int id;
		public int type;
		public int p_type;
		public int result;
		public int res;
		public int got;
		public int isread;
		public int sid;
		public int card_id;
		public int force;
		public int gapTime;
		public string opp_name;

		/// <summary>
		/// Every key is optional: an absent key leaves its field unset.
		/// </summary>
		public static pvpHistory Parse(JsonObject jo)
		{
			// Numeric fields start at 0 and opp_name at null, and an absent key leaves them that
			// way.
			pvpHistory o = new pvpHistory();
			try
			{
				if (jo.ContainsKey("id"))
				{
					o.id = Convert.ToInt32(jo["id"]);
				}
				if (jo.ContainsKey("type"))
				{
					o.type = Convert.ToInt32(jo["type"]);
				}
				if (jo.ContainsKey("p_type"))
				{
					o.p_type = Convert.ToInt32(jo["p_type"]);
				}
				if (jo.ContainsKey("result"))
				{
					o.result = Convert.ToInt32(jo["result"]);
				}
				if (jo.ContainsKey("res"))
				{
					o.res = Convert.ToInt32(jo["res"]);
				}
				if (jo.ContainsKey("got"))
				{
					o.got = Convert.ToInt32(jo["got"]);
				}
				if (jo.ContainsKey("isread"))
				{
					o.isread = Convert.ToInt32(jo["isread"]);
				}
				if (jo.ContainsKey("sid"))
				{
					o.sid = Convert.ToInt32(jo["sid"]);
				}
				if (jo.ContainsKey("card_id"))
				{
					o.card_id = Convert.ToInt32(jo["card_id"]);
				}
				if (jo.ContainsKey("force"))
				{
					o.force = Convert.ToInt32(jo["force"]);
				}
				if (jo.ContainsKey("gapTime"))
				{
					o.gapTime = Convert.ToInt32(jo["gapTime"]);
				}
				if (jo.ContainsKey("opp_name"))
				{
					o.opp_name = jo["opp_name"] as string;
				}
			}
			catch (Exception ex)
			{
				// A value Convert.ToInt32 rejects, such as a non-numeric string, ends parsing
				// there; fields set before it keep their values and the partly filled entry is
				// still returned. A null jo also lands here and gives an all-default entry.
				Logger.LogWarning("TOC Parse exception  " + ex.ToString());
			}
			return o;
		}
	}
}
