/*
 * Carries one guild member's ids, name, level, position, vip, shown force, points and shown hero,
 * and maps it one key per field to and from a JsonObject.
 */
using System;


using ZensaRix.Util;

using SimpleJson;

namespace ZensaRix.NetWork {
	public class guildMember {
		public string player_id;
		public string player_name;
		public int level;
		public int position;
		public int vip;
		public int show_force;
		public int point;
		public int show_hero_id;

		public guildMember() {
		}

		public JsonObject toJsonObject() {
			JsonObject jo = new JsonObject();
			jo.Add("player_id", player_id);
			jo.Add("player_name", player_name);
			jo.Add("level", level);
			jo.Add("position", position);
			jo.Add("vip", vip);
			jo.Add("show_force", show_force);
			jo.Add("point", point);
			jo.Add("show_hero_id", show_hero_id);

			return jo;
		}

		public static guildMember Parse(JsonObject jo) {
			guildMember v = new guildMember();
			
			try {
				v.player_id = jo["player_id"] as string;
				v.player_name = jo["player_name"] as string;
				// Convert.ToInt32 turns the parsed JSON number into an int. A value outside the
				// int range throws here and ends the parse, leaving level and everything after it
				// at 0.
				v.level = Convert.ToInt32(jo["level"]);
				v.position = Convert.ToInt32(jo["position"]);
				v.vip = Convert.ToInt32(jo["vip"]);
				v.show_force = Convert.ToInt32(jo["show_force"]);
				v.point = Convert.ToInt32(jo["point"]);
				v.show_hero_id = Convert.ToInt32(jo["show_hero_id"]);
			}
			catch ( Exception ex ) {
				Logger.LogWarning("TOC Parse exception  "+ex.ToString());
			}

			return v;
		}
	}
}
