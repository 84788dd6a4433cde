/*
 * Holds a fragment's network cell (id and count), its item type and two equipment_info rows, one
 * for the fragment and one for the whole equipment it belongs to. Both rows stay null until
 * InitPropInfoById is called.
 */
using UnityEngine;
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
    public class FragData
    {
        public cellMap fragNet;
        public int itemType;
        public ZensaRix.Db.equipment_info.equipment_info_data frag_Info;//当前碎片的信息
        public ZensaRix.Db.equipment_info.equipment_info_data fragEquipInfo;//当前碎片对应装备的信息

        public FragData()
        {
            // Gives an empty record with id 0, count 0 and itemType 0.
            fragNet = new cellMap();
            fragNet.id = 0;
            fragNet.num = 0;
        }

        public FragData(cellMap fragnet, int itemtype)
        {
            this.fragNet = fragnet;
            this.itemType = itemtype;
        }

        /// <summary>
        /// 通过碎片ID初始化碎片数据
        /// </summary>
        /// <param name="PropId"></param>
        public void InitPropInfoById(int PropId)
        {
            this.frag_Info = ZensaRix.Db.equipment_info.GetDataById(PropId);
            if (this.frag_Info == null)
            {
                ZensaRix.Util.Logger.Assert(false, " InitPropInfoById frag_inf is Null for id:" + PropId);
                return;
            }
            // whole holds the id of the full equipment, and this lookup is skipped when the
            // fragment row is missing.
            this.fragEquipInfo = ZensaRix.Db.equipment_info.GetDataById(this.frag_Info.whole);
        }
    }
}
