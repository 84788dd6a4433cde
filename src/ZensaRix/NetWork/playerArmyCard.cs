/*
 * A pair of integers, id and num, mapped to and from a JsonObject under the same key names.
 */
using System;


using ZensaRix.Util;

using SimpleJson;

namespace ZensaRix.NetWork {
	public class playerArmyCard {
		public int id;
		public int num;

		public playerArmyCard() {
		}

		public JsonObject toJsonObject() {
			JsonObject jo = new JsonObject();
			jo.Add("id", id);
			jo.Add("num", num);

			return jo;
		}

		public static playerArmyCard Parse(JsonObject jo) {
			playerArmyCard v = new playerArmyCard();
			
			try {
				// A failure on id leaves both fields 0, since num is read after it.
				v.id = Convert.ToInt32(jo["id"]);
				v.num = Convert.ToInt32(jo["num"]);
			}
			catch ( Exception ex ) {
				Logger.LogWarning("TOC Parse exception  "+ex.ToString());
			}

			return v;
		}
	}
}
