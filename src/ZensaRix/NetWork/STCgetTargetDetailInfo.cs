using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgetTargetDetailInfo (backend.homeHandler.getTargetDetailInfo). Parse stops at a
	/// code other than OK; every other key is optional. DetailInfo stays null when absent.
	/// </summary>
	public class STCgetTargetDetailInfo : STCObject {
		private playerDetailShow detailInfo;

		public STCgetTargetDetailInfo() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("detailInfo")) {
					this.detailInfo = playerDetailShow.Parse(jo["detailInfo"] as JsonObject);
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

		public playerDetailShow DetailInfo {
			get {
				return this.detailInfo;
			}
		}
	}
}
