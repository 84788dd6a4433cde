/*
 * Holds counts, two recovery times, free1st and gold1st, a list of integer items and a multiplier,
 * exchanged as a JsonObject. Parse mixes required keys (gold_cnt, both recovery times, multiple)
 * with optional ones. It reads multiItems as a JSON array and converts each element to int.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	public class gachaInfo
	{

 		public int gold_cnt;
 		public int goldRecoveryTime;
 		public int diamondRecoveryTime;
 		public int free1st;
 		public int gold1st;
 		/// <summary>
 		/// Created empty so Parse can append to it; with no multiItems key it stays empty, and
 		/// toJsonObject then writes an empty list.
 		/// </summary>
 		public List<int> multiItems = new List<int>();
 		public int multiple;
 		public int diamondFakeTimes;
 		public gachaInfo()
 		{
		}

		public JsonObject toJsonObject()
        {
            JsonObject jsons = new JsonObject();
            
	        jsons.Add("gold_cnt", gold_cnt);
	                        
	        jsons.Add("goldRecoveryTime", goldRecoveryTime);
	                        
	        jsons.Add("diamondRecoveryTime", diamondRecoveryTime);
	                        
	        jsons.Add("free1st", free1st);
	                        
	        jsons.Add("gold1st", gold1st);
	               
	        jsons.Add("multiItems", multiItems);
	                        
	        jsons.Add("multiple", multiple);
	                        
	        jsons.Add("diamondFakeTimes", diamondFakeTimes);
        	            
            return jsons;
        }

		public static gachaInfo Parse(JsonObject jo)
        {
			gachaInfo info = new gachaInfo();
			try
			{
				info.gold_cnt = Convert.ToInt32(jo["gold_cnt"]);
			          
				info.goldRecoveryTime = Convert.ToInt32(jo["goldRecoveryTime"]);
			          
				info.diamondRecoveryTime = Convert.ToInt32(jo["diamondRecoveryTime"]);
			          
				if (jo.ContainsKey("free1st"))
				{
					info.free1st = Convert.ToInt32(jo["free1st"]);
			    }
				if (jo.ContainsKey("gold1st"))
				{
					info.gold1st = Convert.ToInt32(jo["gold1st"]);
			    }
				if (jo.ContainsKey("multiItems"))
				{
					// A value that is not an array makes the cast return null, so tmp_1.Count
					// throws and parsing ends here.
					List<object> tmp_1 = jo["multiItems"] as List<object>;
					// Elements are converted one at a time. If the third of four fails, the first
					// two stay in the list, and neither multiple nor diamondFakeTimes is read.
					for(int i_1 = 0, max_1 = tmp_1.Count; i_1 < max_1; i_1++ )
				    {
				        info.multiItems.Add(Convert.ToInt32(tmp_1[i_1]));
				    }
			    }
				// multiple is required and comes after the optional array, so a malformed
				// multiItems value stops it from being read even when the key is present.
				info.multiple = Convert.ToInt32(jo["multiple"]);
			          
				if (jo.ContainsKey("diamondFakeTimes"))
				{
					info.diamondFakeTimes = Convert.ToInt32(jo["diamondFakeTimes"]);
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
