namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// config_info ids the frames read: 18 holds the disclaimer (privacy) page address, as the
	/// other JP frames read it.
	/// </summary>
	public enum EConfigId
	{
		ePrivateInfo = 18,
	}
}
