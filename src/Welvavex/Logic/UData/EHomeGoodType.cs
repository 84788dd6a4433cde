/*
 * Goods that can be bought; each value is a fixed goods id, not an ordinal.
 */
namespace Welvavex.Logic.UData
{
	public enum EHomeGoodType
	{
		eBuyPower = 101112,            // 购买体力
		eBuyGold = 101114,             // 购买金币
		eBuyPveChallenge = 101163,     // 购买pve的挑战次数

		eBuyPvpChallenge = 910776,     // 购买pvp的挑战次数
		eBuyResPvpChallenge = 70198,
	}
}
