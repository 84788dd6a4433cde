/*
 * Carries an equipment item through a JsonObject: its ids, experience, five integer stats, five
 * float multipliers, team slot, level and refine value. Parse treats id, eid, cid and team_index
 * as required and every other key as optional, so input that lacks the stats still parses without
 * a warning. Reads happen in field order, so when a required key fails, every field after it keeps
 * its default.
 */
using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	public class equipment
	{

 		public int id;
 		public int eid;
 		public int exp;
 		public int cid;
 		public int ph_atk;
 		public int mg_atk;
 		public int ph_def;
 		public int mg_def;
 		public int hp;
 		/// <summary>
 		/// These five are floats, unlike the integer stats above, and Parse reads them with
 		/// Convert.ToSingle, so 1.25 stays 1.25 instead of being rounded.
 		/// </summary>
 		public float ph_atk_ehc;
 		public float mg_atk_ehc;
 		public float ph_def_ehc;
 		public float mg_def_ehc;
 		public float hp_ehc;
 		public int team_index;
 		public int level;
 		public int refine;
 		public equipment()
 		{
		}

		public JsonObject toJsonObject()
        {
            JsonObject jsons = new JsonObject();
            
	        jsons.Add("id", id);
	                        
	        jsons.Add("eid", eid);
	                        
	        jsons.Add("exp", exp);
	                        
	        jsons.Add("cid", cid);
	                        
	        jsons.Add("ph_atk", ph_atk);
	                        
	        jsons.Add("mg_atk", mg_atk);
	                        
	        jsons.Add("ph_def", ph_def);
	                        
	        jsons.Add("mg_def", mg_def);
	                        
	        jsons.Add("hp", hp);
	                        
	        jsons.Add("ph_atk_ehc", ph_atk_ehc);
	                        
	        jsons.Add("mg_atk_ehc", mg_atk_ehc);
	                        
	        jsons.Add("ph_def_ehc", ph_def_ehc);
	                        
	        jsons.Add("mg_def_ehc", mg_def_ehc);
	                        
	        jsons.Add("hp_ehc", hp_ehc);
	                        
	        jsons.Add("team_index", team_index);
	                        
	        jsons.Add("level", level);
	                        
	        jsons.Add("refine", refine);
        	            
            return jsons;
        }

		public static equipment Parse(JsonObject jo)
        {
			equipment info = new equipment();
			try
			{
				// id and eid are read without a guard; if either fails, cid and every field below
				// it keep their defaults.
				info.id = Convert.ToInt32(jo["id"]);
			          
				info.eid = Convert.ToInt32(jo["eid"]);
			          
				if (jo.ContainsKey("exp"))
				{
					info.exp = Convert.ToInt32(jo["exp"]);
			    }
				info.cid = Convert.ToInt32(jo["cid"]);
			          
				if (jo.ContainsKey("ph_atk"))
				{
					info.ph_atk = Convert.ToInt32(jo["ph_atk"]);
			    }
				if (jo.ContainsKey("mg_atk"))
				{
					info.mg_atk = Convert.ToInt32(jo["mg_atk"]);
			    }
				if (jo.ContainsKey("ph_def"))
				{
					info.ph_def = Convert.ToInt32(jo["ph_def"]);
			    }
				if (jo.ContainsKey("mg_def"))
				{
					info.mg_def = Convert.ToInt32(jo["mg_def"]);
			    }
				if (jo.ContainsKey("hp"))
				{
					info.hp = Convert.ToInt32(jo["hp"]);
			    }
				if (jo.ContainsKey("ph_atk_ehc"))
				{
					// Convert.ToSingle narrows a double to float precision, so a value like 0.1
					// comes back as the nearest float, about 0.100000001.
					info.ph_atk_ehc = Convert.ToSingle(jo["ph_atk_ehc"]);
			    }
				if (jo.ContainsKey("mg_atk_ehc"))
				{
					info.mg_atk_ehc = Convert.ToSingle(jo["mg_atk_ehc"]);
			    }
				if (jo.ContainsKey("ph_def_ehc"))
				{
					info.ph_def_ehc = Convert.ToSingle(jo["ph_def_ehc"]);
			    }
				if (jo.ContainsKey("mg_def_ehc"))
				{
					info.mg_def_ehc = Convert.ToSingle(jo["mg_def_ehc"]);
			    }
				if (jo.ContainsKey("hp_ehc"))
				{
					info.hp_ehc = Convert.ToSingle(jo["hp_ehc"]);
			    }
				// team_index is required even though it sits among optional keys. A missing
				// team_index therefore skips level and refine even when those keys are present.
				info.team_index = Convert.ToInt32(jo["team_index"]);
			          
				if (jo.ContainsKey("level"))
				{
					info.level = Convert.ToInt32(jo["level"]);
			    }
				if (jo.ContainsKey("refine"))
				{
					info.refine = Convert.ToInt32(jo["refine"]);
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
