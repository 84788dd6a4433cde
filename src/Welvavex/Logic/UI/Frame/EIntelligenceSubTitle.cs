namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Subtitle of a PvP battle report: which mine was attacked, and by whom. The values are the
	/// lang_info ids of the texts, which the frame shows with GetText; eNone is no text. The ids
	/// are not known here, so a run's texts must use these numbers.
	/// </summary>
	public enum EIntelligenceSubTitle
	{
		eNone = 0,
		eAttackGoldMine = 990054,
		eAttackGemMine,
		eGoldMineAttacked,
		eGemMineAttacked,
	}
}
