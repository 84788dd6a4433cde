/*
 * Holds an integer id and optional supplyType and rate values, and derives from
 * GridContentUserData, so a parsed instance can be passed wherever that type is expected.
 */
using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	public class glorySupply : GridContentUserData
	{

 		public int id;
 		public int supplyType;
 		public int rate;
 		public glorySupply()
 		{
		}

		public JsonObject toJsonObject()
        {
            JsonObject jsons = new JsonObject();
            
	        jsons.Add("id", id);
	                        
	        jsons.Add("supplyType", supplyType);
	                        
	        jsons.Add("rate", rate);
        	            
            return jsons;
        }

		public static glorySupply Parse(JsonObject jo)
        {
			glorySupply info = new glorySupply();
			try
			{
				// Only id is required; if it fails, supplyType and rate are skipped even when
				// present, and all three stay 0.
				info.id = Convert.ToInt32(jo["id"]);
			          
				if (jo.ContainsKey("supplyType"))
				{
					info.supplyType = Convert.ToInt32(jo["supplyType"]);
			    }
				// A missing rate leaves 0, the same value a failed read gives, so only the logged
				// warning tells the two apart.
				if (jo.ContainsKey("rate"))
				{
					info.rate = Convert.ToInt32(jo["rate"]);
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
