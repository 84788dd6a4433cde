/*
 * Request for route backend.equipmentHandler.useProps that sends an item id and a count, num, both
 * integers.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSuseProps : CTSObject {
		int id;
		int num;
		
		public CTSuseProps() : base("backend.equipmentHandler.useProps") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            // Both keys are always present; leaving Num unset sends num as 0 rather than leaving
            // out the key.
            jo.Add("id" , id);
            jo.Add("num" , num);
            return jo;
        }
        
		public 	System.Int32 Id {
			get {
				return id;
			}
			set {
				id = value;
			}
		}
	
		public 	System.Int32 Num {
			get {
				return num;
			}
			set {
				num = value;
			}
		}
	
	}
}
