/*
 * Parses a reply whose optional "features" array of integers is copied into a list, but only when
 * the status code is ErrorCode.OK. Errors are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	public class STCfeatureOpen : STCObject {
		private List<int> features = new List<int>();
		
		public STCfeatureOpen() {
		}
		
		public override ErrorCode Parse(SimpleJson.JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if(code == ErrorCode.OK) {
					if(jo.ContainsKey("features")) {
						List<System.Object> features_jo = jo["features"] as List<System.Object>;
						for(int i = 0, j = features_jo.Count; i < j; i++) {
							// Conversion happens per element, so a bad entry stops the loop with
							// the earlier values kept. A repeated Parse appends the same values
							// again.
							this.features.Add(Convert.ToInt32(features_jo[i]));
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
		
		public List<int> Features {
			get {
				return this.features;
			}
		}
	}
}
