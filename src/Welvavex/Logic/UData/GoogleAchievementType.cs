/*
 * Achievement kinds numbered 1 to 4, from force through pve.
 */
namespace Welvavex.Logic.UData
{
    public enum GoogleAchievementType
    {
        force = 1,
        Lv,
        Hero,
        pve
    }
}
