/*
 * Parses the one-key sweep reply into a times count and a list of sweep results. Parse reads times
 * before the list, and the getters serve both afterwards.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSpass1Key (backend.mapHandler.pass1Key). Parse stops at a code other than OK;
	/// every other key is optional.
	/// </summary>
	public class STCpass1Key : STCObject {
		private int times;
		private List<sweepInfo> itemList = new List<sweepInfo>();

		public STCpass1Key() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("times")) {
					// This is read before itemList, so a broken list still leaves this count set.
					this.times = Convert.ToInt32(jo["times"]);
				}
				if (jo.ContainsKey("itemList")) {
					// Entries are appended in array order. A failure partway keeps the entries
					// already added, and Parse still returns OK.
					List<object> arr = jo["itemList"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.itemList.Add(sweepInfo.Parse(arr[i] as JsonObject));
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

		public int Times {
			get {
				return this.times;
			}
		}

		public List<sweepInfo> ItemList {
			get {
				return this.itemList;
			}
		}
	}
}
