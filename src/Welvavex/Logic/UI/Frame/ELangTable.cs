namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// lang_info ids of the friend frames' texts. The id is not known here, so a run's texts must
	/// use this number.
	/// </summary>
	public enum ELangTable
	{
		eFriendFrame_Denote_Confirm = 990003,
	}
}
