/*
 * Item kinds numbered from 0.
 */
namespace Welvavex.Logic.UData
{
    public enum EItemType
    { // 对应事件
        eNone = 0,
        eCard,
        eSoulCard,
        eSoldierCard,
        eRune,
        eEquip,
        eEquipFrag,
        eProp,

        /// <summary>
        /// Values 8 to 10 have no member; numbering restarts here at 11, so eResource is 13 and
        /// eBulePrintItem is 16.
        /// </summary>
        eRole = 11,
        eBuild=12,
        eResource,
        eGuardTower,	        // 塔防道具，对应的eltid 存在TowerData里
        eBulePrintPlan,         // 蓝图
        eBulePrintItem,          // 公会战道具
    }
}
