/*
 * Parses the setGloryForm reply into a list of player formations, exposed through GloryForm after
 * Parse has run.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSsetGloryForm (backend.gloryHandler.setGloryForm). Parse stops at a code other
	/// than OK; every other key is optional.
	/// </summary>
	public class STCsetGloryForm : STCObject {
		/// <summary>
		/// This is created empty and never reassigned, so GloryForm is never null; Parse only
		/// appends to it.
		/// </summary>
		private List<playerForm> gloryForm = new List<playerForm>();

		public STCsetGloryForm() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("gloryForm")) {
					// Each element goes through playerForm.Parse in array order. A failure partway
					// leaves the earlier entries in place while Parse returns OK.
					List<object> arr = jo["gloryForm"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.gloryForm.Add(playerForm.Parse(arr[i] as JsonObject));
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

		public List<playerForm> GloryForm {
			get {
				return this.gloryForm;
			}
		}
	}
}
