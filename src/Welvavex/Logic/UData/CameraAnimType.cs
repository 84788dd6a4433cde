namespace Welvavex.Logic.UData
{
    /// <summary>
    /// Kinds of camera animation the battle plays (CameraAnimMgr).
    /// </summary>
    public enum CameraAnimType
    {
        eNone = 0,
        eSkill,     // 技能/登场特写
    }
}
