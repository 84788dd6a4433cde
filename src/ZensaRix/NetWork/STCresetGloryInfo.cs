using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSresetGloryInfo (backend.gloryHandler.resetGloryInfo). Parse stops at a code
	/// other than OK; every other key is optional.
	/// </summary>
	public class STCresetGloryInfo : STCObject {
		private int newStageID;

		public STCresetGloryInfo() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("newStageID")) {
					this.newStageID = Convert.ToInt32(jo["newStageID"]);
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

		public int NewStageID {
			get {
				return this.newStageID;
			}
		}
	}
}
