using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSuseSubscribersCode (backend.activationHandler.useSubscribersCode). Parse stops
	/// at a code other than OK; every other key is optional. AwardInfo stays null when absent.
	/// </summary>
	public class STCuseSubscribersCode : STCObject {
		private activationAward awardInfo;

		public STCuseSubscribersCode() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("awardInfo")) {
					this.awardInfo = activationAward.Parse(jo["awardInfo"] as JsonObject);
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

		public activationAward AwardInfo {
			get {
				return this.awardInfo;
			}
		}
	}
}
