/*
 * Reads the getVipGiftStatus reply into vip_gift, a list of integers taken one per element of the
 * JSON array.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgetVipGiftStatus (backend.shopHandler.getVipGiftStatus). Parse stops at a code
	/// other than OK; every other key is optional.
	/// </summary>
	public class STCgetVipGiftStatus : STCObject {
		private List<int> vip_gift = new List<int>();

		public STCgetVipGiftStatus() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("vip_gift")) {
					// A missing key and an empty array both leave the list empty.
					List<object> arr = jo["vip_gift"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						// Order follows the array, so index i here matches element i of the reply;
						// duplicates are kept.
						this.vip_gift.Add(Convert.ToInt32(arr[i]));
					}
				}
			}
			catch (KeyNotFoundException exp) {
				Logger.LogWarning("STC Parse KeyNotFoundException  " + exp.ToString());
			}
			catch (Exception exp) {
				Logger.LogWarning("STC Parse exception  " + exp.ToString());
			}
			// On an error code the method returns early and vip_gift stays empty.
			return this.code;
		}

		public List<int> Vip_gift {
			get {
				return this.vip_gift;
			}
		}
	}
}
