/*
 * Abstract base for outgoing requests: each subclass passes a fixed route string to this
 * constructor and builds its own JSON payload in DeserializeObject.
 */
using UnityEngine;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public abstract class CTSObject {
		string mRoute = string.Empty;
		
		public CTSObject( string route ) {
			mRoute = route;
		}
		
		public string route {
			get {
				return mRoute;
			}
		}
		
        public abstract JsonObject DeserializeObject();
	}
}
