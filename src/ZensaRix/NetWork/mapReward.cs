/*
 * Identifies a reward box by map id, difficulty and box index, and maps these to and from a
 * JsonObject.
 */
using System;


using ZensaRix.Util;

using SimpleJson;

namespace ZensaRix.NetWork {
	public class mapReward {
		public int mapID;
		public int difficult;
		public int boxIndex;

		public mapReward() {
		}

		public JsonObject toJsonObject() {
			JsonObject jo = new JsonObject();
			jo.Add("mapID", mapID);
			jo.Add("difficult", difficult);
			jo.Add("boxIndex", boxIndex);

			return jo;
		}

		public static mapReward Parse(JsonObject jo) {
			mapReward v = new mapReward();
			
			try {
				// Every key here is optional, so an empty JsonObject parses to 0, 0, 0 without
				// reaching the catch. Only a value that fails conversion is logged.
				if ( jo.ContainsKey("mapID") ) {
					v.mapID = Convert.ToInt32(jo["mapID"]);
				}
				if ( jo.ContainsKey("difficult") ) {
					v.difficult = Convert.ToInt32(jo["difficult"]);
				}
				if ( jo.ContainsKey("boxIndex") ) {
					v.boxIndex = Convert.ToInt32(jo["boxIndex"]);
				}
			}
			catch ( Exception ex ) {
				Logger.LogWarning("TOC Parse exception  "+ex.ToString());
			}

			return v;
		}
	}
}
