using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSapplyNewOrderForSelf (backend.orderHandler.applyNewOrderForSelf). Parse stops at
	/// a code other than OK; every other key is optional.
	/// </summary>
	public class STCapplyNewOrderForSelf : STCObject {
		private string orderID;

		public STCapplyNewOrderForSelf() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("orderID")) {
					this.orderID = jo["orderID"] as string;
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

		public string OrderID {
			get {
				return this.orderID;
			}
		}
	}
}
