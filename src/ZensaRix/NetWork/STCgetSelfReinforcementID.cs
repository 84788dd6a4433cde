using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgetSelfReinforcementID (backend.friendHandler.getSelfReinforcementID). Parse
	/// stops at a code other than OK; every other key is optional.
	/// </summary>
	public class STCgetSelfReinforcementID : STCObject {
		private int cid;

		public STCgetSelfReinforcementID() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("cid")) {
					this.cid = Convert.ToInt32(jo["cid"]);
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

		public int Cid {
			get {
				return this.cid;
			}
		}
	}
}
