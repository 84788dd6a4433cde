/*
 * Request for route backend.equipmentHandler.upgradeEqpt1Key. Its payload, a single eqpt_id
 * integer that defaults to 0, matches CTSupgradeEqpt; only the route differs.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSupgradeEqpt1Key : CTSObject {
		int eqpt_id;
		
		public CTSupgradeEqpt1Key() : base("backend.equipmentHandler.upgradeEqpt1Key") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            jo.Add("eqpt_id" , eqpt_id);
            return jo;
        }
        
		public 	System.Int32 Eqpt_id {
			get {
				return eqpt_id;
			}
			set {
				eqpt_id = value;
			}
		}
	
	}
}
