/*
 * Numbering skips 6 and 9 and matches EChanStrong name for name up to 23; from 24 it goes on to
 * eFaith, eWorldBoss and eMainFormAttri, with eMax at 27.
 */
namespace  Welvavex.Logic.UI.Frame
{
    public enum EDailyQuest2OtherFrame //日常任务跳转其他界面
    {
       eNone = 0,
       eVIP = 1,
       eEquip = 2,
       eRisingStar = 3,
       eFormation = 4,
       eLootGem = 5,
       eArmy = 7,
       eGold = 8,
       eElite = 10,
       eGuildShop = 11,
       eCallCard = 12,
       eGeneral = 13,
       eLuckyShop = 14,
       eFragment = 15,
       eTask = 16,
       eDayTask = 17,
       eResources = 18,
       ePay = 19,
       eMatch = 20,
       eRune = 21,
       eBuyGold = 22,
       eBuyPower = 23,
       eFaith = 24,
       eWorldBoss = 25,
       eMainFormAttri = 26,//主角属性
       eMax,
    }
}
