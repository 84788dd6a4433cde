/*
 * Reads the gainSupply reply into two integers, newStageID and rate, that the getters return as
 * stored.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgainSupply (backend.gloryHandler.gainSupply). Parse stops at a code other than
	/// OK; every other key is optional.
	/// </summary>
	public class STCgainSupply : STCObject {
		private int newStageID;
		private int rate;

		public STCgainSupply() {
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
				if (jo.ContainsKey("rate")) {
					// Convert.ToInt32 rounds rather than truncates, so a rate sent as 7.5 becomes
					// 8 and one sent as 6.5 becomes 6.
					this.rate = Convert.ToInt32(jo["rate"]);
				}
			}
			catch (KeyNotFoundException exp) {
				Logger.LogWarning("STC Parse KeyNotFoundException  " + exp.ToString());
			}
			catch (Exception exp) {
				Logger.LogWarning("STC Parse exception  " + exp.ToString());
			}
			// An exception in either conversion is logged and swallowed; the caller sees only the
			// code.
			return this.code;
		}

		public int NewStageID {
			get {
				return this.newStageID;
			}
		}

		public int Rate {
			get {
				return this.rate;
			}
		}
	}
}
