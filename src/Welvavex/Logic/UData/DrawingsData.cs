/*
 * Wraps one blueprint entry received from the network. The constructor looks up the blueprint row
 * by id and builds the material EquipData from that row's whole1 equipment. It then builds the
 * resulting EquipData from that equipment's debris1 entry.
 */
using Welvavex.Logic.Frame;
using ZensaRix.NetWork;
using ZensaRix.Db;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// TwoTreeDataList 装备图纸信息
    /// </summary>
    public class DrawingsData : FrameRecData
    {
        //RecordData

        /// <summary>
        /// 装备图纸网络信息
        /// </summary>
        public cellMap drawingsNet;

        //init
        /// <summary>
        /// 获得装备图纸
        /// </summary>
        public equipment_blueprint_info.equipment_blueprint_info_data GetItemInfo;

        /// <summary>
        /// 合成时需要的材料
        /// </summary>
        public EquipData GetEquipInfo;
        /// <summary>
        /// 图纸获得的装备
        /// </summary>
        public EquipData desEquipdata;

        //构造函数
        public DrawingsData(cellMap drawings)
        {
            drawingsNet = drawings;

            GetItemInfo = equipment_blueprint_info.GetDataById(drawingsNet.id);
            // A whole1 of 0 or less asserts and leaves both EquipData fields null.
            if (GetItemInfo.whole1 > 0)
            {
                GetEquipInfo = new EquipData(Formula_cs.GetEquipListByEquipInfo(equipment_info.GetDataById(GetItemInfo.whole1)),(int)EQUIPTRIBE.E_GAIN);
            }
            else
            {
                ZensaRix.Util.Logger.Assert(false, "error DrawingsData whole1 equip is 0");
            }

            if (GetEquipInfo != null)
            {
                // Runs only when the material data was built, so desEquipdata is set only when
                // whole1 is positive.
                desEquipdata = new EquipData(Formula_cs.GetEquipListByEquipInfo(equipment_info.GetDataById(GetEquipInfo.equip_Info.debris1)), (int)EQUIPTRIBE.E_GAIN);  
            }
        }
    }
}
