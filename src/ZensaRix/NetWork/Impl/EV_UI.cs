namespace ZensaRix.NetWork.Impl {
	/// <summary>
	/// IEventFactory id sent when the socket to the game server is open, before the handshake.
	/// 532 is the one id free among the connection's events (Event_ConnectToServer 525 ...
	/// Event_RePrepareOk 541).
	/// </summary>
	public static class EV_UI {
		public const int Server_Start = 532;
	}
}
