/*
 * Request for route backend.equipmentHandler.sellSelectedScrolls that sends a list of integer ids
 * under the key sids.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSsellSelectedScrolls : CTSObject {
		List<System.Int32> sids = new List<System.Int32>();
		
		public CTSsellSelectedScrolls() : base("backend.equipmentHandler.sellSelectedScrolls") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            // The Sids setter can store null, and then the sids key is left out entirely; an empty
            // list is still sent, as an empty array.
            if( sids != null ){
                // The ids are copied one by one into a List<object>, the form the payload holds.
                List<object> jlo = new List<object>();
                for( int i=0,cnt=sids.Count; i<cnt; i++ ){
                    jlo.Add(sids[i]);
                }
                jo.Add("sids" , jlo);
            }
            return jo;
        }
        
		public 	System.Collections.Generic.List<System.Int32> Sids {
			get {
				return sids;
			}
			set {
				sids = value;
			}
		}
	
	}
}
