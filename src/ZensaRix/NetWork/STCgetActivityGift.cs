/*
 * Reads the getActivityGift reply: one actMission from newStatus and a list of cellMap rewards,
 * each built by its own type's Parse.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgetActivityGift (backend.homeHandler.getActivityGift). Parse stops at a code
	/// other than OK; every other key is optional. NewStatus stays null when absent.
	/// </summary>
	public class STCgetActivityGift : STCObject {
		private actMission newStatus;
		private List<cellMap> rewards = new List<cellMap>();

		public STCgetActivityGift() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("newStatus")) {
					// A newStatus value that is not a JSON object is passed to actMission.Parse as
					// null.
					this.newStatus = actMission.Parse(jo["newStatus"] as JsonObject);
				}
				if (jo.ContainsKey("rewards")) {
					// Because newStatus is parsed first, a failure inside actMission.Parse skips
					// the rewards list, which stays empty.
					List<object> arr = jo["rewards"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.rewards.Add(cellMap.Parse(arr[i] as JsonObject));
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

		public actMission NewStatus {
			get {
				return this.newStatus;
			}
		}

		/// <summary>
		/// Returns the list itself, so a caller's edits change what later reads see.
		/// </summary>
		public List<cellMap> Rewards {
			get {
				return this.rewards;
			}
		}
	}
}
