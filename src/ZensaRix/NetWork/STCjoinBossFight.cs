/*
 * Reads the reply to joining a world boss fight: three integers, then bossRank entries for
 * damageRank and formInfo entries for npcForms, each parsed by its own type from a nested object.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSjoinBossFight (backend.worldBossHandler.joinBossFight). Parse stops at a code
	/// other than OK; every other key is optional.
	/// </summary>
	public class STCjoinBossFight : STCObject {
		private int boss_hp;
		/// <summary>
		/// boss_hp and boss_total_hp are copied independently; nothing here checks that the first
		/// is at most the second.
		/// </summary>
		private int boss_total_hp;
		private int reliveTime;
		private List<bossRank> damageRank = new List<bossRank>();
		private List<formInfo> npcForms = new List<formInfo>();

		public STCjoinBossFight() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("boss_hp")) {
					this.boss_hp = Convert.ToInt32(jo["boss_hp"]);
				}
				if (jo.ContainsKey("boss_total_hp")) {
					this.boss_total_hp = Convert.ToInt32(jo["boss_total_hp"]);
				}
				if (jo.ContainsKey("reliveTime")) {
					this.reliveTime = Convert.ToInt32(jo["reliveTime"]);
				}
				if (jo.ContainsKey("damageRank")) {
					// damageRank is parsed before npcForms, so an exception in bossRank.Parse
					// leaves npcForms empty while the three integers stay set.
					List<object> arr = jo["damageRank"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.damageRank.Add(bossRank.Parse(arr[i] as JsonObject));
					}
				}
				if (jo.ContainsKey("npcForms")) {
					List<object> arr = jo["npcForms"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						// Appends to the list made at construction; a second Parse on this
						// instance would add the forms again after the first set.
						this.npcForms.Add(formInfo.Parse(arr[i] as JsonObject));
					}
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

		public int Boss_total_hp {
			get {
				return this.boss_total_hp;
			}
		}

		public int ReliveTime {
			get {
				return this.reliveTime;
			}
		}

		public List<bossRank> DamageRank {
			get {
				return this.damageRank;
			}
		}

		/// <summary>
		/// Returns the backing list, not a copy, so callers share it with this object.
		/// </summary>
		public List<formInfo> NpcForms {
			get {
				return this.npcForms;
			}
		}
	}
}
