using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgetFriendByNickname (backend.friendHandler.getFriendByNickname). Parse stops at
	/// a code other than OK; every other key is optional. Friend stays null when absent.
	/// </summary>
	public class STCgetFriendByNickname : STCObject {
		private playerFriend friend;

		public STCgetFriendByNickname() {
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
