namespace Welvavex.Logic.UData
{
	/// <summary>
	/// Rule for combining unlock conditions, numbered 0 to 3.
	/// </summary>
	public enum VipUnlockType
    {
        eNone = 0,
        eAnd = 1,       // 与语义
        eOr = 2,        // 或语义
        eOnlyVIP = 3,   // VIP0:普通用户,VIP1:储值用户
	}
}
