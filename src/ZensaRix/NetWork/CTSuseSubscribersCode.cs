/*
 * Request for route backend.activationHandler.useSubscribersCode that sends a code string and an
 * integer type; it uses the same handler as CTSuseActivationCode.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSuseSubscribersCode : CTSObject {
		string subscribersCode;
		int type;
		
		public CTSuseSubscribersCode() : base("backend.activationHandler.useSubscribersCode") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            // Both keys are always added: a null code is sent as null and an unset type as 0.
            jo.Add("subscribersCode" , subscribersCode);
            jo.Add("type" , type);
            return jo;
        }
        
		public 	System.String SubscribersCode {
			get {
				return subscribersCode;
			}
			set {
				subscribersCode = value;
			}
		}
	
		public 	System.Int32 Type {
			get {
				return type;
			}
			set {
				type = value;
			}
		}
	
	}
}
