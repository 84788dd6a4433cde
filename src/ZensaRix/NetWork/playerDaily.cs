/*
 * An id with a done value, mapped to and from a JsonObject. Parse reads both keys unguarded and
 * falls back to 0 for whatever it could not read.
 */
using System;


using ZensaRix.Util;

using SimpleJson;

namespace ZensaRix.NetWork {
	public class playerDaily {
		public int id;
		public int done;

		public playerDaily() {
		}

		public JsonObject toJsonObject() {
			JsonObject jo = new JsonObject();
			jo.Add("id", id);
			jo.Add("done", done);

			return jo;
		}

		public static playerDaily Parse(JsonObject jo) {
			playerDaily v = new playerDaily();
			
			try {
				v.id = Convert.ToInt32(jo["id"]);
				v.done = Convert.ToInt32(jo["done"]);
			}
			catch ( Exception ex ) {
				Logger.LogWarning("TOC Parse exception  "+ex.ToString());
			}

			return v;
		}
	}
}
