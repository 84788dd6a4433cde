/*
 * Holds twelve integer fields, an x and z position plus hero and card ids and further attributes,
 * and converts them to and from a JsonObject. Every key is required in Parse, so the JSON must
 * carry the full set for all twelve fields to be filled.
 */
using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	public class formInfo
	{

 		public int pos_x;
 		public int pos_z;
 		public int hero_id;
 		public int card_id;
 		public int suits;
 		public int num;
 		public int level;
 		public int quality;
 		public int grade;
 		public int status;
 		public int wave;
 		public int show_type;
 		public formInfo()
 		{
		}

		/// <summary>
		/// Writes all twelve keys, so the output always meets Parse's need for every key to be
		/// present.
		/// </summary>
		public JsonObject toJsonObject()
        {
            JsonObject jsons = new JsonObject();
            
	        jsons.Add("pos_x", pos_x);
	                        
	        jsons.Add("pos_z", pos_z);
	                        
	        jsons.Add("hero_id", hero_id);
	                        
	        jsons.Add("card_id", card_id);
	                        
	        jsons.Add("suits", suits);
	                        
	        jsons.Add("num", num);
	                        
	        jsons.Add("level", level);
	                        
	        jsons.Add("quality", quality);
	                        
	        jsons.Add("grade", grade);
	                        
	        jsons.Add("status", status);
	                        
	        jsons.Add("wave", wave);
	                        
	        jsons.Add("show_type", show_type);
        	            
            return jsons;
        }

		public static formInfo Parse(JsonObject jo)
        {
			formInfo info = new formInfo();
			try
			{
				// Every key is read without a guard. A message that leaves out pos_z keeps pos_x
				// but leaves pos_z through show_type at 0, and only the logged warning sets that
				// apart from real zeros.
				info.pos_x = Convert.ToInt32(jo["pos_x"]);
			          
				info.pos_z = Convert.ToInt32(jo["pos_z"]);
			          
				info.hero_id = Convert.ToInt32(jo["hero_id"]);
			          
				info.card_id = Convert.ToInt32(jo["card_id"]);
			          
				info.suits = Convert.ToInt32(jo["suits"]);
			          
				info.num = Convert.ToInt32(jo["num"]);
			          
				info.level = Convert.ToInt32(jo["level"]);
			          
				info.quality = Convert.ToInt32(jo["quality"]);
			          
				info.grade = Convert.ToInt32(jo["grade"]);
			          
				info.status = Convert.ToInt32(jo["status"]);
			          
				info.wave = Convert.ToInt32(jo["wave"]);
			          
				info.show_type = Convert.ToInt32(jo["show_type"]);
			}
			catch (Exception e)
            {
                Logger.LogWarning("TOC Parse exception  " +e.ToString());	
            }
            return info;
        }
	}
}
