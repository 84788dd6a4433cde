using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	/// <summary>
	/// A game server in the server list: id, name and status.
	/// </summary>
	public class serverStatus
	{
		public int server_id;
		public string server_name;
		public int status;

		/// <summary>
		/// Every key is optional: an absent key leaves its field unset.
		/// </summary>
		public static serverStatus Parse(JsonObject jo)
		{
			serverStatus o = new serverStatus();
			try
			{
				if (jo.ContainsKey("server_id"))
				{
					o.server_id = Convert.ToInt32(jo["server_id"]);
				}
				if (jo.ContainsKey("server_name"))
				{
					o.server_name = jo["server_name"] as string;
				}
				if (jo.ContainsKey("status"))
				{
					o.status = Convert.ToInt32(jo["status"]);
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
