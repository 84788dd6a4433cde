namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// lang_info ids of the JP pay frame's texts. The ids are not known here, so a run's texts
	/// must use these numbers.
	/// </summary>
	public enum EMLan
	{
		ePayJpAge1 = 990030,
		ePayJpAge2,
		ePayJpAge3,
		eVipBoxButtonMessage,
		ePayOrderSeveralYenCanBuy,
		eYen,
		GiftFrameTitle,
		eCardThreeCanNotCover,
		eMonthCard,
		eWeekCard,
		eCardMoreDayMessage,
		eCardCanNotBuyDiffClass,
		eCardCoverDescribe,
		eMoreInformation,
		eButtonNext,
	}
}
