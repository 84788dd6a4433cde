/*
 * Parses a server reply that, on success, also carries a user id, token and user name, exposed
 * through read-only getters after Parse runs. Each of these keys is read only when present.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSaccount (connector.registerHandler.account). Parse stops at a code other than
	/// OK; every other key is optional.
	/// </summary>
	public class STCaccount : STCObject {
		private string userid;
		private string token;
		private string username;

		public STCaccount() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				// Returning here leaves userid, token and username unassigned for any code other
				// than OK.
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("userid")) {
					// The as cast gives null instead of throwing when the value is not a string.
					this.userid = jo["userid"] as string;
				}
				if (jo.ContainsKey("token")) {
					this.token = jo["token"] as string;
				}
				if (jo.ContainsKey("username")) {
					this.username = jo["username"] as string;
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

		public string Userid {
			get {
				return this.userid;
			}
		}

		public string Token {
			get {
				return this.token;
			}
		}

		public string Username {
			get {
				return this.username;
			}
		}
	}
}
