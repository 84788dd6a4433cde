/*
 * Parses the system-notice reply into a list of notices, which callers read through Notices once
 * Parse has returned.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSsysNotice (connector.initHandler.sysNotice). Parse stops at a code other than
	/// OK; every other key is optional.
	/// </summary>
	public class STCsysNotice : STCObject {
		/// <summary>
		/// This starts empty and is only appended to, so a reply without notices, or with a failure
		/// code, leaves it empty rather than null.
		/// </summary>
		private List<notice> notices = new List<notice>();

		public STCsysNotice() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("notices")) {
					List<object> arr = jo["notices"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						// Notices keep the server's array order; a failure partway keeps those
						// already added, and OK is still returned.
						this.notices.Add(notice.Parse(arr[i] as JsonObject));
					}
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

		public List<notice> Notices {
			get {
				return this.notices;
			}
		}
	}
}
