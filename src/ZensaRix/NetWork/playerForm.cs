/*
 * Places one card in a formation by form id, card id, x and z position and index, mapped one key
 * per field to and from a JsonObject.
 */
using System;


using ZensaRix.Util;

using SimpleJson;

namespace ZensaRix.NetWork {
	public class playerForm {
		public int form_id;
		public int card_id;
		public int pos_x;
		public int pos_z;
		public int idx;

		public playerForm() {
		}

		public JsonObject toJsonObject() {
			JsonObject jo = new JsonObject();
			jo.Add("form_id", form_id);
			jo.Add("card_id", card_id);
			jo.Add("pos_x", pos_x);
			jo.Add("pos_z", pos_z);
			jo.Add("idx", idx);

			return jo;
		}

		public static playerForm Parse(JsonObject jo) {
			playerForm v = new playerForm();
			
			try {
				v.form_id = Convert.ToInt32(jo["form_id"]);
				v.card_id = Convert.ToInt32(jo["card_id"]);
				// Positions are integers, so a fractional coordinate is rounded by Convert.ToInt32
				// rather than kept as a fraction.
				v.pos_x = Convert.ToInt32(jo["pos_x"]);
				v.pos_z = Convert.ToInt32(jo["pos_z"]);
				v.idx = Convert.ToInt32(jo["idx"]);
			}
			catch ( Exception ex ) {
				Logger.LogWarning("TOC Parse exception  "+ex.ToString());
			}

			return v;
		}
	}
}
