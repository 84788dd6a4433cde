using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Text ids of the buy tips. eTips_BuyGold and eTips_BuyPower are the VIP-frame function ids
	/// of buying gold and energy (EHomeGoodType); the lang_info ids of the other two are not known
	/// here, so a run's texts must use these numbers.
	/// </summary>
	public enum ELangType
	{
		eTips_BuyGold = EHomeGoodType.eBuyGold,
		eTips_BuyPower = EHomeGoodType.eBuyPower,
		eTips_CannotPurchase = 990001,
		eTips_Power = 990002,
	}
}
