/*
 * Reads the getValidActivityType reply into a list of integer type ids, one per element of the
 * types array.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgetValidActivityType (backend.mapHandler.getValidActivityType). Parse stops at a
	/// code other than OK; every other key is optional.
	/// </summary>
	public class STCgetValidActivityType : STCObject {
		private List<int> types = new List<int>();

		public STCgetValidActivityType() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("types")) {
					List<object> arr = jo["types"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						// Each element goes through Convert.ToInt32, so a JSON number 3.0 becomes
						// 3, a null element becomes 0, and a non-numeric element throws and ends
						// the loop early.
						this.types.Add(Convert.ToInt32(arr[i]));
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
		/// Empty, not null, when the reply has no types key.
		/// </summary>
		public List<int> Types {
			get {
				return this.types;
			}
		}
	}
}
