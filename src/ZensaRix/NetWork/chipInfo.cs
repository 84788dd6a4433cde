/*
 * Holds an integer id and a list of cellMap entries, and parses the chips array one element at a
 * time through cellMap.Parse.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	public class chipInfo
	{

 		public int id;
 		/// <summary>
 		/// Created empty so that Parse can append to it and an object without chips still
 		/// serializes an empty list.
 		/// </summary>
 		public List<cellMap> chips = new List<cellMap>();
 		public chipInfo()
 		{
		}

		public JsonObject toJsonObject()
        {
            JsonObject jsons = new JsonObject();
            
	        jsons.Add("id", id);
	               
	        // The list itself is added, not each element's toJsonObject result, so the entries
	        // stay cellMap objects inside the returned JsonObject.
	        jsons.Add("chips", chips);
        	            
            return jsons;
        }

		public static chipInfo Parse(JsonObject jo)
        {
			chipInfo info = new chipInfo();
			try
			{
				info.id = Convert.ToInt32(jo["id"]);
			            
				// chips is optional, and without the key the list stays empty. If the value is not
				// an array, the cast gives null and Count throws, so no entries are added.
				if (jo.ContainsKey("chips"))
				{
					List<object> tmp_1 = jo["chips"] as List<object>;
					for(int i_1 = 0, max_1 = tmp_1.Count; i_1 < max_1; i_1++ )
				    {
				        info.chips.Add(cellMap.Parse(tmp_1[i_1] as JsonObject));
				    }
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
