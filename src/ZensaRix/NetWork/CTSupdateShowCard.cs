/*
 * Request for route backend.homeHandler.updateShowCard with a single integer key, cardID. The
 * payload has the same shape as in CTStakeOffEqpts1key; only the route differs.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSupdateShowCard : CTSObject {
		int cardID;
		
		public CTSupdateShowCard() : base("backend.homeHandler.updateShowCard") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            jo.Add("cardID" , cardID);
            return jo;
        }
        
		public 	System.Int32 CardID {
			get {
				return cardID;
			}
			set {
				cardID = value;
			}
		}
	
	}
}
