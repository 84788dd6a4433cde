namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSgacha10 (backend.gachaHandler.gacha10): as gacha4's, one gachaItem per draw.
	/// </summary>
	public class STCgacha10 : STCgacha4 {
	}
}
