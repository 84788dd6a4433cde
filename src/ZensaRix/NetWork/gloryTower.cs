/*
 * Holds five integer stats and converts them to and from a SimpleJson JsonObject. toJsonObject
 * writes each field under its own name, and Parse reads them back in the same order.
 */
using System;


using ZensaRix.Util;

using SimpleJson;

namespace ZensaRix.NetWork {
	public class gloryTower {
		public int hp;
		public int ph_atk;
		public int ph_def;
		public int mg_atk;
		public int mg_def;

		public gloryTower() {
		}

		public JsonObject toJsonObject() {
			JsonObject jo = new JsonObject();
			jo.Add("hp", hp);
			jo.Add("ph_atk", ph_atk);
			jo.Add("ph_def", ph_def);
			jo.Add("mg_atk", mg_atk);
			jo.Add("mg_def", mg_def);

			return jo;
		}

		public static gloryTower Parse(JsonObject jo) {
			gloryTower v = new gloryTower();
			
			// All five keys are read without a guard, so the first read that fails is logged and
			// it and every later stat stay 0.
			try {
				v.hp = Convert.ToInt32(jo["hp"]);
				v.ph_atk = Convert.ToInt32(jo["ph_atk"]);
				v.ph_def = Convert.ToInt32(jo["ph_def"]);
				v.mg_atk = Convert.ToInt32(jo["mg_atk"]);
				v.mg_def = Convert.ToInt32(jo["mg_def"]);
			}
			catch ( Exception ex ) {
				Logger.LogWarning("TOC Parse exception  "+ex.ToString());
			}

			return v;
		}
	}
}
