using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgetTargetInfo (backend.arenaHandler.getTargetInfo). Parse stops at a code other
	/// than OK; every other key is optional. Info stays null when absent.
	/// </summary>
	public class STCgetTargetInfo : STCObject {
		private playerArenaRank info;

		public STCgetTargetInfo() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("info")) {
					this.info = playerArenaRank.Parse(jo["info"] as JsonObject);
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

		public playerArenaRank Info {
			get {
				return this.info;
			}
		}
	}
}
