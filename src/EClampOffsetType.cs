/// <summary>
/// How an operable camera keeps its offset: eAwl clamps it to the area set by InitClampOffset,
/// eNone leaves it free.
/// </summary>
public enum EClampOffsetType
{
    eNone = 0,
    eAwl,
}
