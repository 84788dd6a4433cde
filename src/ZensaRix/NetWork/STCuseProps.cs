/*
 * Turns the use-props reply into its code plus a list of itemInfo built one array entry at a time
 * by itemInfo.Parse, which the Rewards getter hands out as the same list instance.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSuseProps (backend.equipmentHandler.useProps). Parse stops at a code other than
	/// OK; every other key is optional.
	/// </summary>
	public class STCuseProps : STCObject {
		private List<itemInfo> rewards = new List<itemInfo>();

		public STCuseProps() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("rewards")) {
					List<object> arr = jo["rewards"] as List<object>;
					// If rewards is not an array, arr is null and the loop throws; the catch logs
					// it and code stays OK. Entries are appended and never cleared, so a second
					// Parse on the same object adds to the earlier list.
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.rewards.Add(itemInfo.Parse(arr[i] as JsonObject));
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

		public List<itemInfo> Rewards {
			get {
				return this.rewards;
			}
		}
	}
}
