/*
 * Equipment press payload, tagged eIDTypeEquipment in its constructor, carrying an equipment table
 * row and an itemInfo.
 */
using static ZensaRix.Db.equipment_info;
using ZensaRix.NetWork;

namespace Welvavex.Logic.UI.MonoHandler
{
    //发给装备商店 看介绍装备
    //发给 装备UI 界面弹框 看介绍装备
    public class PressParaEquip : PressParaCard
    {
        public equipment_info_data _data;
        public itemInfo item;

        public PressParaEquip(){
            item_type = UData.EIDType.eIDTypeEquipment;
        }
    }
}
