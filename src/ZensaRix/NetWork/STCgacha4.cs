/*
 * Reads the gacha4 reply into a list of gachaItem entries, each built by gachaItem.Parse from one
 * element of the items array.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgacha4 (backend.gachaHandler.gacha4). Parse stops at a code other than OK; every
	/// other key is optional.
	/// </summary>
	public class STCgacha4 : STCObject {
		private List<gachaItem> items = new List<gachaItem>();

		public STCgacha4() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("items")) {
					List<object> arr = jo["items"] as List<object>;
					// Count is taken once before the loop; an empty array leaves items empty, and
					// a failing element stops the loop with earlier entries kept.
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.items.Add(gachaItem.Parse(arr[i] as JsonObject));
					}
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

		/// <summary>
		/// Returns the live list, so changes made by a caller show in later reads.
		/// </summary>
		public List<gachaItem> Items {
			get {
				return this.items;
			}
		}
	}
}
