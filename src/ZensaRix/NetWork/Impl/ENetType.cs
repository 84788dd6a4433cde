namespace ZensaRix.NetWork.Impl {
	/// <summary>
	/// The kind of network the device is on.
	/// </summary>
	public enum ENetType {
		eNoUsableNet = 0,
		eWifi = 1,
		eMobileNet = 2,
	}
}
