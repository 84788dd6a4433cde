/*
 * Two holders that pair table rows. PvpRoleData joins a PVP card row with its hero and army role
 * rows, its card grade row and its card info row. RoleListData joins a role row with its level
 * row.
 */
using static ZensaRix.Db.role_info;
using static ZensaRix.Db.role_level_info;
using static ZensaRix.Db.pvp_card_list;
using static ZensaRix.Db.pvp_building_list;

namespace Welvavex.Logic.UData
{
    public class PvpRoleData
    {
        public ZensaRix.Db.pvp_card_list.pvp_card_list_data cardListData;
        public ZensaRix.Db.role_info.role_info_data roleHeroInfo;
        public ZensaRix.Db.role_info.role_info_data roleArmyInfo;
        public ZensaRix.Db.card_grade_info.card_grade_info_data cardGradeInfo;
        public ZensaRix.Db.card_info.card_info_data cardInfoData;
    }

    public class RoleListData
    {
        public ZensaRix.Db.role_info.role_info_data roleInfoData; 
        public ZensaRix.Db.role_level_info.role_level_info_data roleLvData;
    }
}
