/*
 * Parses the account-login reply into a server list plus user id, token and user name strings,
 * read in that order. The getters expose them once Parse has run.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSloginAccount (connector.loginHandler.loginAccount). Parse stops at a code other
	/// than OK; every other key is optional.
	/// </summary>
	public class STCloginAccount : STCObject {
		private List<serverStatus> servers = new List<serverStatus>();
		private string userid;
		private string token;
		private string username;

		public STCloginAccount() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				// On a failure code the strings stay null and the list stays empty, so callers
				// must check the returned code before using Token or Userid.
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("servers")) {
					List<object> arr = jo["servers"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.servers.Add(serverStatus.Parse(arr[i] as JsonObject));
					}
				}
				if (jo.ContainsKey("userid")) {
					// The as string cast gives null when the value is a number or any other
					// non-string, so a numeric userid becomes null instead of its text.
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

		public List<serverStatus> Servers {
			get {
				return this.servers;
			}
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
