using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSguideEnd (backend.homeHandler.guideEnd). Parse stops at a code other than OK;
	/// every other key is optional.
	/// </summary>
	public class STCguideEnd : STCObject {
		private int nextStep;

		public STCguideEnd() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("nextStep")) {
					this.nextStep = Convert.ToInt32(jo["nextStep"]);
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

		public int NextStep {
			get {
				return this.nextStep;
			}
		}
	}
}
