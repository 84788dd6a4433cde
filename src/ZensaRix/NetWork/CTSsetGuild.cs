/*
 * Request for route backend.guildHandler.setGuild that sends the guild id, slogan, minimum level
 * and icon; only the slogan is optional.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSsetGuild : CTSObject {
		int guildID;
		string slogan;
		int minLevel;
		int icon;
		
		public CTSsetGuild() : base("backend.guildHandler.setGuild") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            jo.Add("guildID" , guildID);
            // A null or empty slogan is left out rather than sent, so a request with Slogan set to
            // "" carries only guildID, minLevel and icon.
            if( slogan != null && 0 < slogan.Length) {
                jo.Add("slogan" , slogan);
            }
            // The integer fields are sent every time, as 0 when they were never set.
            jo.Add("minLevel" , minLevel);
            jo.Add("icon" , icon);
            return jo;
        }
        
		public 	System.Int32 GuildID {
			get {
				return guildID;
			}
			set {
				guildID = value;
			}
		}
	
		public 	System.String Slogan {
			get {
				return slogan;
			}
			set {
				slogan = value;
			}
		}
	
		public 	System.Int32 MinLevel {
			get {
				return minLevel;
			}
			set {
				minLevel = value;
			}
		}
	
		public 	System.Int32 Icon {
			get {
				return icon;
			}
			set {
				icon = value;
			}
		}
	
	}
}
