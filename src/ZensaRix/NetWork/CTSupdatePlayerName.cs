/*
 * Request for route backend.homeHandler.updatePlayerName that sends the PlayerName value under the
 * key playerName.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSupdatePlayerName : CTSObject {
		string playerName;
		
		public CTSupdatePlayerName() : base("backend.homeHandler.updatePlayerName") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            // There is no null or empty check here, so a name that was never set is added as a
            // null value.
            jo.Add("playerName" , playerName);
            return jo;
        }
        
		public 	System.String PlayerName {
			get {
				return playerName;
			}
			set {
				playerName = value;
			}
		}
	
	}
}
