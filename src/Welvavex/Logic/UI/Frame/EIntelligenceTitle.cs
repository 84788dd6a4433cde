namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Title of a PvP battle report (intelligence): who attacked and who won. The values are the
	/// lang_info ids of the title texts, which the frame shows with GetText; eNone is no text.
	/// The ids are not known here, so a run's texts must use these numbers.
	/// </summary>
	public enum EIntelligenceTitle
	{
		eNone = 0,
		eAttackSucceed = 990050,
		eAttackFailure,
		eDefenseSucceed,
		eDefenseFailure,
	}
}
