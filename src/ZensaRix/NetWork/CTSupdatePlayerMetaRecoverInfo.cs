/*
 * Request for route backend.homeHandler.updatePlayerMetaRecoverInfo that takes no parameters; its
 * payload is always a new, empty JsonObject with no keys.
 */
using UnityEngine;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSupdatePlayerMetaRecoverInfo : CTSObject {
		
		public CTSupdatePlayerMetaRecoverInfo() : base("backend.homeHandler.updatePlayerMetaRecoverInfo") {
			
		}

        override public JsonObject DeserializeObject() {
            return new JsonObject();
        }
        
	}
}
