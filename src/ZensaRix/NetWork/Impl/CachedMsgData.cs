using System;
using SimpleJson;

namespace ZensaRix.NetWork.Impl {
	/// <summary>
	/// A request kept by NetChkrImp with its reply callback.
	/// </summary>
	public class CachedMsgData {
		public CTSObject msgObj;
		public Action<JsonObject> cb;

		public CachedMsgData(CTSObject msgObj, Action<JsonObject> cb) {
			this.msgObj = msgObj;
			this.cb = cb;
		}
	}
}
