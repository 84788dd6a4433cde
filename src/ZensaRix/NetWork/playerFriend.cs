/*
 * Carries one entry of a player list: names, status, shown card, hero and army, level, vip, guild,
 * force totals and five sl values. It maps these to and from a JsonObject. The class derives from
 * GridContentUserData, so a parsed entry can be passed wherever that type is expected. Parse reads
 * a core set of keys unguarded and treats the rest as optional, leaving them at 0 or null when the
 * key is absent.
 */
using System;


using ZensaRix.Util;

using SimpleJson;

namespace ZensaRix.NetWork {
	public class playerFriend : GridContentUserData {
		public string player_id;
		public string player_name;
		public string self_status;
		public int show_card_id;
		public int show_force;
		public int level;
		public int quality;
		public int grade;
		public int gift;
		public int show_hero_id;
		public int show_army_id;
		public int energy_value;
		public string time;
		public int isfriend;
		public int star;
		public int show_card_level;
		public int vip;
		public string guild;
		public int total_force;
		public int card_id;
		public int sl1;
		public int sl2;
		public int sl3;
		public int sl4;
		public int sl5;

		public playerFriend() {
		}

		public JsonObject toJsonObject() {
			JsonObject jo = new JsonObject();
			jo.Add("player_id", player_id);
			jo.Add("player_name", player_name);
			jo.Add("self_status", self_status);
			jo.Add("show_card_id", show_card_id);
			jo.Add("show_force", show_force);
			jo.Add("level", level);
			jo.Add("quality", quality);
			jo.Add("grade", grade);
			jo.Add("gift", gift);
			jo.Add("show_hero_id", show_hero_id);
			jo.Add("show_army_id", show_army_id);
			jo.Add("energy_value", energy_value);
			jo.Add("time", time);
			jo.Add("isfriend", isfriend);
			jo.Add("star", star);
			jo.Add("show_card_level", show_card_level);
			jo.Add("vip", vip);
			jo.Add("guild", guild);
			jo.Add("total_force", total_force);
			jo.Add("card_id", card_id);
			jo.Add("sl1", sl1);
			jo.Add("sl2", sl2);
			jo.Add("sl3", sl3);
			jo.Add("sl4", sl4);
			jo.Add("sl5", sl5);

			return jo;
		}

		public static playerFriend Parse(JsonObject jo) {
			playerFriend v = new playerFriend();
			
			try {
				// The unguarded keys are player_id, player_name, self_status, show_card_id, level,
				// quality, grade, show_hero_id and show_army_id. A failed conversion of any of
				// them sends control to the catch and leaves every later field at its default.
				v.player_id = jo["player_id"] as string;
				v.player_name = jo["player_name"] as string;
				v.self_status = jo["self_status"] as string;
				v.show_card_id = Convert.ToInt32(jo["show_card_id"]);
				// show_force and total_force are separate keys with separate guards, so an entry
				// that carries only one of them leaves the other at 0.
				if ( jo.ContainsKey("show_force") ) {
					v.show_force = Convert.ToInt32(jo["show_force"]);
				}
				v.level = Convert.ToInt32(jo["level"]);
				v.quality = Convert.ToInt32(jo["quality"]);
				v.grade = Convert.ToInt32(jo["grade"]);
				if ( jo.ContainsKey("gift") ) {
					v.gift = Convert.ToInt32(jo["gift"]);
				}
				v.show_hero_id = Convert.ToInt32(jo["show_hero_id"]);
				v.show_army_id = Convert.ToInt32(jo["show_army_id"]);
				if ( jo.ContainsKey("energy_value") ) {
					v.energy_value = Convert.ToInt32(jo["energy_value"]);
				}
				// time and guild are read with as string, so a number sent under either key
				// becomes null instead of text.
				if ( jo.ContainsKey("time") ) {
					v.time = jo["time"] as string;
				}
				if ( jo.ContainsKey("isfriend") ) {
					v.isfriend = Convert.ToInt32(jo["isfriend"]);
				}
				if ( jo.ContainsKey("star") ) {
					v.star = Convert.ToInt32(jo["star"]);
				}
				if ( jo.ContainsKey("show_card_level") ) {
					v.show_card_level = Convert.ToInt32(jo["show_card_level"]);
				}
				if ( jo.ContainsKey("vip") ) {
					v.vip = Convert.ToInt32(jo["vip"]);
				}
				if ( jo.ContainsKey("guild") ) {
					v.guild = jo["guild"] as string;
				}
				if ( jo.ContainsKey("total_force") ) {
					v.total_force = Convert.ToInt32(jo["total_force"]);
				}
				if ( jo.ContainsKey("card_id") ) {
					v.card_id = Convert.ToInt32(jo["card_id"]);
				}
				// sl1 to sl5 are the last reads and, as in playerCard, default to 0 when their
				// keys are missing.
				if ( jo.ContainsKey("sl1") ) {
					v.sl1 = Convert.ToInt32(jo["sl1"]);
				}
				if ( jo.ContainsKey("sl2") ) {
					v.sl2 = Convert.ToInt32(jo["sl2"]);
				}
				if ( jo.ContainsKey("sl3") ) {
					v.sl3 = Convert.ToInt32(jo["sl3"]);
				}
				if ( jo.ContainsKey("sl4") ) {
					v.sl4 = Convert.ToInt32(jo["sl4"]);
				}
				if ( jo.ContainsKey("sl5") ) {
					v.sl5 = Convert.ToInt32(jo["sl5"]);
				}
			}
			catch ( Exception ex ) {
				Logger.LogWarning("TOC Parse exception  "+ex.ToString());
			}

			return v;
		}
	}
}
