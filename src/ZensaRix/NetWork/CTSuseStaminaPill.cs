/*
 * Request for route backend.equipmentHandler.useStaminaPill that sends a single integer, quantity.
 * The value goes out as set, or as 0 when Quantity was never assigned.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSuseStaminaPill : CTSObject {
		int quantity;
		
		public CTSuseStaminaPill() : base("backend.equipmentHandler.useStaminaPill") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            jo.Add("quantity" , quantity);
            return jo;
        }
        
		public 	System.Int32 Quantity {
			get {
				return quantity;
			}
			set {
				quantity = value;
			}
		}
	
	}
}
