using ZensaRix.NetWork.Impl;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Holds the one network checker (NetChkrImp), made on the first Inst.
	/// </summary>
	public class NetChkrFact {
		private static NetChkr instance = null;

		public static NetChkr Inst() {
			if (instance == null) {
				instance = new NetChkrImp();
			}
			return instance;
		}
	}
}
