/*
 * Item press payload, tagged eIDTypeItem, carrying an item table row and an itemInfo.
 */
using static ZensaRix.Db.item_info;
using ZensaRix.NetWork;

namespace Welvavex.Logic.UI.MonoHandler
{
    public class PressItem : PressParaCard
    {
        public item_info_data _data;
        public itemInfo item;

        public PressItem(){
            item_type = UData.EIDType.eIDTypeItem;
        }
    }
}
