/*
 * Carries what is shown about another player: identity, force, level, card list, formations, union
 * name and vip. It maps these to and from a JsonObject. Parse fills the lists through
 * playerCard.Parse, playerForm.Parse and formInfo.Parse, one call per array element, and reads the
 * scalar fields around them in declaration order, so where a field sits decides what a failure
 * cuts off.
 */
using System;
using System.Collections.Generic;


using ZensaRix.Util;

using SimpleJson;

namespace ZensaRix.NetWork {
	public class playerDetailShow {
		public string player_id;
		public int force;
		public int show_card_id;
		public string player_name;
		public List<playerCard> cards = new List<playerCard>();
		public List<playerForm> form = new List<playerForm>();
		public List<formInfo> npcForms = new List<formInfo>();
		public int level;
		public string unionName;
		public int vip;

		public playerDetailShow() {
		}

		public JsonObject toJsonObject() {
			JsonObject jo = new JsonObject();
			jo.Add("player_id", player_id);
			jo.Add("force", force);
			jo.Add("show_card_id", show_card_id);
			jo.Add("player_name", player_name);
			jo.Add("cards", cards);
			jo.Add("form", form);
			jo.Add("npcForms", npcForms);
			jo.Add("level", level);
			jo.Add("unionName", unionName);
			jo.Add("vip", vip);

			return jo;
		}

		public static playerDetailShow Parse(JsonObject jo) {
			playerDetailShow v = new playerDetailShow();
			
			try {
				v.player_id = jo["player_id"] as string;
				// force is an int here, and a fractional JSON number is rounded to the nearest
				// even integer by Convert.ToInt32, so 2.5 becomes 2 and 3.5 becomes 4.
				v.force = Convert.ToInt32(jo["force"]);
				v.show_card_id = Convert.ToInt32(jo["show_card_id"]);
				v.player_name = jo["player_name"] as string;
				if ( jo.ContainsKey("cards") ) {
					List<object> arr = jo["cards"] as List<object>;
					for ( int i = 0; i < arr.Count; i++ ) {
						v.cards.Add(playerCard.Parse(arr[i] as JsonObject));
					}
				}
				if ( jo.ContainsKey("form") ) {
					List<object> arr = jo["form"] as List<object>;
					for ( int i = 0; i < arr.Count; i++ ) {
						v.form.Add(playerForm.Parse(arr[i] as JsonObject));
					}
				}
				if ( jo.ContainsKey("npcForms") ) {
					List<object> arr = jo["npcForms"] as List<object>;
					for ( int i = 0; i < arr.Count; i++ ) {
						v.npcForms.Add(formInfo.Parse(arr[i] as JsonObject));
					}
				}
				// level comes after the three list blocks. A non-array value under cards, form or
				// npcForms makes arr.Count throw and leaves level, unionName and vip at their
				// defaults.
				v.level = Convert.ToInt32(jo["level"]);
				if ( jo.ContainsKey("unionName") ) {
					v.unionName = jo["unionName"] as string;
				}
				if ( jo.ContainsKey("vip") ) {
					v.vip = Convert.ToInt32(jo["vip"]);
				}
			}
			catch ( Exception ex ) {
				Logger.LogWarning("TOC Parse exception  "+ex.ToString());
			}

			return v;
		}
	}
}
