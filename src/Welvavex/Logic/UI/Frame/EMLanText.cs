namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// lang_info ids of the purchase confirmation texts. The ids are not known here, so a run's
	/// texts must use these numbers.
	/// </summary>
	public enum EMLanText
	{
		ePowerText = 990010,
		eGoldText,
		ePVEActiveTimes,
		ePVPActiveTimes,
		eResPvpActiveTimes,
		eBuyText5,
		eBuyText6,
		eCoin,
		eCharge,
	}
}
