/*
 * Reads the gloryEnd reply into four integers, newStageID, rewardGold, rewardExp and rewardGlory,
 * which the getters return as stored.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgloryEnd (backend.gloryHandler.gloryEnd). Parse stops at a code other than OK;
	/// every other key is optional.
	/// </summary>
	public class STCgloryEnd : STCObject {
		private int newStageID;
		private int rewardGold;
		private int rewardExp;
		private int rewardGlory;

		public STCgloryEnd() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("newStageID")) {
					// Keys are read in a fixed order; if rewardGold throws, newStageID is kept and
					// the three rewards stay at zero.
					this.newStageID = Convert.ToInt32(jo["newStageID"]);
				}
				if (jo.ContainsKey("rewardGold")) {
					this.rewardGold = Convert.ToInt32(jo["rewardGold"]);
				}
				if (jo.ContainsKey("rewardExp")) {
					// Each reward is copied as sent, so a negative value in the reply passes
					// through unchanged.
					this.rewardExp = Convert.ToInt32(jo["rewardExp"]);
				}
				if (jo.ContainsKey("rewardGlory")) {
					this.rewardGlory = Convert.ToInt32(jo["rewardGlory"]);
				}
			}
			catch (KeyNotFoundException exp) {
				Logger.LogWarning("STC Parse KeyNotFoundException  " + exp.ToString());
			}
			catch (Exception exp) {
				Logger.LogWarning("STC Parse exception  " + exp.ToString());
			}
			// Returns the parsed code even after a logged exception, so OK does not prove that all
			// four values arrived.
			return this.code;
		}

		public int NewStageID {
			get {
				return this.newStageID;
			}
		}

		public int RewardGold {
			get {
				return this.rewardGold;
			}
		}

		public int RewardExp {
			get {
				return this.rewardExp;
			}
		}

		public int RewardGlory {
			get {
				return this.rewardGlory;
			}
		}
	}
}
