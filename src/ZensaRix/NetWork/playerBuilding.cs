/*
 * Holds a building's kind, level, attack, health, defense, experience and force as integers,
 * mapped one key per field to and from a JsonObject.
 */
using System;


using ZensaRix.Util;

using SimpleJson;

namespace ZensaRix.NetWork {
	public class playerBuilding {
		public int kind;
		public int level;
		public int attack;
		public int health;
		public int defense;
		public int exp;
		public int force;

		public playerBuilding() {
		}

		public JsonObject toJsonObject() {
			JsonObject jo = new JsonObject();
			jo.Add("kind", kind);
			jo.Add("level", level);
			jo.Add("attack", attack);
			jo.Add("health", health);
			jo.Add("defense", defense);
			jo.Add("exp", exp);
			jo.Add("force", force);

			return jo;
		}

		public static playerBuilding Parse(JsonObject jo) {
			playerBuilding v = new playerBuilding();
			
			try {
				// Parse(null), which happens when the enclosing building value is not an object,
				// throws on this first read inside the try and returns an object with every field
				// 0.
				v.kind = Convert.ToInt32(jo["kind"]);
				v.level = Convert.ToInt32(jo["level"]);
				v.attack = Convert.ToInt32(jo["attack"]);
				v.health = Convert.ToInt32(jo["health"]);
				v.defense = Convert.ToInt32(jo["defense"]);
				v.exp = Convert.ToInt32(jo["exp"]);
				v.force = Convert.ToInt32(jo["force"]);
			}
			catch ( Exception ex ) {
				Logger.LogWarning("TOC Parse exception  "+ex.ToString());
			}

			return v;
		}
	}
}
