/*
 * Stage difficulty and output enums; difficulty starts at 1, leaving 0 unnamed.
 */
namespace Welvavex.Logic.UData{
    public enum EStageDifficulty
    {
        eNormal = 1,
		eHard = 2,
        eMax,
    }

    public enum EStageOutputType
    {
        eNone = 0,
        eGold = 1,
        eDiamond,
        eMax,
    }
}
