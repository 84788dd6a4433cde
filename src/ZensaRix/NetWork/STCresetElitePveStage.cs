using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSresetElitePveStage (backend.mapHandler.resetElitePveStage). Parse stops at a
	/// code other than OK; every other key is optional. PveStage stays null when absent.
	/// </summary>
	public class STCresetElitePveStage : STCObject {
		private playerPveStage pveStage;

		public STCresetElitePveStage() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("pveStage")) {
					this.pveStage = playerPveStage.Parse(jo["pveStage"] as JsonObject);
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

		public playerPveStage PveStage {
			get {
				return this.pveStage;
			}
		}
	}
}
