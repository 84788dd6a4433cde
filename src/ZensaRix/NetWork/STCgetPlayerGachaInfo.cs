using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgetPlayerGachaInfo (backend.gachaHandler.getPlayerGachaInfo). Parse stops at a
	/// code other than OK; every other key is optional. GachaInfo stays null when absent.
	/// </summary>
	public class STCgetPlayerGachaInfo : STCObject {
		private gachaInfo gachaInfo;

		public STCgetPlayerGachaInfo() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("gachaInfo")) {
					this.gachaInfo = gachaInfo.Parse(jo["gachaInfo"] as JsonObject);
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

		public gachaInfo GachaInfo {
			get {
				return this.gachaInfo;
			}
		}
	}
}
