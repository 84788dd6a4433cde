/*
 * Reads the gainBoxReward reply: newStageID as an integer, then rewardItems as cellMap entries
 * parsed one per nested object.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgainBoxReward (backend.gloryHandler.gainBoxReward). Parse stops at a code other
	/// than OK; every other key is optional.
	/// </summary>
	public class STCgainBoxReward : STCObject {
		private int newStageID;
		private List<cellMap> rewardItems = new List<cellMap>();

		public STCgainBoxReward() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("newStageID")) {
					// newStageID is read before the list, so it survives a failure while parsing
					// rewardItems.
					this.newStageID = Convert.ToInt32(jo["newStageID"]);
				}
				if (jo.ContainsKey("rewardItems")) {
					List<object> arr = jo["rewardItems"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						// Appends to the list created at construction; a second Parse on this
						// instance would add the rewards again.
						this.rewardItems.Add(cellMap.Parse(arr[i] as JsonObject));
					}
				}
			}
			catch (KeyNotFoundException exp) {
				Logger.LogWarning("STC Parse KeyNotFoundException  " + exp.ToString());
			}
			catch (Exception exp) {
				Logger.LogWarning("STC Parse exception  " + exp.ToString());
			}
			// The returned code stays OK even when the list parse failed partway, since the
			// exception is only logged.
			return this.code;
		}

		public int NewStageID {
			get {
				return this.newStageID;
			}
		}

		public List<cellMap> RewardItems {
			get {
				return this.rewardItems;
			}
		}
	}
}
