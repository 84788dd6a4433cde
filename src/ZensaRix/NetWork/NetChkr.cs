namespace ZensaRix.NetWork {
	/// <summary>
	/// Watches the device's network and keeps the requests sent while it switches
	/// (Impl.NetChkrImp); messages are Impl.CachedMsgData, kept one per route.
	/// </summary>
	public interface NetChkr {
		void Start();
		void ShutDown();
		void AddCacheMsg(object obj);
		void RemoveCachedMsg(string route);
	}
}
