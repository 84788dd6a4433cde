/*
 * Money kinds as fixed ids from 9001 to 9010; 9005 has no member, and eNone at 0 is the default
 * value.
 */
namespace Welvavex.Logic.UData
{
    public enum EMoneyType
    {
		eNone = 0,
        //-------------------
        // 货币
        //-------------------
        eGold = 9001,
        eDiamond = 9002,
        eEnergy = 9003,  // 体力

        // 成长
        eExp = 9004,

        // 竞技场
        eArena = 9006,

        //荣誉币
        eHonour = 9007,

        //公会币
        eGuild = 9008,

        eStamina = 9009, // 晶核

        eIntegral = 9010,           // 积分

    }
}
