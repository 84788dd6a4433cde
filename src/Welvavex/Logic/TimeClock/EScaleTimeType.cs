/*
 * Sources that can scale time: skill, battle, newbie, app pause, manual.
 */
namespace Welvavex.Logic.TimeClock
{
    public enum EScaleTimeType
	{
        eSkill = 0,
		eBattle = 1,
        eNewBie,
        eAppPause,
        eManual,
	}
}
