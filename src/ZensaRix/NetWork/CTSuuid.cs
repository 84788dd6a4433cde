/*
 * Collects three strings through plain properties; DeserializeObject then copies their current
 * values into a new JsonObject, keyed by each field's own name, for the request base class to send
 * on its fixed route.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Request on the connector.registerHandler route; uuid, os and platform are always sent, even
	/// when null.
	/// </summary>
	public class CTSuuid : CTSObject {
		string uuid;
		string os;
		string platform;
		
		public CTSuuid() : base("connector.registerHandler.uuid") {
			
		}

        /// <summary>
        /// Each call builds a fresh object, so a property set afterwards does not change a payload
        /// already returned.
        /// </summary>
        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            jo.Add("uuid" , uuid);
            jo.Add("os" , os);
            jo.Add("platform" , platform);
            return jo;
        }
        
		public 	System.String Uuid {
			get {
				return uuid;
			}
			set {
				uuid = value;
			}
		}
	
		public 	System.String Os {
			get {
				return os;
			}
			set {
				os = value;
			}
		}
	
		public 	System.String Platform {
			get {
				return platform;
			}
			set {
				platform = value;
			}
		}
	
	}
}
