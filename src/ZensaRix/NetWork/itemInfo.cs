/*
 * A typed item id with a count, mapped to and from a JsonObject.
 */
using System;


using ZensaRix.Util;

using SimpleJson;

namespace ZensaRix.NetWork {
	public class itemInfo {
		public int type;
		public int item_id;
		public int num;

		public itemInfo() {
		}

		public JsonObject toJsonObject() {
			JsonObject jo = new JsonObject();
			jo.Add("type", type);
			jo.Add("item_id", item_id);
			jo.Add("num", num);

			return jo;
		}

		public static itemInfo Parse(JsonObject jo) {
			itemInfo v = new itemInfo();
			
			try {
				// type is optional on input: without the key it keeps 0, while item_id and num are
				// read unguarded and fall back to 0 only through the catch.
				if ( jo.ContainsKey("type") ) {
					v.type = Convert.ToInt32(jo["type"]);
				}
				v.item_id = Convert.ToInt32(jo["item_id"]);
				v.num = Convert.ToInt32(jo["num"]);
			}
			catch ( Exception ex ) {
				Logger.LogWarning("TOC Parse exception  "+ex.ToString());
			}

			return v;
		}
	}
}
