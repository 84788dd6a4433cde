/*
 * Parses the end-of-PVE-battle reply into stage records, an item list and gold, experience and
 * card-experience gains, in that key order. Callers read them through getters after Parse. Because
 * keys are read one after another, an exception at any key leaves every later field at its default
 * while the returned code is OK.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSpveEnd (backend.mapHandler.pveEnd). Parse stops at a code other than OK; every
	/// other key is optional. PveStage, PvpStage stay null when absent.
	/// </summary>
	public class STCpveEnd : STCObject {
		private playerPveStage pveStage;
		private playerPvpStage pvpStage;
		private List<itemInfo> items = new List<itemInfo>();
		private int gotGold;
		private int gotExp;
		private int gotCardExp;

		public STCpveEnd() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("pveStage")) {
					// A value that is not an object reaches playerPveStage.Parse as null. The
					// field is assigned only when the key is present.
					this.pveStage = playerPveStage.Parse(jo["pveStage"] as JsonObject);
				}
				if (jo.ContainsKey("pvpStage")) {
					this.pvpStage = playerPvpStage.Parse(jo["pvpStage"] as JsonObject);
				}
				if (jo.ContainsKey("items")) {
					List<object> arr = jo["items"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.items.Add(itemInfo.Parse(arr[i] as JsonObject));
					}
				}
				// Each gain is 0 when its key is absent, so a missing key and a sent 0 look the
				// same to callers.
				if (jo.ContainsKey("gotGold")) {
					this.gotGold = Convert.ToInt32(jo["gotGold"]);
				}
				if (jo.ContainsKey("gotExp")) {
					this.gotExp = Convert.ToInt32(jo["gotExp"]);
				}
				if (jo.ContainsKey("gotCardExp")) {
					this.gotCardExp = Convert.ToInt32(jo["gotCardExp"]);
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

		public playerPveStage PveStage {
			get {
				return this.pveStage;
			}
		}

		public playerPvpStage PvpStage {
			get {
				return this.pvpStage;
			}
		}

		public List<itemInfo> Items {
			get {
				return this.items;
			}
		}

		public int GotGold {
			get {
				return this.gotGold;
			}
		}

		public int GotExp {
			get {
				return this.gotExp;
			}
		}

		public int GotCardExp {
			get {
				return this.gotCardExp;
			}
		}
	}
}
