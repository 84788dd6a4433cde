/*
 * Request for route backend.homeHandler.updateStatus that sends one string under the key
 * self_status.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSupdateStatus : CTSObject {
		string self_status;
		
		public CTSupdateStatus() : base("backend.homeHandler.updateStatus") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            // The status is added every time, so a null or empty status is still sent as the value
            // of the key.
            jo.Add("self_status" , self_status);
            return jo;
        }
        
		public 	System.String Self_status {
			get {
				return self_status;
			}
			set {
				self_status = value;
			}
		}
	
	}
}
