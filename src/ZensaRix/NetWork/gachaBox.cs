/*
 * Holds four integers, one weekly value and three daily ones, and converts them to and from a
 * JsonObject with matching keys.
 */
using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	public class gachaBox
	{

 		public int week_hot;
 		public int day_hot1;
 		public int day_hot2;
 		public int day_hot3;
 		public gachaBox()
 		{
		}

		public JsonObject toJsonObject()
        {
            JsonObject jsons = new JsonObject();
            
	        jsons.Add("week_hot", week_hot);
	                        
	        jsons.Add("day_hot1", day_hot1);
	                        
	        jsons.Add("day_hot2", day_hot2);
	                        
	        jsons.Add("day_hot3", day_hot3);
        	            
            return jsons;
        }

		public static gachaBox Parse(JsonObject jo)
        {
			gachaBox info = new gachaBox();
			try
			{
				// The four keys are required and read in order. If day_hot2 fails, day_hot1 keeps
				// its value while day_hot2 and day_hot3 stay 0. A number like 12.5 rounds to even
				// and gives 12.
				info.week_hot = Convert.ToInt32(jo["week_hot"]);
			          
				info.day_hot1 = Convert.ToInt32(jo["day_hot1"]);
			          
				info.day_hot2 = Convert.ToInt32(jo["day_hot2"]);
			          
				info.day_hot3 = Convert.ToInt32(jo["day_hot3"]);
			}
			catch (Exception e)
            {
                Logger.LogWarning("TOC Parse exception  " +e.ToString());	
            }
            return info;
        }
	}
}
