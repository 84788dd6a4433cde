using Pomelo.DotNetClient;

namespace ZensaRix.NetWork {
	/// <summary>
	/// The callers' name for the connection: ShareInstance() is SocketClientFactory's instance.
	/// state is set by PomeloClient when the connection ends.
	/// </summary>
	public class SocketClient {
		public static ConnectState state = ConnectState.eUnConnect;

		public static ISocketClient ShareInstance() {
			return SocketClientFactory.GetInstance();
		}
	}
}
