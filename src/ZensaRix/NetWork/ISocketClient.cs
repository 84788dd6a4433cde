using System;
using SimpleJson;

namespace ZensaRix.NetWork {
	/// <summary>
	/// The game's connection to the game server, as SocketClient.ShareInstance() and
	/// SocketClientFactory.GetInstance() hand it out (Impl.SocketClientImplWithPomelo). Replies and
	/// pushes arrive on the socket's thread and are handed to their callbacks by Update, on the
	/// thread that calls it (the main loop).
	/// </summary>
	public interface ISocketClient {
		void ConnectServer();
		void DisconnectServer();
		bool IsPomeloConnect();
		void Shutdown();

		/// <summary>A notify: no reply.</summary>
		void SendMsg(CTSObject cts);

		/// <summary>A request: cb gets the reply; one request per route at a time.</summary>
		void SendMsg(CTSObject cts, Action<JsonObject> cb);

		/// <summary>cb gets every push of route aroute (the last cb registered for it).</summary>
		void RegisterBroadcastEvent(string aroute, Action<JsonObject> cb);

		void Update();
	}
}
