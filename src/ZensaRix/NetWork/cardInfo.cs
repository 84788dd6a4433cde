/*
 * Maps seven integer card attributes to and from a JsonObject whose keys match the field names.
 * Parse is the inverse of toJsonObject and never returns null. A failed parse therefore looks like
 * a record whose values are zero, and only the logged warning tells the two apart.
 */
using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	public class cardInfo
	{

 		public int card_id;
 		public int quality;
 		public int hero_id;
 		public int army_id;
 		public int star;
 		public int grade;
 		public int level;
 		public cardInfo()
 		{
		}

		public JsonObject toJsonObject()
        {
            JsonObject jsons = new JsonObject();
            
	        jsons.Add("card_id", card_id);
	                        
	        jsons.Add("quality", quality);
	                        
	        jsons.Add("hero_id", hero_id);
	                        
	        jsons.Add("army_id", army_id);
	                        
	        jsons.Add("star", star);
	                        
	        jsons.Add("grade", grade);
	                        
	        jsons.Add("level", level);
        	            
            return jsons;
        }

		/// <summary>
		/// Each value goes through Convert.ToInt32. A null JSON value becomes 0 without any error.
		/// An out-of-range number such as 3000000000 throws OverflowException and stops the
		/// remaining reads.
		/// </summary>
		public static cardInfo Parse(JsonObject jo)
        {
			cardInfo info = new cardInfo();
			try
			{
				info.card_id = Convert.ToInt32(jo["card_id"]);
			          
				info.quality = Convert.ToInt32(jo["quality"]);
			          
				info.hero_id = Convert.ToInt32(jo["hero_id"]);
			          
				info.army_id = Convert.ToInt32(jo["army_id"]);
			          
				info.star = Convert.ToInt32(jo["star"]);
			          
				info.grade = Convert.ToInt32(jo["grade"]);
			          
				info.level = Convert.ToInt32(jo["level"]);
			}
			catch (Exception e)
            {
                Logger.LogWarning("TOC Parse exception  " +e.ToString());	
            }
            return info;
        }
	}
}
