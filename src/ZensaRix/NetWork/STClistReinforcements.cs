using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSlistReinforcements (backend.friendHandler.listReinforcements). Parse stops at a
	/// code other than OK; every other key is optional. Reinforcements stays null when absent.
	/// </summary>
	public class STClistReinforcements : STCObject {
		private List<playerFriend> reinforcements;

		public STClistReinforcements() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("reinforcements")) {
					this.reinforcements = new List<playerFriend>();
					List<object> arr = jo["reinforcements"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.reinforcements.Add(playerFriend.Parse(arr[i] as JsonObject));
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

		public List<playerFriend> Reinforcements {
			get {
				return this.reinforcements;
			}
		}
	}
}
