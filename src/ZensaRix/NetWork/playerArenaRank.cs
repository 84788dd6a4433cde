/*
 * Describes a player's entry in a ranked list together with that player's cards, formations,
 * building and equipment buffs, and maps it to and from a JsonObject. Parse builds nested values
 * through the Parse methods of playerCard, formInfo, playerForm, playerBuilding and bufInfo, one
 * call per array element. A failed read in playerCard, playerForm or playerBuilding is caught
 * inside that call and yields a default-filled entry, so the outer parse keeps going. toJsonObject
 * stores the lists and the building object under their keys as references.
 */
using System;
using System.Collections.Generic;


using ZensaRix.Util;

using SimpleJson;

namespace ZensaRix.NetWork {
	public class playerArenaRank {
		public string playerID;
		public string playerName;
		public string force;
		public int show_card_id;
		public string rank;
		public string mr;
		public int level;
		/// <summary>
		/// The lists start empty and Parse only appends, so an absent key leaves an empty list
		/// rather than null.
		/// </summary>
		public List<playerCard> cards = new List<playerCard>();
		public List<formInfo> npcForms = new List<formInfo>();
		public List<playerForm> form = new List<playerForm>();
		/// <summary>
		/// building stays null unless the building key is present.
		/// </summary>
		public playerBuilding building;
		public List<bufInfo> eqptsBuf = new List<bufInfo>();
		public string vip;

		public playerArenaRank() {
		}

		public JsonObject toJsonObject() {
			JsonObject jo = new JsonObject();
			jo.Add("playerID", playerID);
			jo.Add("playerName", playerName);
			jo.Add("force", force);
			jo.Add("show_card_id", show_card_id);
			jo.Add("rank", rank);
			jo.Add("mr", mr);
			jo.Add("level", level);
			jo.Add("building", building);
			jo.Add("cards", cards);
			jo.Add("npcForms", npcForms);
			jo.Add("form", form);
			jo.Add("eqptsBuf", eqptsBuf);
			jo.Add("vip", vip);

			return jo;
		}

		public static playerArenaRank Parse(JsonObject jo) {
			playerArenaRank v = new playerArenaRank();
			
			try {
				// playerID and mr are the only reads without a ContainsKey guard. force, rank and
				// vip are strings here, so numeric JSON values for them arrive as null.
				v.playerID = jo["playerID"] as string;
				if ( jo.ContainsKey("playerName") ) {
					v.playerName = jo["playerName"] as string;
				}
				if ( jo.ContainsKey("force") ) {
					v.force = jo["force"] as string;
				}
				if ( jo.ContainsKey("show_card_id") ) {
					v.show_card_id = Convert.ToInt32(jo["show_card_id"]);
				}
				if ( jo.ContainsKey("rank") ) {
					v.rank = jo["rank"] as string;
				}
				v.mr = jo["mr"] as string;
				if ( jo.ContainsKey("level") ) {
					v.level = Convert.ToInt32(jo["level"]);
				}
				if ( jo.ContainsKey("building") ) {
					JsonObject o =  jo["building"] as JsonObject;
					v.building = playerBuilding.Parse(o);
				}
				if ( jo.ContainsKey("cards") ) {
					// If cards holds something other than an array, arr is null and arr.Count
					// throws, which sends control to the catch and skips every later field.
					List<object> arr = jo["cards"] as List<object>;
					for ( int i = 0; i < arr.Count; i++ ) {
						v.cards.Add(playerCard.Parse(arr[i] as JsonObject));
					}
				}
				if ( jo.ContainsKey("npcForms") ) {
					List<object> arr = jo["npcForms"] as List<object>;
					for ( int i = 0; i < arr.Count; i++ ) {
						v.npcForms.Add(formInfo.Parse(arr[i] as JsonObject));
					}
				}
				if ( jo.ContainsKey("form") ) {
					List<object> arr = jo["form"] as List<object>;
					for ( int i = 0; i < arr.Count; i++ ) {
						v.form.Add(playerForm.Parse(arr[i] as JsonObject));
					}
				}
				if ( jo.ContainsKey("eqptsBuf") ) {
					List<object> arr = jo["eqptsBuf"] as List<object>;
					for ( int i = 0; i < arr.Count; i++ ) {
						v.eqptsBuf.Add(bufInfo.Parse(arr[i] as JsonObject));
					}
				}
				if ( jo.ContainsKey("vip") ) {
					v.vip = jo["vip"] as string;
				}
			}
			catch ( Exception ex ) {
				Logger.LogWarning("TOC Parse exception  "+ex.ToString());
			}

			return v;
		}
	}
}
