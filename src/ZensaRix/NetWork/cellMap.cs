/*
 * Pairs an integer id with an integer count for JSON exchange; chipInfo fills its chips list by
 * calling Parse on each array element.
 */
using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	public class cellMap
	{

 		public int id;
 		public int num;
 		public cellMap()
 		{
		}

		public JsonObject toJsonObject()
        {
            JsonObject jsons = new JsonObject();
            
	        jsons.Add("id", id);
	                        
	        jsons.Add("num", num);
        	            
            return jsons;
        }

		/// <summary>
		/// If jo itself is null, the first lookup throws and the exception is caught here, so the
		/// result is a cellMap with both fields 0.
		/// </summary>
		public static cellMap Parse(JsonObject jo)
        {
			cellMap info = new cellMap();
			try
			{
				info.id = Convert.ToInt32(jo["id"]);
			          
				info.num = Convert.ToInt32(jo["num"]);
			}
			catch (Exception e)
            {
                Logger.LogWarning("TOC Parse exception  " +e.ToString());	
            }
            return info;
        }
	}
}
