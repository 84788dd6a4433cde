/*
 * Reads a server reply's result code and, on OK, a single gachaBox object from the "gachaBox"
 * field, returned through GachaBox.
 */
using System;
using System.Collections.Generic;
using SimpleJson;

namespace ZensaRix.NetWork
{
	public class STCupdateGachaBox : STCObject
	{
		private gachaBox gachaBox;

		public STCupdateGachaBox ()
		{
		}

		public override ErrorCode Parse (JsonObject jo)
		{
			try {
				code = (ErrorCode)Convert.ToInt32 (jo ["code"]);
				if (code == ErrorCode.OK) {
					// A missing "gachaBox" key is caught and logged, leaving the field unset while
					// OK is returned.
					gachaBox = gachaBox.Parse (jo ["gachaBox"] as JsonObject);
				}
			} catch (KeyNotFoundException e) {
                ZensaRix.Util.Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
			} catch (Exception e) {
                ZensaRix.Util.Logger.LogWarning("STC Parse exception  " + e.ToString());
			}
			return code;
		}

		public gachaBox GachaBox {
			get {
				return gachaBox;
			}
		}
	}
}
