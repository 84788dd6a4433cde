/*
 * Ids listed with gaps at 6 and 9, with eMax following at 26. Members 0 to 23 share names and
 * values with EDailyQuest2OtherFrame; from 24 on, the two enums differ.
 */
namespace Welvavex.Logic.UData
{
    public enum EChanStrong
    {
        eNone=0,
        eVIP=1,
        eEquip=2,
        eRisingStar=3,
        eFormation=4,
        eLootGem = 5,
        eArmy = 7,
        eGold = 8,
        eElite = 10,
        eGuildShop = 11,
        eCallCard =12,
        eGeneral=13,
        eLuckyShop=14,
        eFragment=15,
        eTask=16,
        eDayTask=17,
        eResources=18,
        ePay=19,
        eMatch=20,
        eRune=21,
        eBuyGold = 22,
        eBuyPower = 23,
        eCheckIn= 24,
        eExpBattle=25,
        eMax
    }
}
