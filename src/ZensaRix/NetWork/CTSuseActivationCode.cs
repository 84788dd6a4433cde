/*
 * Request for route backend.activationHandler.useActivationCode that sends the entered code string
 * under the key activationCode.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSuseActivationCode : CTSObject {
		string activationCode;
		
		public CTSuseActivationCode() : base("backend.activationHandler.useActivationCode") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            // The string is passed through unchanged, with no trimming or empty check, and a null
            // value is still added.
            jo.Add("activationCode" , activationCode);
            return jo;
        }
        
		public 	System.String ActivationCode {
			get {
				return activationCode;
			}
			set {
				activationCode = value;
			}
		}
	
	}
}
