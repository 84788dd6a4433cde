namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Title of a PvP battle report (intelligence): who attacked and who won. The values are the
	/// lang_info ids of the title texts, which the frame shows with GetText; eNone is no text.
	/// </summary>
	public enum EIntelligenceTitle
	{
		eNone = 0,
		eAttackSucceed,
		eAttackFailure,
		eDefenseSucceed,
		eDefenseFailure,
	}
}
