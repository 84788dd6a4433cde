/*
 * Request for route backend.homeHandler.signMonthly that takes no parameters; each call to
 * DeserializeObject returns a new, empty JsonObject.
 */
using UnityEngine;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSsignMonthly : CTSObject {
		
		public CTSsignMonthly() : base("backend.homeHandler.signMonthly") {
			
		}

        override public JsonObject DeserializeObject() {
            return new JsonObject();
        }
        
	}
}
