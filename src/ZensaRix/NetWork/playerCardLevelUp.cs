/*
 * Reports a card id, the experience it gained and a level-up flag, mapped to and from a
 * JsonObject.
 */
using System;


using ZensaRix.Util;

using SimpleJson;

namespace ZensaRix.NetWork {
	public class playerCardLevelUp {
		public int cardID;
		public int gotExp;
		public int isLevelUp;

		public playerCardLevelUp() {
		}

		public JsonObject toJsonObject() {
			JsonObject jo = new JsonObject();
			jo.Add("cardID", cardID);
			jo.Add("gotExp", gotExp);
			jo.Add("isLevelUp", isLevelUp);

			return jo;
		}

		public static playerCardLevelUp Parse(JsonObject jo) {
			playerCardLevelUp v = new playerCardLevelUp();
			
			try {
				v.cardID = Convert.ToInt32(jo["cardID"]);
				v.gotExp = Convert.ToInt32(jo["gotExp"]);
				// isLevelUp is kept as an int, not a bool. A JSON true would pass through
				// Convert.ToInt32 as 1.
				v.isLevelUp = Convert.ToInt32(jo["isLevelUp"]);
			}
			catch ( Exception ex ) {
				Logger.LogWarning("TOC Parse exception  "+ex.ToString());
			}

			return v;
		}
	}
}
