using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSrefreshPvpStage (backend.mapHandler.refreshPvpStage). Parse stops at a code
	/// other than OK; every other key is optional. PvpStage stays null when absent.
	/// </summary>
	public class STCrefreshPvpStage : STCObject {
		private playerPvpStage pvpStage;

		public STCrefreshPvpStage() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("pvpStage")) {
					this.pvpStage = playerPvpStage.Parse(jo["pvpStage"] as JsonObject);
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

		public playerPvpStage PvpStage {
			get {
				return this.pvpStage;
			}
		}
	}
}
