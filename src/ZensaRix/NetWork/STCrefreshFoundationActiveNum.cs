using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSrefreshFoundationActiveNum (backend.homeHandler.refreshFoundationActiveNum).
	/// Parse stops at a code other than OK; every other key is optional.
	/// </summary>
	public class STCrefreshFoundationActiveNum : STCObject {
		private int activeNum;

		public STCrefreshFoundationActiveNum() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("activeNum")) {
					this.activeNum = Convert.ToInt32(jo["activeNum"]);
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

		public int ActiveNum {
			get {
				return this.activeNum;
			}
		}
	}
}
