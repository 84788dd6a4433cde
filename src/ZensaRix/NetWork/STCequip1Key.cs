/*
 * Reads only the status code from a server reply, converts it to ErrorCode and returns it; any
 * parse error is logged as a warning instead of thrown.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	public class STCequip1Key : STCObject {
		public STCequip1Key() {
		}
		
		public override ErrorCode Parse(SimpleJson.JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if(code == ErrorCode.OK) {}
			}
			catch (KeyNotFoundException exp) {
				Logger.LogWarning("STC Parse KeyNotFoundException  " + exp.ToString());
			}
			catch (Exception exp) {
				Logger.LogWarning("STC Parse exception  " + exp.ToString());
			}
			return this.code;
		}
	}
}
