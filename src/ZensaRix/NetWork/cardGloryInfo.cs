/*
 * Carries three integers as a flat JsonObject. toJsonObject and Parse use the same key names, so
 * each reverses the other.
 */
using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	public class cardGloryInfo
	{

 		public int hp;
 		public int am_num;
 		public int am_hp;
 		public cardGloryInfo()
 		{
		}

		public JsonObject toJsonObject()
        {
            JsonObject jsons = new JsonObject();
            
	        jsons.Add("hp", hp);
	                        
	        jsons.Add("am_num", am_num);
	                        
	        jsons.Add("am_hp", am_hp);
        	            
            return jsons;
        }

		/// <summary>
		/// All three keys are required. If one fails, that field and the ones after it stay 0, a
		/// warning is logged, and the object is still returned rather than null.
		/// </summary>
		public static cardGloryInfo Parse(JsonObject jo)
        {
			cardGloryInfo info = new cardGloryInfo();
			try
			{
				info.hp = Convert.ToInt32(jo["hp"]);
			          
				info.am_num = Convert.ToInt32(jo["am_num"]);
			          
				info.am_hp = Convert.ToInt32(jo["am_hp"]);
			}
			catch (Exception e)
            {
                Logger.LogWarning("TOC Parse exception  " +e.ToString());	
            }
            return info;
        }
	}
}
