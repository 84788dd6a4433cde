/*
 * Reads the shop purchase reply into three integers, item_id, item_num and leftBuy, which the
 * getters return unchanged.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSbuyItem (backend.shopHandler.buyItem). Parse stops at a code other than OK;
	/// every other key is optional.
	/// </summary>
	public class STCbuyItem : STCObject {
		private int item_id;
		private int item_num;
		private int leftBuy;

		public STCbuyItem() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					// For any error code the early return leaves all three fields at zero.
					return code;
				}
				if (jo.ContainsKey("item_id")) {
					this.item_id = Convert.ToInt32(jo["item_id"]);
				}
				if (jo.ContainsKey("item_num")) {
					this.item_num = Convert.ToInt32(jo["item_num"]);
				}
				if (jo.ContainsKey("leftBuy")) {
					// Each key is optional on its own: a reply carrying only leftBuy leaves
					// item_id and item_num at zero.
					this.leftBuy = Convert.ToInt32(jo["leftBuy"]);
				}
			}
			catch (KeyNotFoundException exp) {
				Logger.LogWarning("STC Parse KeyNotFoundException  " + exp.ToString());
			}
			catch (Exception exp) {
				Logger.LogWarning("STC Parse exception  " + exp.ToString());
			}
			return this.code;
		}

		public int Item_id {
			get {
				return this.item_id;
			}
		}

		public int Item_num {
			get {
				return this.item_num;
			}
		}

		public int LeftBuy {
			get {
				return this.leftBuy;
			}
		}
	}
}
