/*
 * Reads the arena result reply into four integers that the getters expose; nothing is nested, so
 * every value goes through Convert.ToInt32.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSarenaEnd (backend.arenaHandler.arenaEnd). Parse stops at a code other than OK;
	/// every other key is optional.
	/// </summary>
	public class STCarenaEnd : STCObject {
		private int newRank;
		private int newMr;
		private int awardNum;
		private int mrc;

		public STCarenaEnd() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("newRank")) {
					// Convert.ToInt32 rounds a fractional JSON number to the nearest even integer,
					// so 2.5 gives 2 and 3.5 gives 4; a value beyond the int range throws
					// OverflowException into the general catch.
					this.newRank = Convert.ToInt32(jo["newRank"]);
				}
				if (jo.ContainsKey("newMr")) {
					this.newMr = Convert.ToInt32(jo["newMr"]);
				}
				if (jo.ContainsKey("awardNum")) {
					this.awardNum = Convert.ToInt32(jo["awardNum"]);
				}
				if (jo.ContainsKey("mrc")) {
					this.mrc = Convert.ToInt32(jo["mrc"]);
				}
			}
			catch (KeyNotFoundException exp) {
				Logger.LogWarning("STC Parse KeyNotFoundException  " + exp.ToString());
			}
			catch (Exception exp) {
				Logger.LogWarning("STC Parse exception  " + exp.ToString());
			}
			// If newMr fails to convert, newRank stays set while newMr, awardNum and mrc stay at
			// zero.
			return this.code;
		}

		public int NewRank {
			get {
				return this.newRank;
			}
		}

		public int NewMr {
			get {
				return this.newMr;
			}
		}

		public int AwardNum {
			get {
				return this.awardNum;
			}
		}

		public int Mrc {
			get {
				return this.mrc;
			}
		}
	}
}
