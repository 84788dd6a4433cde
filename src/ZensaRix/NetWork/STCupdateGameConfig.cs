/*
 * Reads a server reply's result code and, on OK, one gameConfig object from the "gameConfig"
 * field, exposed through GameConfig.
 */
using System;
using System.Collections.Generic;
using SimpleJson;

namespace ZensaRix.NetWork
{
	public class STCupdateGameConfig : STCObject
	{
		private gameConfig gameConfig;

		public STCupdateGameConfig ()
		{
		}

		public override ErrorCode Parse (JsonObject jo)
		{
			try {
				code = (ErrorCode)Convert.ToInt32 (jo ["code"]);
				if (code == ErrorCode.OK) {
					// If the key is absent, the throw is logged, gameConfig is left unassigned,
					// and the code read above is still returned.
					gameConfig = gameConfig.Parse (jo ["gameConfig"] as JsonObject);
				}
			} catch (KeyNotFoundException e) {
                ZensaRix.Util.Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
			} catch (Exception e) {
                ZensaRix.Util.Logger.LogWarning("STC Parse exception  " + e.ToString());
			}
			return code;
		}

		public gameConfig GameConfig {
			get {
				return gameConfig;
			}
		}
	}
}
