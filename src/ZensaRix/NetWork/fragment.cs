/*
 * Wraps a single integer id for JSON exchange. When the id key is missing or not numeric, Parse
 * logs a warning and returns a fragment with id 0, so 0 can also mean a failed read.
 */
using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	public class fragment
	{

 		public int id;
 		public fragment()
 		{
		}

		public JsonObject toJsonObject()
        {
            JsonObject jsons = new JsonObject();
            
	        jsons.Add("id", id);
        	            
            return jsons;
        }

		public static fragment Parse(JsonObject jo)
        {
			fragment info = new fragment();
			try
			{
				info.id = Convert.ToInt32(jo["id"]);
			}
			catch (Exception e)
            {
                Logger.LogWarning("TOC Parse exception  " +e.ToString());	
            }
            return info;
        }
	}
}
