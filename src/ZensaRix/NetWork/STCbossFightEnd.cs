/*
 * Reads the reply that ends a world boss fight: two integers, then a damage ranking of bossRank
 * entries and a list of itemInfo rewards, each entry parsed by its own type from a nested JSON
 * object.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSbossFightEnd (backend.worldBossHandler.bossFightEnd). Parse stops at a code
	/// other than OK; every other key is optional.
	/// </summary>
	public class STCbossFightEnd : STCObject {
		private int reliveTime;
		private int boss_hp;
		/// <summary>
		/// Both lists start empty, so a reply without the key leaves an empty list rather than null
		/// for callers.
		/// </summary>
		private List<bossRank> damageRank = new List<bossRank>();
		private List<itemInfo> rewardItems = new List<itemInfo>();

		public STCbossFightEnd() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("reliveTime")) {
					this.reliveTime = Convert.ToInt32(jo["reliveTime"]);
				}
				if (jo.ContainsKey("boss_hp")) {
					this.boss_hp = Convert.ToInt32(jo["boss_hp"]);
				}
				if (jo.ContainsKey("damageRank")) {
					// Keys are read in this order, so a failure in damageRank skips rewardItems
					// entirely while the integers above are kept.
					List<object> arr = jo["damageRank"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.damageRank.Add(bossRank.Parse(arr[i] as JsonObject));
					}
				}
				if (jo.ContainsKey("rewardItems")) {
					List<object> arr = jo["rewardItems"] as List<object>;
					// Elements that are not JSON objects reach itemInfo.Parse as null through the
					// as cast.
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.rewardItems.Add(itemInfo.Parse(arr[i] as JsonObject));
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

		public int ReliveTime {
			get {
				return this.reliveTime;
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

		public List<itemInfo> RewardItems {
			get {
				return this.rewardItems;
			}
		}
	}
}
