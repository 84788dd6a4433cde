/*
 * Request for route backend.friendHandler.setSelfReinforcement whose payload holds a single
 * integer under the key cid. Set Cid before building the payload; if it was never assigned, the
 * value sent is 0.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSsetSelfReinforcement : CTSObject {
		int cid;
		
		public CTSsetSelfReinforcement() : base("backend.friendHandler.setSelfReinforcement") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            jo.Add("cid" , cid);
            return jo;
        }
        
		public 	System.Int32 Cid {
			get {
				return cid;
			}
			set {
				cid = value;
			}
		}
	
	}
}
