/*
 * Turns the server's reply into a result code and one integer count. The code is stored before
 * anything else, so a non-OK reply returns early and leaves activityNum at 0.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSrefreshServerWelfareActiveNum
	/// (backend.homeHandler.refreshServerWelfareActiveNum). Parse stops at a code other than OK;
	/// every other key is optional.
	/// </summary>
	public class STCrefreshServerWelfareActiveNum : STCObject {
		private int activityNum;

		public STCrefreshServerWelfareActiveNum() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("activityNum")) {
					this.activityNum = Convert.ToInt32(jo["activityNum"]);
				}
			}
			catch (KeyNotFoundException exp) {
				Logger.LogWarning("STC Parse KeyNotFoundException  " + exp.ToString());
			}
			catch (Exception exp) {
				Logger.LogWarning("STC Parse exception  " + exp.ToString());
			}
			// Also reached after a caught exception; a bad activityNum value still returns OK
			// because code was set first.
			return this.code;
		}

		public int ActivityNum {
			get {
				return this.activityNum;
			}
		}
	}
}
