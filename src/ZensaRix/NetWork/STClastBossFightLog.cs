/*
 * Turns the world-boss fight-log reply from a JSON object into fields that the getters expose
 * afterwards. Parse reads the keys in declaration order. Until Parse has run, the numbers are 0,
 * the rank list is empty and Killer is null.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSlastBossFightLog (backend.worldBossHandler.lastBossFightLog). Parse stops at a
	/// code other than OK; every other key is optional. Killer stays null when absent.
	/// </summary>
	public class STClastBossFightLog : STCObject {
		private int week;
		private int duration;
		private int boss_hp;
		/// <summary>
		/// Parse appends to this list without clearing it, so a second Parse on the same instance
		/// adds the new ranks after the old ones.
		/// </summary>
		private List<bossRank> damageRank = new List<bossRank>();
		private bossDamage killer;

		public STClastBossFightLog() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				// A missing code key throws KeyNotFoundException, which the first catch logs;
				// Parse then returns whatever code the object already held.
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("week")) {
					this.week = Convert.ToInt32(jo["week"]);
				}
				if (jo.ContainsKey("duration")) {
					this.duration = Convert.ToInt32(jo["duration"]);
				}
				if (jo.ContainsKey("boss_hp")) {
					this.boss_hp = Convert.ToInt32(jo["boss_hp"]);
				}
				if (jo.ContainsKey("damageRank")) {
					// If damageRank is present but is not an array, arr is null and arr.Count
					// throws. The general catch logs it and Parse still returns OK, with killer
					// left unread.
					List<object> arr = jo["damageRank"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.damageRank.Add(bossRank.Parse(arr[i] as JsonObject));
					}
				}
				if (jo.ContainsKey("killer")) {
					this.killer = bossDamage.Parse(jo["killer"] as JsonObject);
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

		public int Week {
			get {
				return this.week;
			}
		}

		public int Duration {
			get {
				return this.duration;
			}
		}

		public int Boss_hp {
			get {
				return this.boss_hp;
			}
		}

		public List<bossRank> DamageRank {
			get {
				return this.damageRank;
			}
		}

		public bossDamage Killer {
			get {
				return this.killer;
			}
		}
	}
}
