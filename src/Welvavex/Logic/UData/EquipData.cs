/*
 * Wraps one piece of equipment and provides its stats, costs and set data. An instance starts from
 * either a table row (equipment_list data) or a network equipment record. Fresh fills in whichever
 * of the two is missing and reloads the matching equipment_info row, so methods that read
 * equipNet, equip_List or equip_Info need those fields set first. GetProStrAndValue picks up to
 * three non-zero stats from the list row by reflection. GerProValueUp then reads the growth value
 * for each of those names from the info row.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System;
using ZensaRix.Db;
using ZensaRix.NetWork;
using ZensaRix.Util;
using Welvavex.Logic.PlayerPackage;
using ZensaRix.Res;

namespace Welvavex.Logic.UData
{
    public class EquipData
    {
        public equipment equipNet;
        public equipment_list.equipment_list_data equip_List;
        public equipment_info.equipment_info_data equip_Info;
        public int itemType;

        /// <summary>
        /// Maps a stat field name to the key appended to proStrs; each entry maps a name to itself.
        /// </summary>
        Dictionary<string, string> fieldToLang;

        /// <summary>
        /// Stat fields in the order GetProStrAndValue reads them; this order decides which three
        /// stats are kept when more than three are non-zero.
        /// </summary>
        List<string> fieldNames;

        /// <summary>
        /// Limit on how many stats one GetProStrAndValue call adds.
        /// </summary>
        int MaxProCount = 3;

        public EquipData(equipment_list.equipment_list_data aEquipList, int itemtype)
        {
            this.equip_List = aEquipList;
            // equip_Info is resolved from the list row's id, while equipNet stays null until Fresh
            // derives it.
            this.equip_Info = equipment_info.GetDataById(aEquipList.id);

            this.itemType = itemtype;

            this.equipNet = null;

            AddAttrValue();
        }

        /// <summary>
        /// Only equipNet is set here; equip_List and equip_Info stay null until Fresh is called.
        /// </summary>
        public EquipData(ZensaRix.NetWork.equipment aEquip, int itemtype)
        {
            this.equipNet = aEquip;

            this.itemType = itemtype;

            this.equip_List = null;

            AddAttrValue();
        }

        /// <summary>
        /// Each constructor calls this, so every instance has the field list and name map before
        /// GetProStrAndValue runs.
        /// </summary>
        private void AddAttrValue()
        {
            fieldNames = new List<string>();

            fieldNames.Add("ph_atk");
            fieldNames.Add("mg_atk");
            fieldNames.Add("ph_def");
            fieldNames.Add("mg_def");
            fieldNames.Add("hp");
            fieldNames.Add("ph_atk_enhance");
            fieldNames.Add("mg_atk_enhance");
            fieldNames.Add("ph_def_enhance");
            fieldNames.Add("mg_def_enhance");
            fieldNames.Add("hp_enhance");
            fieldNames.Add("skill_enhance");

            fieldToLang = new Dictionary<string, string>();

            fieldToLang.Add("ph_atk", "ph_atk");
            fieldToLang.Add("mg_atk", "mg_atk");
            fieldToLang.Add("ph_def", "ph_def");
            fieldToLang.Add("mg_def", "mg_def");
            fieldToLang.Add("hp", "hp");
            fieldToLang.Add("ph_atk_enhance", "ph_atk_enhance");
            fieldToLang.Add("mg_atk_enhance", "mg_atk_enhance");
            fieldToLang.Add("ph_def_enhance", "ph_def_enhance");
            fieldToLang.Add("mg_def_enhance", "mg_def_enhance");
            fieldToLang.Add("hp_enhance", "hp_enhance");
            fieldToLang.Add("skill_enhance", "skill_enhance");
        }

        public void Fresh()
        {
            if (this.equipNet != null)
            {
                // A network record takes priority, so the list row is derived again from it even
                // when one is already set.
                this.equip_List = Formula_cs.GetEquipListByNetEquip(this.equipNet);
            }
            else if (this.equip_List != null)
            {
                this.equipNet = Formula_cs.GetNetEquip(this.equip_List);
            }

            // This runs after either branch, so equip_List must be set by this point.
            this.equip_Info = Formula_cs.GetEquipInfoById(this.equip_List.id);
        }

        public int GetConsume()
        {
            // Maps the next refine level to its cost column: refine 0 reads consume_lv1 and refine
            // 2 reads consume_lv3, while refine 3 or a negative value asserts and returns 0.
            switch (this.equipNet.refine + 1)
            {
                case 1:
                    return this.equip_Info.consume_lv1;
                case 2:
                    return this.equip_Info.consume_lv2;
                case 3:
                    return this.equip_Info.consume_lv3;
                default:
                    Logger.Assert(false, "equipNet.refine invalid para+" + this.equipNet.refine);
                    return 0;
            }
        }

        public int GetSellConsume()
        {
            return 1;
        }

        public int GetNextLvMaxExp()
        {
            // The next threshold is the current level plus one, e.g. level 4 gives 5.
            return this.equipNet.level + 1;
        }

        public List<equipment_info.equipment_info_data> GetEquipmentBySetId()
        {
            // Fetches every equipment_info row whose set_id equals this item's set_id.
            List<equipment_info.equipment_info_data> set = equipment_info.GetDataByQuery(new string[]{"set_id"},
                new string[] { "=" }, new string[] { this.equip_Info.set_id.ToString() });
            if (set == null)
            {
                Logger.Assert(false, "Error:  equipment_info.equipment_info_data list is null. query:set_id=" + this.equip_Info.set_id.ToString());
                return null;
            }
            return set;
        }
        /// <summary>
        /// 获取当前拥有的所有装备
        /// </summary>
        /// <returns></returns>
        public List<EquipData> GetAllEquipData()
        {
            List<EquipData> uEquips = new List<EquipData>();
            // Only the first equipment package is scanned, and a null package or an empty list
            // returns null rather than an empty list.
            IPlayerPackage equipPackage = LocalUserData.GetInstance().mPlayerPackageData.mEquipPackage[0];
            if (equipPackage == null) return null;
            List<IPackageItem> package = equipPackage.GetPlayerPackageList();
            if (package == null || 0 >= package.Count) return null;
            IPackageItem iPackItem = null;
            for (int type = 0, max = package.Count; type < max; type++)
            {
                iPackItem = package[type];
                if (iPackItem == null) continue;
                // Each package item is expected to hold an EquipData, and the pos test then drops
                // items with pos above 4.
                EquipData equipData = (EquipData)iPackItem.GetData();
                if (4 < equipData.equip_Info.pos) continue;//大于4的是宝物
                uEquips.Add(equipData);
            }
            return uEquips;
        }

        /// <summary>
        /// For each name in proStrs, reads the field named name + "_up" from the info row and
        /// appends it to proValueUp, so the values line up by index with the names from
        /// GetProStrAndValue.
        /// </summary>
        public void GerProValueUp(ref List<float> proValueUp,List<string> proStrs)
        {
            for (int i = 0,max = proStrs.Count;i<max;i++)
            {
                FieldInfo info = this.equip_Info.GetType().GetField(proStrs[i] + "_up");
                float value = 0;
                if (info.FieldType.Equals(typeof(int)))
                {
                    value = Convert.ToSingle(info.GetValue(this.equip_Info));
                }
                else
                {
                    value = Convert.ToSingle(info.GetValue(this.equip_Info));
                }
                proValueUp.Add(value);
            }
        }

        public void GetProStrAndValue(ref List<string> proStrs, ref List<float> proValue)
        {
            int maskProCount = 0;
            for (int i = 0,max = fieldNames.Count; i < max; i++)
            {
                string fieldName =  fieldNames[i];
                // Reads the stat from the list row by reflection, and both int and other numeric
                // fields go through Convert.ToSingle.
                FieldInfo info = this.equip_List.GetType().GetField(fieldName);
                float value = 0;
                if (info.FieldType.Equals(typeof(int)))
                {
                    value = Convert.ToSingle(info.GetValue(this.equip_List));
                }else
                {
                    value = Convert.ToSingle(info.GetValue(this.equip_List));
                }
                // Zero stats and names already in proStrs are skipped, because proStrs may arrive
                // non-empty from an earlier call.
                if (value == 0) continue;
                if (proStrs.Contains(fieldName)) continue;
                if (!fieldToLang.ContainsKey(fieldName))
                {
                    Logger.Assert(false, "field Name not found in field To Lang Dic : fieldNmae :" + fieldName);
                    continue;
                }
                proStrs.Add(this.fieldToLang[fieldName]);
                proValue.Add(value);
                // Counts only stats added in this call. Example: ph_atk 10, mg_atk 0, ph_def 5,
                // mg_def 0, hp 20 and ph_atk_enhance 3 add ph_atk, ph_def and hp, then stop before
                // ph_atk_enhance.
                maskProCount++;
                if (maskProCount >= this.MaxProCount)
                {
                    break;
                }
            }
        }

        public equipment_set_info.equipment_set_info_data GetEquipSetInfoByNum(int num ,int setid = 0)
        {
            // A setid of 0 means this item's own set.
            if (setid == 0)
            {
                setid = equip_Info.set_id;
            }
            List<equipment_set_info.equipment_set_info_data> equipSetInfos =
                ZensaRix.Db.equipment_set_info.GetDataByQuery(new string[] { "set_id", "num" }, new string[] { "=", "=" }, new string[] { setid.ToString(),num.ToString() });
            if (equipSetInfos == null || 0 >= equipSetInfos.Count)
            {
                Logger.Assert(false, string.Format("Error: equipment_set_info.equipment_set_info_data data is null,set_id={0},num={1}",setid.ToString(),num.ToString()));
                return null;
            }
            // Only the first row matching both set_id and num is returned.
            return equipSetInfos[0];
        }

    }
}
