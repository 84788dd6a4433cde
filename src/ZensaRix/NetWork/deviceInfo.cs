/*
 * Describes a client device as a JsonObject: OS version, model, memory, graphics, screen size,
 * dpi, CPU, and two identifier strings. Parse checks every key with ContainsKey before reading it,
 * so a missing key is skipped instead of ending the parse. An empty object therefore gives null
 * strings and zero numbers with no warning.
 */
using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	public class deviceInfo
	{

 		public string osVer;
 		public string model;
 		public int mem;
 		public string graphics;
 		public int gpMem;
 		public int height;
 		public int width;
 		public int dpi;
 		public string cpuModel;
 		public int cpuCount;
 		public string uuid;
 		public string clientID;
 		public deviceInfo()
 		{
		}

		/// <summary>
		/// Every field is written even when it is null, so a device whose strings were never set
		/// produces keys with null values instead of leaving them out.
		/// </summary>
		public JsonObject toJsonObject()
        {
            JsonObject jsons = new JsonObject();
            
	        jsons.Add("osVer", osVer);
	                        
	        jsons.Add("model", model);
	                        
	        jsons.Add("mem", mem);
	                        
	        jsons.Add("graphics", graphics);
	                        
	        jsons.Add("gpMem", gpMem);
	                        
	        jsons.Add("height", height);
	                        
	        jsons.Add("width", width);
	                        
	        jsons.Add("dpi", dpi);
	                        
	        jsons.Add("cpuModel", cpuModel);
	                        
	        jsons.Add("cpuCount", cpuCount);
	                        
	        jsons.Add("uuid", uuid);
	                        
	        jsons.Add("clientID", clientID);
        	            
            return jsons;
        }

		public static deviceInfo Parse(JsonObject jo)
        {
			deviceInfo info = new deviceInfo();
			try
			{
				// Each guard skips only absent keys. A value that is present still goes through
				// its cast or conversion, so a non-numeric mem still throws and leaves the fields
				// after it unset.
				if (jo.ContainsKey("osVer"))
				{
					info.osVer = jo["osVer"] as string;
			    }
				if (jo.ContainsKey("model"))
				{
					info.model = jo["model"] as string;
			    }
				if (jo.ContainsKey("mem"))
				{
					// mem and gpMem are int, so a value such as 4294967296 throws
					// OverflowException rather than being cut down to fit.
					info.mem = Convert.ToInt32(jo["mem"]);
			    }
				if (jo.ContainsKey("graphics"))
				{
					info.graphics = jo["graphics"] as string;
			    }
				if (jo.ContainsKey("gpMem"))
				{
					info.gpMem = Convert.ToInt32(jo["gpMem"]);
			    }
				if (jo.ContainsKey("height"))
				{
					info.height = Convert.ToInt32(jo["height"]);
			    }
				if (jo.ContainsKey("width"))
				{
					info.width = Convert.ToInt32(jo["width"]);
			    }
				if (jo.ContainsKey("dpi"))
				{
					info.dpi = Convert.ToInt32(jo["dpi"]);
			    }
				if (jo.ContainsKey("cpuModel"))
				{
					info.cpuModel = jo["cpuModel"] as string;
			    }
				if (jo.ContainsKey("cpuCount"))
				{
					info.cpuCount = Convert.ToInt32(jo["cpuCount"]);
			    }
				if (jo.ContainsKey("uuid"))
				{
					info.uuid = jo["uuid"] as string;
			    }
				if (jo.ContainsKey("clientID"))
				{
					info.clientID = jo["clientID"] as string;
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
