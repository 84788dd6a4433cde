using System.Collections.Generic;
using Welvavex.Logic.PlayerPackage;
using Welvavex.Logic.UI.Frame;
using ZensaRix.Db;
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// The player's bag as the server sends it (playerPackage at login, then the update pushes):
    /// equipment and treasures, props, equipment pieces, drawings (scrolls) and materials, and
    /// the capacity of each. Equipment sits in mEquipPackage[0], the bag, which lists only the
    /// pieces nobody wears; each hero's worn pieces are also in mEquipPackage[its card id].
    /// Counts of 0 or less remove an entry.
    /// </summary>
    public class PlayerPackageData
    {
        private static PlayerPackageData inst = null;

        public static PlayerPackageData GetInstance()
        {
            if (null == inst)
            {
                inst = new PlayerPackageData();
            }
            return inst;
        }

        public SortedList<int, PropData> proppackage = new SortedList<int, PropData>();
        public Dictionary<int, IPlayerPackage> mEquipPackage = new Dictionary<int, IPlayerPackage>();
        public List<MaterialData> MaterialPackage = new List<MaterialData>();
        public List<DrawingsData> DrawingsPackage = new List<DrawingsData>();
        public List<FragData> mfragPackage = new List<FragData>();
        /// <summary>Capacity of each package, by EPlayerPackageType.</summary>
        public int[] dPackCap = new int[(int)EPlayerPackageType.eMax];

        public PlayerPackageData()
        {
            CreateEquipmentPackage(EquipPackageCommonDef.AllEquipPackageId);
        }

        public void UpdatePackage(playerPackage pkg)
        {
            if (null == pkg)
                return;
            foreach (IPlayerPackage p in mEquipPackage.Values)
                p.Clear();
            proppackage.Clear();
            MaterialPackage.Clear();
            DrawingsPackage.Clear();
            mfragPackage.Clear();

            dPackCap[(int)EPlayerPackageType.eEquipment] = pkg.eqpt_max;
            dPackCap[(int)EPlayerPackageType.ePorp] = pkg.prop_max;
            dPackCap[(int)EPlayerPackageType.eEquipFragment] = pkg.eqpt_chip_max;
            dPackCap[(int)EPlayerPackageType.eTreasure] = pkg.treasure_max;
            dPackCap[(int)EPlayerPackageType.eDrawings] = pkg.scroll_max;
            dPackCap[(int)EPlayerPackageType.eMaterial] = pkg.material_max;

            foreach (equipment e in pkg.eqpts)
                UpdateEquipItem(e);
            foreach (equipment e in pkg.treasures)
                UpdateEquipItem(e);
            foreach (cellMap c in pkg.props)
                UpdPropItem(c);
            foreach (cellMap c in pkg.eqpt_chips)
                UpPlerFragItem(c);
            foreach (cellMap c in pkg.scrolls)
                UpdataDrawItem(c);
            foreach (cellMap c in pkg.materials)
                UpPlerMatItem(c);
        }

        /// <summary>
        /// A hero's package of worn equipment (or the bag, id 0), made once.
        /// </summary>
        public void CreateEquipmentPackage(int cardListId)
        {
            if (mEquipPackage.ContainsKey(cardListId))
                return;
            IPlayerPackage p = PlayerPackageFactory.GetANewPlayerPackage(EPlayerPackageType.eEquipment);
            p.packType(cardListId);
            mEquipPackage.Add(cardListId, p);
        }

        /// <summary>
        /// A new or changed piece: it replaces the piece with its id in the bag and in whatever
        /// hero package held it, and goes into its wearer's package (cid).
        /// </summary>
        public void UpdateEquipItem(equipment eq)
        {
            if (null == eq)
                return;
            EquipData data = Formula_cs.GetEquipDataByNetEquip(eq);
            if (null == data.equip_Info)
                return;
            foreach (IPlayerPackage p in mEquipPackage.Values)
                p.RemoveItem(data);
            mEquipPackage[EquipPackageCommonDef.AllEquipPackageId].AddItem(new EquipmentItem(data));
            if (eq.cid > 0)
            {
                CreateEquipmentPackage(eq.cid);
                mEquipPackage[eq.cid].AddItem(new EquipmentItem(data));
            }
        }

        public void UpdPropItem(cellMap prop)
        {
            if (null == prop)
                return;
            // The bag's own entry stays and takes the new cell, so a frame showing it sees the count.
            PropData old;
            if (proppackage.TryGetValue(prop.id, out old))
                old.cellMapNet = prop;
            if (0 >= prop.num)
            {
                proppackage.Remove(prop.id);
                return;
            }
            if (null == old)
                proppackage[prop.id] = new PropData(prop, EIndenti.eEquipListId);
        }

        public void UpPlerFragItem(cellMap frag)
        {
            if (null == frag)
                return;
            mfragPackage.RemoveAll(x => x.fragNet.id == frag.id);
            if (0 >= frag.num)
                return;
            FragData data = new FragData(frag, EIndenti.eEquipListId);
            data.InitPropInfoById(frag.id);
            mfragPackage.Add(data);
        }

        public void UpdataDrawItem(cellMap drawing)
        {
            if (null == drawing)
                return;
            int i = DrawingsPackage.FindIndex(x => x.drawingsNet.id == drawing.id);
            if (0 >= drawing.num)
            {
                if (i >= 0)
                    DrawingsPackage.RemoveAt(i);
                return;
            }
            if (i >= 0)
                DrawingsPackage[i].drawingsNet = drawing;
            else
                DrawingsPackage.Add(new DrawingsData(drawing));
        }

        public void UpPlerMatItem(cellMap material)
        {
            if (null == material)
                return;
            int i = MaterialPackage.FindIndex(x => x.matNet.id == material.id);
            if (0 >= material.num)
            {
                if (i >= 0)
                    MaterialPackage.RemoveAt(i);
                return;
            }
            if (i >= 0)
                MaterialPackage[i].matNet = material;
            else
                MaterialPackage.Add(new MaterialData(material));
        }

        /// <summary>
        /// Every piece the player owns, worn or not.
        /// </summary>
        private List<EquipData> AllEquip()
        {
            List<EquipData> list = new List<EquipData>();
            IPlayerPackage bag = mEquipPackage[EquipPackageCommonDef.AllEquipPackageId];
            foreach (IPackageItem item in bag.GetPlayerPackageDic(EPlayerPackageType.eEquipment).Values)
                list.Add((EquipData)item.GetData());
            foreach (IPackageItem item in bag.GetPlayerPackageDic(EPlayerPackageType.eTreasure).Values)
                list.Add((EquipData)item.GetData());
            return list;
        }

        /// <summary>
        /// The equipment table entry id as a piece (the next tier of a piece is its whole id);
        /// null when the table has no such entry.
        /// </summary>
        public EquipData GetNextData(int equipInfoId)
        {
            equipment_list.equipment_list_data list = Formula_cs.GetEquipListByEquipInfo(equipment_info.GetDataById(equipInfoId));
            return null != list ? new EquipData(list, (int)EQUIPTRIBE.E_GAIN) : null;
        }

        /// <summary>
        /// The owned pieces of equipment entry id; notWorn leaves out the worn ones (pieces that
        /// are to be used up). type eAllType takes equipment and treasures alike.
        /// </summary>
        public List<EquipData> GetEquipNumById(int id, bool notWorn = false, EquipGTypeUse type = EquipGTypeUse.eAllType)
        {
            return AllEquip().FindAll(e => e.equip_Info.id == id && (!notWorn || 0 >= e.equipNet.cid));
        }

        /// <summary>
        /// What selling the piece gives: the entry's sell value, plus its per-level value for
        /// each level above 1.
        /// </summary>
        public int GetStrengthenConsumption(EquipData data)
        {
            if (null == data || null == data.equip_Info)
                return 0;
            int level = null != data.equipNet ? data.equipNet.level : (null != data.equip_List ? data.equip_List.level : 1);
            return data.equip_Info.sell_consume + data.equip_Info.sell_consume_up * System.Math.Max(0, level - 1);
        }

        /// <summary>
        /// How much of a package's capacity is used: one per piece not worn, per prop, piece,
        /// drawing or material kind.
        /// </summary>
        public int GetCurWeight(EPlayerPackageType type)
        {
            switch (type)
            {
                case EPlayerPackageType.eEquipment:
                case EPlayerPackageType.eTreasure:
                    int count = 0;
                    foreach (IPackageItem item in mEquipPackage[EquipPackageCommonDef.AllEquipPackageId].GetPlayerPackageDic(type).Values)
                    {
                        if (0 >= ((EquipData)item.GetData()).equipNet.cid)
                            count++;
                    }
                    return count;
                case EPlayerPackageType.ePorp: return proppackage.Count;
                case EPlayerPackageType.eEquipFragment: return mfragPackage.Count;
                case EPlayerPackageType.eDrawings: return DrawingsPackage.Count;
                case EPlayerPackageType.eMaterial: return MaterialPackage.Count;
                default: return 0;
            }
        }

        /// <summary>
        /// OK, or the error of the first full package (a capacity of 0 is none sent: no limit).
        /// </summary>
        public ErrorCode GetIsAvailablePack()
        {
            if (IsFull(EPlayerPackageType.eEquipment)) return ErrorCode.EQPT_PACKAGE_FULL;
            if (IsFull(EPlayerPackageType.eTreasure)) return ErrorCode.TREA_PACKAGE_FULL;
            if (IsFull(EPlayerPackageType.eEquipFragment)) return ErrorCode.EQPT_CHIP_PACKAGE_FULL;
            if (IsFull(EPlayerPackageType.ePorp)) return ErrorCode.PROP_PACKAGE_FULL;
            return ErrorCode.OK;
        }

        private bool IsFull(EPlayerPackageType type)
        {
            int cap = dPackCap[(int)type];
            return 0 < cap && GetCurWeight(type) >= cap;
        }

        /// <summary>
        /// The pieces for slot pos: cardListId -1 any wearer, else only that wearer's (0: not
        /// worn); usable keeps only pieces nobody wears that a hero of the given level can use.
        /// </summary>
        public List<EquipData> GetSomeEquipTypeAll(EequipType pos, int cardListId, bool usable, int level)
        {
            return AllEquip().FindAll(e => e.equip_Info.pos == (int)pos
                && (-1 == cardListId || e.equipNet.cid == cardListId)
                && (!usable || (0 >= e.equipNet.cid && e.equip_Info.use_level <= level)));
        }

        /// <summary>
        /// The pieces in slot pos of a package: the bag's (pieces nobody wears) for card id 0, a
        /// hero's worn ones for its card id; withWorn takes every owned piece of the slot.
        /// </summary>
        public List<IPackageItem> GetSamePosEquip(EequipType pos, int cardListId, bool withWorn)
        {
            if (withWorn)
            {
                List<IPackageItem> all = new List<IPackageItem>();
                foreach (EquipData e in GetSomeEquipTypeAll(pos, -1, false, 0))
                    all.Add(new EquipmentItem(e));
                return all;
            }
            IPlayerPackage p;
            if (!mEquipPackage.TryGetValue(cardListId, out p))
                return new List<IPackageItem>();
            return ((PlayerEquipmentPackage)p).GetSamePosEquip(pos);
        }

        public FragData GetFragDataById(int id)
        {
            return mfragPackage.Find(x => x.fragNet.id == id);
        }

        public DrawingsData GetDrawingsDataById(int id)
        {
            return DrawingsPackage.Find(x => x.drawingsNet.id == id);
        }

        public MaterialData GetMateriaDataById(int id)
        {
            return MaterialPackage.Find(x => x.matNet.id == id);
        }

        /// <summary>
        /// For the hero's piece cur, the other owned pieces of that slot the hero can use, each
        /// with the stat changes it brings (by text alias): up when they add up to 0 or more,
        /// down otherwise. A piece another hero wears is eHeroReplace (take it from that hero,
        /// cardId), a free one eHeroWear. freeOnly leaves out the worn ones.
        /// </summary>
        public void GetRecommentEquip(EquipData cur, RoleData role, ref List<EquipRecommentData> up, ref List<EquipRecommentData> down, bool freeOnly)
        {
            up.Clear();
            down.Clear();
            if (null == cur || null == cur.equip_Info || null == role)
                return;
            foreach (EquipData e in GetSomeEquipTypeAll((EequipType)cur.equip_Info.pos, -1, false, 0))
            {
                if (e.equipNet.id == cur.equipNet.id || e.equip_Info.use_level > role.cardListData.level)
                    continue;
                if (freeOnly && 0 < e.equipNet.cid)
                    continue;
                EquipRecommentData data = new EquipRecommentData();
                data.cardId = e.equipNet.cid;
                data.equipData = e;
                data.type = 0 < e.equipNet.cid ? HeroWearEquipType.eHeroReplace : HeroWearEquipType.eHeroWear;
                int sum = StatChange(e, cur, data.attributeValue);
                (0 <= sum ? up : down).Add(data);
            }
        }

        /// <summary>
        /// For a piece, the owned heroes of a high enough level who could wear it: eReplace with
        /// the piece they wear in that slot, eWear for an empty slot; up when the stat changes add
        /// up to 0 or more, down otherwise. Its own wearer is left out.
        /// </summary>
        public void GetHeroWearEquip(EquipData equip, ref List<HeroEquipData> up, ref List<HeroEquipData> down)
        {
            up.Clear();
            down.Clear();
            if (null == equip || null == equip.equip_Info)
                return;
            foreach (RoleData role in LocalUserData.GetInstance().roleDatasDic.Values)
            {
                if (null == role || null == role.cardListData || 1 != role.cardListData.has_card)
                    continue;
                if (role.cardListData.id == equip.equipNet.cid || role.cardListData.level < equip.equip_Info.use_level)
                    continue;
                List<EquipData> worn = GetSomeEquipTypeAll((EequipType)equip.equip_Info.pos, role.cardListData.id, false, 0);
                HeroEquipData data = new HeroEquipData();
                data.heroData = role;
                data.equipData = worn.Count > 0 ? worn[0] : null;
                data.type = null != data.equipData ? HeroWearEquipType.eReplace : HeroWearEquipType.eWear;
                int sum = StatChange(equip, data.equipData, data.attributeValue);
                (0 <= sum ? up : down).Add(data);
            }
        }

        /// <summary>
        /// The stat changes of wearing piece instead of old (null: nothing worn), for the stats
        /// either of them has; returns their sum.
        /// </summary>
        private static int StatChange(EquipData piece, EquipData old, Dictionary<string, int> change)
        {
            equipment_list.equipment_list_data a = piece.equip_List;
            equipment_list.equipment_list_data b = null != old ? old.equip_List : null;
            int sum = 0;
            sum += AddChange(change, "general_life", a.hp, null != b ? b.hp : 0);
            sum += AddChange(change, "general_atk", a.ph_atk, null != b ? b.ph_atk : 0);
            sum += AddChange(change, "general_matk", a.mg_atk, null != b ? b.mg_atk : 0);
            sum += AddChange(change, "general_def", a.ph_def, null != b ? b.ph_def : 0);
            sum += AddChange(change, "general_mdef", a.mg_def, null != b ? b.mg_def : 0);
            return sum;
        }

        private static int AddChange(Dictionary<string, int> change, string alias, int now, int before)
        {
            if (0 == now && 0 == before)
                return 0;
            change[alias] = now - before;
            return now - before;
        }

        public void ShutDown()
        {
            foreach (IPlayerPackage p in mEquipPackage.Values)
                p.Clear();
            mEquipPackage.Clear();
            CreateEquipmentPackage(EquipPackageCommonDef.AllEquipPackageId);
            proppackage.Clear();
            MaterialPackage.Clear();
            DrawingsPackage.Clear();
            mfragPackage.Clear();
            dPackCap = new int[(int)EPlayerPackageType.eMax];
        }
    }
}
