/*
 * Reads the reply to buying extra arena attempts into three integer counts that the getters
 * expose.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSbuyArenaTimes (backend.arenaHandler.buyArenaTimes). Parse stops at a code other
	/// than OK; every other key is optional.
	/// </summary>
	public class STCbuyArenaTimes : STCObject {
		private int addTimes;
		private int totalTimes;
		private int usedTimes;

		public STCbuyArenaTimes() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("addTimes")) {
					// The counts are copied as sent; nothing here checks that usedTimes is at most
					// totalTimes or that addTimes is positive.
					this.addTimes = Convert.ToInt32(jo["addTimes"]);
				}
				if (jo.ContainsKey("totalTimes")) {
					// A string such as "12" also converts, since Convert.ToInt32 parses strings; a
					// non-numeric string throws FormatException into the general catch.
					this.totalTimes = Convert.ToInt32(jo["totalTimes"]);
				}
				if (jo.ContainsKey("usedTimes")) {
					this.usedTimes = Convert.ToInt32(jo["usedTimes"]);
				}
			}
			catch (KeyNotFoundException exp) {
				Logger.LogWarning("STC Parse KeyNotFoundException  " + exp.ToString());
			}
			catch (Exception exp) {
				Logger.LogWarning("STC Parse exception  " + exp.ToString());
			}
			// Returns the parsed code even when a later key failed, so OK does not by itself mean
			// every field was read.
			return this.code;
		}

		public int AddTimes {
			get {
				return this.addTimes;
			}
		}

		public int TotalTimes {
			get {
				return this.totalTimes;
			}
		}

		public int UsedTimes {
			get {
				return this.usedTimes;
			}
		}
	}
}
