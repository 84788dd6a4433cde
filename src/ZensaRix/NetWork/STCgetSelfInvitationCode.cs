/*
 * Reads the getSelfInvitationCode reply into the invitation code string and two integer counts,
 * invitationNum and selfUsed.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgetSelfInvitationCode (backend.invitationHandler.getSelfInvitationCode). Parse
	/// stops at a code other than OK; every other key is optional.
	/// </summary>
	public class STCgetSelfInvitationCode : STCObject {
		private string invitationCode;
		private int invitationNum;
		private int selfUsed;

		public STCgetSelfInvitationCode() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("invitationCode")) {
					// The as cast gives null for a non-string value, such as a code sent as the
					// number 1234, rather than converting it; when the key is absent the field
					// also stays null.
					this.invitationCode = jo["invitationCode"] as string;
				}
				if (jo.ContainsKey("invitationNum")) {
					this.invitationNum = Convert.ToInt32(jo["invitationNum"]);
				}
				if (jo.ContainsKey("selfUsed")) {
					// Unlike invitationCode, these go through Convert.ToInt32, so a numeric string
					// would still be accepted.
					this.selfUsed = Convert.ToInt32(jo["selfUsed"]);
				}
			}
			catch (KeyNotFoundException exp) {
				Logger.LogWarning("STC Parse KeyNotFoundException  " + exp.ToString());
			}
			catch (Exception exp) {
				Logger.LogWarning("STC Parse exception  " + exp.ToString());
			}
			// A failure in invitationNum or selfUsed keeps the already parsed invitationCode.
			return this.code;
		}

		public string InvitationCode {
			get {
				return this.invitationCode;
			}
		}

		public int InvitationNum {
			get {
				return this.invitationNum;
			}
		}

		public int SelfUsed {
			get {
				return this.selfUsed;
			}
		}
	}
}
