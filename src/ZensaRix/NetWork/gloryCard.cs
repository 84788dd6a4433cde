/*
 * Carries an integer id, hp and energy through a JsonObject, and Parse requires all three keys.
 */
using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	public class gloryCard
	{

 		public int id;
 		public int hp;
 		public int energy;
 		public gloryCard()
 		{
		}

		public JsonObject toJsonObject()
        {
            JsonObject jsons = new JsonObject();
            
	        jsons.Add("id", id);
	                        
	        jsons.Add("hp", hp);
	                        
	        jsons.Add("energy", energy);
        	            
            return jsons;
        }

		public static gloryCard Parse(JsonObject jo)
        {
			gloryCard info = new gloryCard();
			try
			{
				// If hp fails to convert, id keeps its value but hp and energy stay 0. A null JSON
				// value converts to 0 without a warning.
				info.id = Convert.ToInt32(jo["id"]);
			          
				info.hp = Convert.ToInt32(jo["hp"]);
			          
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
