/*
 * Reads the reply to refusing a friend request, which holds only a result code, and returns that
 * code from Parse.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSrefuseFriendRequest (backend.friendHandler.refuseFriendRequest): the code only.
	/// </summary>
	public class STCrefuseFriendRequest : STCObject {
		public STCrefuseFriendRequest() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				// If the code is missing or not numeric, the exception is logged and the code held
				// before is returned.
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
			}
			catch (KeyNotFoundException exp) {
				Logger.LogWarning("STC Parse KeyNotFoundException  " + exp.ToString());
			}
			catch (Exception exp) {
				Logger.LogWarning("STC Parse exception  " + exp.ToString());
			}
			return this.code;
		}
	}
}
