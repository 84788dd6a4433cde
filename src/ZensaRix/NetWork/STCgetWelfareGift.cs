/*
 * Reads the getWelfareGift reply: a list of cellMap rewards first, then one actMission from
 * updateMissions.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgetWelfareGift (backend.homeHandler.getWelfareGift). Parse stops at a code other
	/// than OK; every other key is optional. UpdateMissions stays null when absent.
	/// </summary>
	public class STCgetWelfareGift : STCObject {
		private List<cellMap> rewards = new List<cellMap>();
		private actMission updateMissions;

		public STCgetWelfareGift() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("rewards")) {
					// Rewards are read before updateMissions, so a failure in this loop leaves
					// updateMissions null even when the key is present.
					List<object> arr = jo["rewards"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.rewards.Add(cellMap.Parse(arr[i] as JsonObject));
					}
				}
				if (jo.ContainsKey("updateMissions")) {
					// A value that is not a JSON object is handed to actMission.Parse as null.
					this.updateMissions = actMission.Parse(jo["updateMissions"] as JsonObject);
				}
			}
			catch (KeyNotFoundException exp) {
				Logger.LogWarning("STC Parse KeyNotFoundException  " + exp.ToString());
			}
			catch (Exception exp) {
				Logger.LogWarning("STC Parse exception  " + exp.ToString());
			}
			// The returned code does not show whether both parts were read; only the log records a
			// caught exception.
			return this.code;
		}

		public List<cellMap> Rewards {
			get {
				return this.rewards;
			}
		}

		public actMission UpdateMissions {
			get {
				return this.updateMissions;
			}
		}
	}
}
