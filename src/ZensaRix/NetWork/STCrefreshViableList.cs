/*
 * Parses the refreshViableList reply into a list of arena rank entries, exposed as NewList once
 * Parse has run.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSrefreshViableList (backend.arenaHandler.refreshViableList). Parse stops at a
	/// code other than OK; every other key is optional.
	/// </summary>
	public class STCrefreshViableList : STCObject {
		/// <summary>
		/// Parse appends to this in array order, and NewList hands it out by reference, so edits by
		/// callers show up here.
		/// </summary>
		private List<playerArenaRank> newList = new List<playerArenaRank>();

		public STCrefreshViableList() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("newList")) {
					List<object> arr = jo["newList"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						// Elements that are not objects reach playerArenaRank.Parse as null. A
						// failure partway keeps the earlier entries, and OK is still returned.
						this.newList.Add(playerArenaRank.Parse(arr[i] as JsonObject));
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

		public List<playerArenaRank> NewList {
			get {
				return this.newList;
			}
		}
	}
}
