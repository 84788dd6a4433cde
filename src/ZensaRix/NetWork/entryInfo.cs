/*
 * Wraps one optional string field for JSON exchange. Parse leaves the field null when the key is
 * missing or its value is not a string, so a warning appears only when jo itself is null and
 * ContainsKey throws.
 */
using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	public class entryInfo
	{

 		public string operatingQQ;
 		public entryInfo()
 		{
		}

		public JsonObject toJsonObject()
        {
            JsonObject jsons = new JsonObject();
            
	        jsons.Add("operatingQQ", operatingQQ);
        	            
            return jsons;
        }

		public static entryInfo Parse(JsonObject jo)
        {
			entryInfo info = new entryInfo();
			try
			{
				if (jo.ContainsKey("operatingQQ"))
				{
					info.operatingQQ = jo["operatingQQ"] as string;
			    }
			}
			catch (Exception e)
            {
                Logger.LogWarning("TOC Parse exception  " +e.ToString());	
            }
            return info;
        }
	}
}
