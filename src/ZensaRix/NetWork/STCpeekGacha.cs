/*
 * Turns the gacha reply into a list of items and three integer values, filled by Parse in key
 * order and read through getters. isCard2Soul and isNewCard are kept as the raw ints the server
 * sends, not as booleans. Every value keeps its default when its key is absent.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSpeekGacha (backend.gachaHandler.peekGacha). Parse stops at a code other than OK;
	/// every other key is optional.
	/// </summary>
	public class STCpeekGacha : STCObject {
		private List<itemInfo> items = new List<itemInfo>();
		private int soulNumber;
		/// <summary>
		/// Holds the converted int as sent; a JSON true or false would convert to 1 or 0 through
		/// Convert.ToInt32.
		/// </summary>
		private int isCard2Soul;
		private int isNewCard;

		public STCpeekGacha() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("items")) {
					List<object> arr = jo["items"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.items.Add(itemInfo.Parse(arr[i] as JsonObject));
					}
				}
				if (jo.ContainsKey("soulNumber")) {
					// This defaults to 0 when the key is absent, which callers cannot tell apart
					// from a sent 0.
					this.soulNumber = Convert.ToInt32(jo["soulNumber"]);
				}
				if (jo.ContainsKey("isCard2Soul")) {
					this.isCard2Soul = Convert.ToInt32(jo["isCard2Soul"]);
				}
				if (jo.ContainsKey("isNewCard")) {
					this.isNewCard = Convert.ToInt32(jo["isNewCard"]);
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

		public List<itemInfo> Items {
			get {
				return this.items;
			}
		}

		public int SoulNumber {
			get {
				return this.soulNumber;
			}
		}

		public int IsCard2Soul {
			get {
				return this.isCard2Soul;
			}
		}

		public int IsNewCard {
			get {
				return this.isNewCard;
			}
		}
	}
}
