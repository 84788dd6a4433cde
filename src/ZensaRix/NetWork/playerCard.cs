/*
 * Holds one card's ids, level, experience, combat stats and five sl values, and maps them to and
 * from a JsonObject with one key per field. Parse reads the fields in declaration order. It is
 * also called once per element by the Parse methods that carry card lists, so its default-filled
 * result becomes that list's entry when a read fails.
 */
using System;


using ZensaRix.Util;

using SimpleJson;

namespace ZensaRix.NetWork {
	public class playerCard {
		public int card_id;
		public int quality;
		public int grade;
		public int hero_id;
		public int used_by;
		public int level;
		public int exp;
		public int ph_atk;
		public int mg_atk;
		public int ph_def;
		public int mg_def;
		public int hp;
		public int force;
		public int soul_num;
		public int has_card;
		public int sl1;
		public int sl2;
		public int sl3;
		public int sl4;
		public int sl5;
		public int id;

		public playerCard() {
		}

		public JsonObject toJsonObject() {
			JsonObject jo = new JsonObject();
			jo.Add("card_id", card_id);
			jo.Add("quality", quality);
			jo.Add("grade", grade);
			jo.Add("hero_id", hero_id);
			jo.Add("used_by", used_by);
			jo.Add("level", level);
			jo.Add("exp", exp);
			jo.Add("ph_atk", ph_atk);
			jo.Add("mg_atk", mg_atk);
			jo.Add("ph_def", ph_def);
			jo.Add("mg_def", mg_def);
			jo.Add("hp", hp);
			jo.Add("force", force);
			jo.Add("soul_num", soul_num);
			jo.Add("has_card", has_card);
			jo.Add("sl1", sl1);
			jo.Add("sl2", sl2);
			jo.Add("sl3", sl3);
			jo.Add("sl4", sl4);
			jo.Add("sl5", sl5);
			jo.Add("id", id);

			return jo;
		}

		public static playerCard Parse(JsonObject jo) {
			playerCard v = new playerCard();
			
			try {
				// Fifteen keys up to has_card are read unguarded. The first one that fails to
				// convert ends the try, leaving it and every later field, id included, at 0.
				v.card_id = Convert.ToInt32(jo["card_id"]);
				v.quality = Convert.ToInt32(jo["quality"]);
				v.grade = Convert.ToInt32(jo["grade"]);
				v.hero_id = Convert.ToInt32(jo["hero_id"]);
				v.used_by = Convert.ToInt32(jo["used_by"]);
				v.level = Convert.ToInt32(jo["level"]);
				v.exp = Convert.ToInt32(jo["exp"]);
				v.ph_atk = Convert.ToInt32(jo["ph_atk"]);
				v.mg_atk = Convert.ToInt32(jo["mg_atk"]);
				v.ph_def = Convert.ToInt32(jo["ph_def"]);
				v.mg_def = Convert.ToInt32(jo["mg_def"]);
				v.hp = Convert.ToInt32(jo["hp"]);
				v.force = Convert.ToInt32(jo["force"]);
				v.soul_num = Convert.ToInt32(jo["soul_num"]);
				v.has_card = Convert.ToInt32(jo["has_card"]);
				// sl1 to sl5 are optional. A card sent without them keeps 0 in those slots and
				// still goes on to read id.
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
				// id is read last and unguarded, so it is only set if every earlier read
				// succeeded.
				v.id = Convert.ToInt32(jo["id"]);
			}
			catch ( Exception ex ) {
				Logger.LogWarning("TOC Parse exception  "+ex.ToString());
			}

			return v;
		}
	}
}
