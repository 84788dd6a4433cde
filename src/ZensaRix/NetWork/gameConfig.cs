/*
 * Holds vip, purchase, coupon and broadcast integers, a list of integer module values and an
 * optional invitation value, and converts them to and from a JsonObject. The first four keys are
 * required; module and invitation are read only when present.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	public class gameConfig
	{

 		public int vip;
 		public int purchase;
 		public int coupon;
 		public int broadcast;
 		/// <summary>
 		/// Starts empty and grows only in Parse. Each Parse call builds a new instance, so entries
 		/// from earlier parses never pile up here.
 		/// </summary>
 		public List<int> module = new List<int>();
 		public int invitation;
 		public gameConfig()
 		{
		}

		public JsonObject toJsonObject()
        {
            JsonObject jsons = new JsonObject();
            
	        jsons.Add("vip", vip);
	                        
	        jsons.Add("purchase", purchase);
	                        
	        jsons.Add("coupon", coupon);
	                        
	        jsons.Add("broadcast", broadcast);
	               
	        jsons.Add("module", module);
	                        
	        jsons.Add("invitation", invitation);
        	            
            return jsons;
        }

		public static gameConfig Parse(JsonObject jo)
        {
			gameConfig info = new gameConfig();
			try
			{
				info.vip = Convert.ToInt32(jo["vip"]);
			          
				info.purchase = Convert.ToInt32(jo["purchase"]);
			          
				info.coupon = Convert.ToInt32(jo["coupon"]);
			          
				info.broadcast = Convert.ToInt32(jo["broadcast"]);
			            
				if (jo.ContainsKey("module"))
				{
					List<object> tmp_2 = jo["module"] as List<object>;
					// A null or non-array module value makes the foreach throw before any element
					// is added, and invitation then stays 0 even if it is present.
					foreach (object i_2 in tmp_2)
				    {
				        info.module.Add(Convert.ToInt32(i_2));
				    }
			    }
				if (jo.ContainsKey("invitation"))
				{
					info.invitation = Convert.ToInt32(jo["invitation"]);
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
