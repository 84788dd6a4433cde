/*
 * Button kinds; eMax is 4, one past the last real value.
 */
namespace Welvavex.Logic.UData
{
    public enum BtnType
    {
        eNone = 0,
        ePay = 1,
        eVipPrivilege = 2,
        eVipPackage = 3,
        eMax = 4,
    }
}
