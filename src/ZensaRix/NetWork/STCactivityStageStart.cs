/*
 * Turns the JSON reply that starts an activity stage into a list of formInfo entries and one
 * dropRewards, each built from a nested object by its own type's Parse.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSactivityStageStart (backend.mapHandler.activityStageStart). Parse stops at a
	/// code other than OK; every other key is optional. Rewards stays null when absent.
	/// </summary>
	public class STCactivityStageStart : STCObject {
		private List<formInfo> forms = new List<formInfo>();
		private dropRewards rewards;

		public STCactivityStageStart() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("forms")) {
					// If forms is not an array, the as cast yields null and reading Count throws
					// into the general catch, leaving forms empty.
					List<object> arr = jo["forms"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.forms.Add(formInfo.Parse(arr[i] as JsonObject));
					}
				}
				if (jo.ContainsKey("rewards")) {
					// A rewards value that is not a JSON object is passed to dropRewards.Parse as
					// null.
					this.rewards = dropRewards.Parse(jo["rewards"] as JsonObject);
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

		public List<formInfo> Forms {
			get {
				return this.forms;
			}
		}

		public dropRewards Rewards {
			get {
				return this.rewards;
			}
		}
	}
}
