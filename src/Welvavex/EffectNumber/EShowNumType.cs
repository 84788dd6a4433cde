/// <summary>
/// 飘字的显示方式: how a number flies (normal hit, critical, miss, skill).
/// </summary>
public enum EShowNumType
{
    eCommon = 0,
    eCrit,
    eMiss,
    eSkill,
}
