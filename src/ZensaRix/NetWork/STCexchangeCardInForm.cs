/*
 * Parses a reply that can carry a "form" array. Each element is turned into a playerForm only when
 * the status code is ErrorCode.OK, and the result is exposed through the Form getter. Errors are
 * logged and the parsed code is returned.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	public class STCexchangeCardInForm : STCObject {
		private List<playerForm> form = new List<playerForm>();
		
		public STCexchangeCardInForm() {
		}
		
		public override ErrorCode Parse(SimpleJson.JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if(code == ErrorCode.OK) {
					if(jo.ContainsKey("form")) {
						// A non-array value makes "as" return null, and the following Count
						// throws. The general catch logs it and the list stays empty.
						List<System.Object> form_jo = jo["form"] as List<System.Object>;
						for(int i = 0, j = form_jo.Count; i < j; i++) {
							this.form.Add(playerForm.Parse(form_jo[i] as SimpleJson.JsonObject));
						}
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
		
		public List<playerForm> Form {
			get {
				return this.form;
			}
		}
	}
}
