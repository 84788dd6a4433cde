/*
 * Reads the getChangeNameList reply into an integer cost and a list of name strings.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgetChangeNameList (backend.homeHandler.getChangeNameList). Parse stops at a code
	/// other than OK; every other key is optional.
	/// </summary>
	public class STCgetChangeNameList : STCObject {
		private int cost;
		private List<string> names = new List<string>();

		public STCgetChangeNameList() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("cost")) {
					// A missing cost leaves zero, which callers cannot tell apart from a reported
					// cost of zero.
					this.cost = Convert.ToInt32(jo["cost"]);
				}
				if (jo.ContainsKey("names")) {
					List<object> arr = jo["names"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						// Elements that are not strings become null through the as cast instead of
						// throwing, so names can hold nulls; a numeric element such as 5 is stored
						// as null, not "5".
						this.names.Add(arr[i] as string);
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

		public int Cost {
			get {
				return this.cost;
			}
		}

		public List<string> Names {
			get {
				return this.names;
			}
		}
	}
}
