/*
 * Reads the reply that starts a world boss fight into two integers, boss_hp and killer, which the
 * getters return as stored.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSbossFightStart (backend.worldBossHandler.bossFightStart). Parse stops at a code
	/// other than OK; every other key is optional.
	/// </summary>
	public class STCbossFightStart : STCObject {
		private int boss_hp;
		private int killer;

		public STCbossFightStart() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("boss_hp")) {
					// A missing key leaves the field at zero, so callers cannot tell an absent
					// boss_hp from a reported zero.
					this.boss_hp = Convert.ToInt32(jo["boss_hp"]);
				}
				if (jo.ContainsKey("killer")) {
					// A JSON null converts to zero, as Convert.ToInt32 does for a null object,
					// rather than throwing.
					this.killer = Convert.ToInt32(jo["killer"]);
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

		public int Boss_hp {
			get {
				return this.boss_hp;
			}
		}

		public int Killer {
			get {
				return this.killer;
			}
		}
	}
}
