/*
 * Request for route backend.orderHandler.twQueryOrder that sends appId, orderid and sdkVersion
 * together.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTStwQueryOrder : CTSObject {
		int appId;
		string orderid;
		string sdkVersion;
		
		public CTStwQueryOrder() : base("backend.orderHandler.twQueryOrder") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            // All three keys are always present. If their properties were not set first, appId
            // falls back to 0 and the two strings to null.
            jo.Add("appId" , appId);
            jo.Add("orderid" , orderid);
            jo.Add("sdkVersion" , sdkVersion);
            return jo;
        }
        
		public 	System.Int32 AppId {
			get {
				return appId;
			}
			set {
				appId = value;
			}
		}
	
		public 	System.String Orderid {
			get {
				return orderid;
			}
			set {
				orderid = value;
			}
		}
	
		public 	System.String SdkVersion {
			get {
				return sdkVersion;
			}
			set {
				sdkVersion = value;
			}
		}
	
	}
}
