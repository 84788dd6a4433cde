using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgacha (backend.gachaHandler.gacha). Parse stops at a code other than OK; every
	/// other key is optional. Info, Item stay null when absent.
	/// </summary>
	public class STCgacha : STCObject {
		private gachaInfo info;
		private gachaItem item;

		public STCgacha() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("info")) {
					this.info = gachaInfo.Parse(jo["info"] as JsonObject);
				}
				if (jo.ContainsKey("item")) {
					this.item = gachaItem.Parse(jo["item"] as JsonObject);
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

		public gachaInfo Info {
			get {
				return this.info;
			}
		}

		public gachaItem Item {
			get {
				return this.item;
			}
		}
	}
}
