/*
 * Request for route backend.equipmentHandler.upgradeEqpt with one integer, eqpt_id, sent as 0 if
 * never set. CTSupgradeEqpt1Key builds the same payload but sends it to upgradeEqpt1Key.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSupgradeEqpt : CTSObject {
		int eqpt_id;
		
		public CTSupgradeEqpt() : base("backend.equipmentHandler.upgradeEqpt") {
			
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
