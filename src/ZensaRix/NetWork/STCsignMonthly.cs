using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSsignMonthly (backend.homeHandler.signMonthly). Parse stops at a code other than
	/// OK; every other key is optional. Sign stays null when absent.
	/// </summary>
	public class STCsignMonthly : STCObject {
		private playerSign sign;

		public STCsignMonthly() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("sign")) {
					this.sign = playerSign.Parse(jo["sign"] as JsonObject);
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

		public playerSign Sign {
			get {
				return this.sign;
			}
		}
	}
}
