/*
 * Holds seventeen integer values under keys such as pve, shop and chat, and converts them to and
 * from a flat JsonObject with the same keys. Parse requires every key and reads them in
 * declaration order, so the JSON must carry all seventeen for the object to be complete.
 * toJsonObject writes every field, so its output always satisfies Parse.
 */
using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	public class gameModules
	{

 		public int newbie;
 		public int pve;
 		public int shop;
 		public int arena;
 		public int guild;
 		public int resource;
 		public int gacha;
 		public int boss;
 		public int passive;
 		public int vip;
 		public int mission;
 		public int daily;
 		public int activity;
 		public int robTreasure;
 		public int stronger;
 		public int reward;
 		public int chat;
 		public gameModules()
 		{
		}

		public JsonObject toJsonObject()
        {
            JsonObject jsons = new JsonObject();
            
	        jsons.Add("newbie", newbie);
	                        
	        jsons.Add("pve", pve);
	                        
	        jsons.Add("shop", shop);
	                        
	        jsons.Add("arena", arena);
	                        
	        jsons.Add("guild", guild);
	                        
	        jsons.Add("resource", resource);
	                        
	        jsons.Add("gacha", gacha);
	                        
	        jsons.Add("boss", boss);
	                        
	        jsons.Add("passive", passive);
	                        
	        jsons.Add("vip", vip);
	                        
	        jsons.Add("mission", mission);
	                        
	        jsons.Add("daily", daily);
	                        
	        jsons.Add("activity", activity);
	                        
	        jsons.Add("robTreasure", robTreasure);
	                        
	        jsons.Add("stronger", stronger);
	                        
	        jsons.Add("reward", reward);
	                        
	        jsons.Add("chat", chat);
        	            
            return jsons;
        }

		public static gameModules Parse(JsonObject jo)
        {
			gameModules info = new gameModules();
			try
			{
				// A failing key stops the sequence. If boss is missing, newbie through gacha keep
				// their values, while boss, passive and every later field stay 0. The object is
				// still returned, and only the warning shows that something failed.
				info.newbie = Convert.ToInt32(jo["newbie"]);
			          
				info.pve = Convert.ToInt32(jo["pve"]);
			          
				info.shop = Convert.ToInt32(jo["shop"]);
			          
				info.arena = Convert.ToInt32(jo["arena"]);
			          
				info.guild = Convert.ToInt32(jo["guild"]);
			          
				info.resource = Convert.ToInt32(jo["resource"]);
			          
				info.gacha = Convert.ToInt32(jo["gacha"]);
			          
				info.boss = Convert.ToInt32(jo["boss"]);
			          
				info.passive = Convert.ToInt32(jo["passive"]);
			          
				// This vip is a separate field from gameConfig.vip; the two read the same key name
				// from different JSON objects.
				info.vip = Convert.ToInt32(jo["vip"]);
			          
				info.mission = Convert.ToInt32(jo["mission"]);
			          
				info.daily = Convert.ToInt32(jo["daily"]);
			          
				info.activity = Convert.ToInt32(jo["activity"]);
			          
				info.robTreasure = Convert.ToInt32(jo["robTreasure"]);
			          
				info.stronger = Convert.ToInt32(jo["stronger"]);
			          
				info.reward = Convert.ToInt32(jo["reward"]);
			          
				// chat is the last key read, so it is set only when all sixteen reads before it
				// succeeded.
				info.chat = Convert.ToInt32(jo["chat"]);
			}
			catch (Exception e)
            {
                Logger.LogWarning("TOC Parse exception  " +e.ToString());	
            }
            return info;
        }
	}
}
