/*
 * Reads the getShopList reply: a list of shopList entries parsed from nested objects, followed by
 * two integers, nextRefreshClock and handRefreshPrice.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgetShopList (backend.shopHandler.getShopList). Parse stops at a code other than
	/// OK; every other key is optional.
	/// </summary>
	public class STCgetShopList : STCObject {
		private List<shopList> list = new List<shopList>();
		private int nextRefreshClock;
		private int handRefreshPrice;

		public STCgetShopList() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("list")) {
					List<object> arr = jo["list"] as List<object>;
					// The list is read first, so an exception in any shopList.Parse call skips
					// both integers, leaving them at zero while entries parsed so far stay in
					// list.
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.list.Add(shopList.Parse(arr[i] as JsonObject));
					}
				}
				if (jo.ContainsKey("nextRefreshClock")) {
					// Stored exactly as sent; no unit or time base is applied here.
					this.nextRefreshClock = Convert.ToInt32(jo["nextRefreshClock"]);
				}
				if (jo.ContainsKey("handRefreshPrice")) {
					this.handRefreshPrice = Convert.ToInt32(jo["handRefreshPrice"]);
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

		/// <summary>
		/// Exposes the backing list directly rather than a copy, so callers share it with this
		/// object.
		/// </summary>
		public List<shopList> List {
			get {
				return this.list;
			}
		}

		public int NextRefreshClock {
			get {
				return this.nextRefreshClock;
			}
		}

		public int HandRefreshPrice {
			get {
				return this.handRefreshPrice;
			}
		}
	}
}
