/*
 * Request for route backend.worldBossHandler.updateBossFightInfo; its only field, stage_id, is a
 * string and is optional.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSupdateBossFightInfo : CTSObject {
		string stage_id;
		
		public CTSupdateBossFightInfo() : base("backend.worldBossHandler.updateBossFightInfo") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            // A null or empty stage_id is dropped, so the payload may be an empty JsonObject with
            // no keys.
            if( stage_id != null && 0 < stage_id.Length) {
                jo.Add("stage_id" , stage_id);
            }
            return jo;
        }
        
		public 	System.String Stage_id {
			get {
				return stage_id;
			}
			set {
				stage_id = value;
			}
		}
	
	}
}
