namespace Welvavex.Logic.UData
{
    /// <summary>
    /// 0 is elocked, so an unassigned state reads as locked.
    /// </summary>
    public enum EFeatureState
    {
        elocked = 0,//锁定
        eFirstTime,//第一次未解锁
        eNormal//解锁
    }
}
