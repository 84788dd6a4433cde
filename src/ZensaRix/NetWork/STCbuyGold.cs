using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSbuyGold (backend.homeHandler.buyGold). Parse stops at a code other than OK;
	/// every other key is optional. Shop stays null when absent.
	/// </summary>
	public class STCbuyGold : STCObject {
		private shopStatus shop;

		public STCbuyGold() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("shop")) {
					this.shop = shopStatus.Parse(jo["shop"] as JsonObject);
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

		public shopStatus Shop {
			get {
				return this.shop;
			}
		}
	}
}
