/*
 * Request for route backend.cardHandler.unite that sends one integer under the underscore key
 * target_id. The value is set through the Target_id property and is sent as 0 if never assigned.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSunite : CTSObject {
		int target_id;
		
		public CTSunite() : base("backend.cardHandler.unite") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            jo.Add("target_id" , target_id);
            return jo;
        }
        
		public 	System.Int32 Target_id {
			get {
				return target_id;
			}
			set {
				target_id = value;
			}
		}
	
	}
}
