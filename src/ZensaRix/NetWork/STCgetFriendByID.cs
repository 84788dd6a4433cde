using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgetFriendByID (backend.friendHandler.getFriendByID). Parse stops at a code other
	/// than OK; every other key is optional. Friend stays null when absent.
	/// </summary>
	public class STCgetFriendByID : STCObject {
		private playerFriend friend;

		public STCgetFriendByID() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("friend")) {
					this.friend = playerFriend.Parse(jo["friend"] as JsonObject);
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

		public playerFriend Friend {
			get {
				return this.friend;
			}
		}
	}
}
