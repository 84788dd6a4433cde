using ZensaRix.NetWork.Impl;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Holds the one connection to the game server: made on the first GetInstance, dropped by
	/// ShutDown (the next GetInstance makes a new one).
	/// </summary>
	public class SocketClientFactory {
		private static ISocketClient instance = null;

		public static ISocketClient GetInstance() {
			if (instance == null) {
				instance = new SocketClientImplWithPomelo();
			}
			return instance;
		}

		public static void ShutDown() {
			if (instance != null) {
				instance.Shutdown();
				instance = null;
			}
		}
	}
}
