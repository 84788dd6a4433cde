/*
 * Carries a chat entry to and from a JsonObject, with the text and sender fields msg, pid and
 * pname as strings and the rest as integers. Parse reads the string fields and the integer fields
 * in different ways, and this changes how bad input shows up.
 */
using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	public class chatMessage
	{

 		public string msg;
 		public int time;
 		public string pid;
 		public string pname;
 		public int plv;
 		public int pvip;
 		public int prole;
 		public int id;
 		public chatMessage()
 		{
		}

		public JsonObject toJsonObject()
        {
            JsonObject jsons = new JsonObject();
            
	        jsons.Add("msg", msg);
	                        
	        jsons.Add("time", time);
	                        
	        jsons.Add("pid", pid);
	                        
	        jsons.Add("pname", pname);
	                        
	        jsons.Add("plv", plv);
	                        
	        jsons.Add("pvip", pvip);
	                        
	        jsons.Add("prole", prole);
	                        
	        jsons.Add("id", id);
        	            
            return jsons;
        }

		public static chatMessage Parse(JsonObject jo)
        {
			chatMessage info = new chatMessage();
			try
			{
				// The as cast never throws. A number where a string is expected just leaves msg
				// null, while a non-numeric value under one of the integer keys below throws and
				// ends parsing.
				info.msg = jo["msg"] as string;
			          
				// time is an int, so a value above 2147483647 throws OverflowException here, and
				// pid and every later field keep their defaults.
				info.time = Convert.ToInt32(jo["time"]);
			          
				info.pid = jo["pid"] as string;
			          
				info.pname = jo["pname"] as string;
			          
				info.plv = Convert.ToInt32(jo["plv"]);
			          
				info.pvip = Convert.ToInt32(jo["pvip"]);
			          
				info.prole = Convert.ToInt32(jo["prole"]);
			          
				info.id = Convert.ToInt32(jo["id"]);
			}
			catch (Exception e)
            {
                Logger.LogWarning("TOC Parse exception  " +e.ToString());	
            }
            return info;
        }
	}
}
