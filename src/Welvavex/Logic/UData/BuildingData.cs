/*
 * Pairs one building's info row with its list row, in PvE and PvP forms; neither class has logic.
 */
using static ZensaRix.Db.building_info;
using static ZensaRix.Db.building_list;
using static ZensaRix.Db.pvp_building_list;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// Building info and list rows for one building.
    /// </summary>
    public class BuildingData
    {
        public ZensaRix.Db.building_info.building_info_data buildingInfoData;
        public ZensaRix.Db.building_list.building_list_data buildingListData;
    }

    /// <summary>
    /// The PvP form, whose list row comes from pvp_building_list instead of building_list.
    /// </summary>
    public class PvpBuildingData
    {
        public ZensaRix.Db.pvp_building_list.pvp_building_list_data buildingListData;
        public ZensaRix.Db.building_info.building_info_data buildingInfoData;
    }
}
