/*
 * Ways a home feature unlocks: by level, easy level or hard level; eMax is 4.
 */
namespace Welvavex.Logic.UData
{
    public enum EHomeFeatureUnlockType
    {
        eNone = 0,
		eByLevel = 1,
		eByEasyLevel = 2,
		eByHardLevel = 3,
		eMax = 4,
    }
}
