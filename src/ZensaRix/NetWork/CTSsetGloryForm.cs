/*
 * Request for route backend.gloryHandler.setGloryForm that sends two integers, changePos and
 * cardIndex.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSsetGloryForm : CTSObject {
		int changePos;
		int cardIndex;
		
		public CTSsetGloryForm() : base("backend.gloryHandler.setGloryForm") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            // Both keys are always sent. An unset field goes out as 0, because int fields default
            // to zero, so the payload cannot tell an unset field from a real 0.
            jo.Add("changePos" , changePos);
            jo.Add("cardIndex" , cardIndex);
            return jo;
        }
        
		public 	System.Int32 ChangePos {
			get {
				return changePos;
			}
			set {
				changePos = value;
			}
		}
	
		public 	System.Int32 CardIndex {
			get {
				return cardIndex;
			}
			set {
				cardIndex = value;
			}
		}
	
	}
}
