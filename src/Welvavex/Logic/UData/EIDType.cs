/*
 * Kinds of id, covering cards, roles, buildings, items and equipment, then resources and
 * materials.
 */
namespace Welvavex.Logic.UData
{
    public enum EIDType
    {
        eNone = 0,
        eIDTypeCard,
        eIDTypeHeroCard,
        eIDTypeHeroSoulCard,
        eIDTypeSoldierCard,
        eIDTypeRole,
        eIDTypeBuilding,
        eIDTypeItem,
        eIDTypeRune,
        eIDTypeEquipment,		//装备
        eIDTypeEquipFrag,       //装备碎片


        /// <summary>
        /// The resource kinds keep counting after eIDTypeEquipFrag at 10, so eResIDTypeGold is 11
        /// and eTower is 22.
        /// </summary>
        eResIDTypeGold,
        eResIDTypeGem,
        eResIDTypePower,
        eResIDTypeExp,
        eResIDArenaCion,
        eResIDGloryCion,
        eResIDPeopCard,
        eResIDEndurance,
        eDrawings,              //图纸
        eMaterial,              //原料
        eIntegral,              //积分
        eTower,                 //箭塔
    }
}
