/*
 * Carries three integers, hero_hp, form_id and energy, written and read under keys of the same
 * names.
 */
using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	public class gloryFormUpdate
	{

 		public int hero_hp;
 		public int form_id;
 		public int energy;
 		public gloryFormUpdate()
 		{
		}

		public JsonObject toJsonObject()
        {
            JsonObject jsons = new JsonObject();
            
	        jsons.Add("hero_hp", hero_hp);
	                        
	        jsons.Add("form_id", form_id);
	                        
	        jsons.Add("energy", energy);
        	            
            return jsons;
        }

		public static gloryFormUpdate Parse(JsonObject jo)
        {
			gloryFormUpdate info = new gloryFormUpdate();
			try
			{
				// All three keys are required and read in order. With hero_hp present but form_id
				// missing, the result has hero_hp set, form_id and energy at 0, and a logged
				// warning.
				info.hero_hp = Convert.ToInt32(jo["hero_hp"]);
			          
				info.form_id = Convert.ToInt32(jo["form_id"]);
			          
				info.energy = Convert.ToInt32(jo["energy"]);
			}
			catch (Exception e)
            {
                Logger.LogWarning("TOC Parse exception  " +e.ToString());	
            }
            return info;
        }
	}
}
