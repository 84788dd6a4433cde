/*
 * Builds, from a material's network cell, the blueprint row and four EquipData objects, all with
 * item type 2. Two are the whole equipments named in whole1 and whole2, and two are the equipment
 * each of those lists as debris1. Everything is resolved once in the constructor, and nothing here
 * refreshes it later.
 */
using UnityEngine;
using ZensaRix.Db;
using ZensaRix.Res;
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
    public class MaterialData
    {
        public cellMap matNet;
        public equipment_blueprint_info.equipment_blueprint_info_data matInfo;

        // 材料对应的两个完整装备
        public EquipData GetEquipInfo1;
        public EquipData GetEquipInfo2;

        // 材料对应两个装备的合成后碎片的共同材料
        public EquipData desEquipdata1;
        public EquipData desEquipdata2;

        public MaterialData(cellMap matnet)
        {
            this.matNet = matnet;
            // The blueprint row is looked up by the cell's id.
            this.matInfo = equipment_blueprint_info.GetDataById(matnet.id);
            // A whole id of 0 or less only asserts and leaves that field null.
            if (matInfo.whole1 > 0)
                GetEquipInfo1 = new EquipData(Formula_cs.GetEquipListByEquipInfo(equipment_info.GetDataById(matInfo.whole1)), 2);
            else
                ZensaRix.Util.Logger.Assert(false, "error matdata whole1 equip is 0");

            if (matInfo.whole2 > 0)
                GetEquipInfo2 = new EquipData(Formula_cs.GetEquipListByEquipInfo(equipment_info.GetDataById(matInfo.whole2)), 2);
            else
                ZensaRix.Util.Logger.Assert(false, "error matdata whole2 equip is 0");

            // This reads equip_Info from the object built in the whole1 step, so that step must
            // come first.
            if (GetEquipInfo1.equip_Info.debris1 > 0)
                desEquipdata1 = new EquipData(Formula_cs.GetEquipListByEquipInfo(equipment_info.GetDataById(GetEquipInfo1.equip_Info.debris1)),2);
            else
                ZensaRix.Util.Logger.Assert(false, "error desEquipdata1 debris1 is 0" + GetEquipInfo1.equip_Info.id);

            // Built from the second whole equipment's debris1.
            if (GetEquipInfo2.equip_Info.debris1 > 0)
                desEquipdata2 = new EquipData(Formula_cs.GetEquipListByEquipInfo(equipment_info.GetDataById(GetEquipInfo2.equip_Info.debris1)),2);
            else
                ZensaRix.Util.Logger.Assert(false, "error desEquipdata1 debris2 is 0" + GetEquipInfo2.equip_Info.id);
        }
    }
}
