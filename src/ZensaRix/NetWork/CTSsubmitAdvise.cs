/*
 * Request for route backend.adviseHandler.submitAdvise that sends the text held in Msg under the
 * key msg.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSsubmitAdvise : CTSObject {
		string msg;
		
		public CTSsubmitAdvise() : base("backend.adviseHandler.submitAdvise") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            // The text is added even when it is null or empty; no length check is made here.
            jo.Add("msg" , msg);
            return jo;
        }
        
		public 	System.String Msg {
			get {
				return msg;
			}
			set {
				msg = value;
			}
		}
	
	}
}
