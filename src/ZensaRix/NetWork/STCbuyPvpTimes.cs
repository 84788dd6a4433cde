using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSbuyPvpTimes (backend.mapHandler.buyPvpTimes). Parse stops at a code other than
	/// OK; every other key is optional. PvpCount stays null when absent.
	/// </summary>
	public class STCbuyPvpTimes : STCObject {
		private playerPvpCount pvpCount;

		public STCbuyPvpTimes() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("pvpCount")) {
					this.pvpCount = playerPvpCount.Parse(jo["pvpCount"] as JsonObject);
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

		public playerPvpCount PvpCount {
			get {
				return this.pvpCount;
			}
		}
	}
}
