/*
 * Turns the JSON reply that ends an activity stage into typed fields: Parse reads the code, then
 * copies each key that is present, and the getters hand back what was stored.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSactivityStageEnd (backend.mapHandler.activityStageEnd). Parse stops at a code
	/// other than OK; every other key is optional.
	/// </summary>
	public class STCactivityStageEnd : STCObject {
		private int times;
		private int rewardExp;
		private int rewardGold;
		private List<itemInfo> items = new List<itemInfo>();

		public STCactivityStageEnd() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				// The cast does not check the number against ErrorCode, so an unknown value is
				// kept and returned as is.
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("times")) {
					this.times = Convert.ToInt32(jo["times"]);
				}
				if (jo.ContainsKey("rewardExp")) {
					this.rewardExp = Convert.ToInt32(jo["rewardExp"]);
				}
				if (jo.ContainsKey("rewardGold")) {
					this.rewardGold = Convert.ToInt32(jo["rewardGold"]);
				}
				if (jo.ContainsKey("items")) {
					List<object> arr = jo["items"] as List<object>;
					// Items are appended to the list made at construction, so a second Parse on
					// this instance adds them again.
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.items.Add(itemInfo.Parse(arr[i] as JsonObject));
					}
				}
			}
			catch (KeyNotFoundException exp) {
				Logger.LogWarning("STC Parse KeyNotFoundException  " + exp.ToString());
			}
			catch (Exception exp) {
				Logger.LogWarning("STC Parse exception  " + exp.ToString());
			}
			// After a caught exception, fields read before the failure keep their values and the
			// rest stay at their defaults.
			return this.code;
		}

		public int Times {
			get {
				return this.times;
			}
		}

		public int RewardExp {
			get {
				return this.rewardExp;
			}
		}

		public int RewardGold {
			get {
				return this.rewardGold;
			}
		}

		public List<itemInfo> Items {
			get {
				return this.items;
			}
		}
	}
}
