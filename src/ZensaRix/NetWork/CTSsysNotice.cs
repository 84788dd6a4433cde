/*
 * Request for route connector.initHandler.sysNotice, the only route in this set that does not
 * begin with backend; it sends an empty JsonObject payload.
 */
using UnityEngine;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSsysNotice : CTSObject {
		
		public CTSsysNotice() : base("connector.initHandler.sysNotice") {
			
		}

        override public JsonObject DeserializeObject() {
            return new JsonObject();
        }
        
	}
}
