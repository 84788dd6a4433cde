/*
 * Request for route backend.cardHandler.upgrade that sends three integers: id, level and step.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSupgrade : CTSObject {
		int id;
		int level;
		int step;
		
		public CTSupgrade() : base("backend.cardHandler.upgrade") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            // All three keys are written every time, in the order id, level, step. Fields never
            // assigned go out as 0, so a caller who sets only Id sends level 0 and step 0.
            jo.Add("id" , id);
            jo.Add("level" , level);
            jo.Add("step" , step);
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
	
		public 	System.Int32 Level {
			get {
				return level;
			}
			set {
				level = value;
			}
		}
	
		public 	System.Int32 Step {
			get {
				return step;
			}
			set {
				step = value;
			}
		}
	
	}
}
