/*
 * Equipment kinds start at 5, so eTreaFrag is 8.
 */
namespace Welvavex.Logic.UData
{
    public enum EEquipmentType
    {
        eEquip = 5,
        eTrea,
        eEquipFrag,
        eTreaFrag
    }
}
