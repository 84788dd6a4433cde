namespace ZensaRix.NetWork {
	/// <summary>
	/// IEventFactory ids of the connection's events. CONNECTED is Event_SocketConnected, sent when
	/// the handshake with the game server is done.
	/// </summary>
	public enum ENetEvent {
		CONNECTED = Welvavex.Logic.Util.Event_SocketConnected.EVENT_ID,
	}
}
