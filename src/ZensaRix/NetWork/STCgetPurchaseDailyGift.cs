/*
 * Reads the getPurchaseDailyGift reply: newStatus becomes one actMission and rewardItem becomes a
 * list of cellMap entries, each parsed from a nested JSON object.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgetPurchaseDailyGift (backend.homeHandler.getPurchaseDailyGift). Parse stops at
	/// a code other than OK; every other key is optional. NewStatus stays null when absent.
	/// </summary>
	public class STCgetPurchaseDailyGift : STCObject {
		private actMission newStatus;
		private List<cellMap> rewardItem = new List<cellMap>();

		public STCgetPurchaseDailyGift() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("newStatus")) {
					// Parsed before rewardItem, so if actMission.Parse throws, the reward list is
					// never read and stays empty.
					this.newStatus = actMission.Parse(jo["newStatus"] as JsonObject);
				}
				if (jo.ContainsKey("rewardItem")) {
					List<object> arr = jo["rewardItem"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						// Appends to the list made at construction, so parsing this instance twice
						// would duplicate the rewards.
						this.rewardItem.Add(cellMap.Parse(arr[i] as JsonObject));
					}
				}
			}
			catch (KeyNotFoundException exp) {
				Logger.LogWarning("STC Parse KeyNotFoundException  " + exp.ToString());
			}
			catch (Exception exp) {
				Logger.LogWarning("STC Parse exception  " + exp.ToString());
			}
			// The code is returned even after a logged exception, so OK alone does not prove both
			// fields were filled.
			return this.code;
		}

		public actMission NewStatus {
			get {
				return this.newStatus;
			}
		}

		public List<cellMap> RewardItem {
			get {
				return this.rewardItem;
			}
		}
	}
}
