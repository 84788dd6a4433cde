using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSsellEqpt1Key (backend.equipmentHandler.sellEqpt1Key). Parse stops at a code
	/// other than OK; every other key is optional. Package stays null when absent.
	/// </summary>
	public class STCsellEqpt1Key : STCObject {
		private int soldGold;
		private playerPackage package;

		public STCsellEqpt1Key() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("soldGold")) {
					this.soldGold = Convert.ToInt32(jo["soldGold"]);
				}
				if (jo.ContainsKey("package")) {
					this.package = playerPackage.Parse(jo["package"] as JsonObject);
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

		public int SoldGold {
			get {
				return this.soldGold;
			}
		}

		public playerPackage Package {
			get {
				return this.package;
			}
		}
	}
}
