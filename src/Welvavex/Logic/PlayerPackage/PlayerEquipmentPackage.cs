/*
 * Equipment package singleton whose UpdateItem merges an incoming EquipmentItem into the package.
 * An item already stored under its id and kind is refreshed in place. A worn item, one with a
 * non-zero cid, replaces what the same card wears in the same pos. Anything else is appended.
 * GetSamePosEquip supplies the replacement candidates by filtering GetPlayerPackageList on pos.
 */
using Welvavex.Logic.PlayerPackage.Implement;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using System.Collections.Generic;
namespace Welvavex.Logic.PlayerPackage
{
	public class EquipPackageCommonDef
	{
		/// <summary>
		/// Shared equipment-package constants; nothing in this class reads them.
		/// </summary>
		public const int AllEquipPackageId = 0;
		public const int TreasureO = 4;
		public const int TreasureT = 5;
	}

	public class PlayerEquipmentPackage : PlayerPackageDefaultImpl
	{
        static PlayerEquipmentPackage instance;

		private PlayerEquipmentPackage(EPlayerPackageType pType):base(pType)
		{
		}

        public static PlayerEquipmentPackage GetInstance(EPlayerPackageType pType)
        {
            if (instance == null)
            {
                instance = new PlayerEquipmentPackage(pType);
            }
            return instance;
        }

        public static PlayerEquipmentPackage GetNewInstance(EPlayerPackageType pType)
        {
            return new PlayerEquipmentPackage(pType);
        }
		//! 重写更改某个背包对象的接口
		public override void UpdateItem (IPackageItem item)
		{
			// The base implementation is empty. A null item, or one without data, is ignored.
			base.UpdateItem (item);
			if (item == null || item.GetData () == null)
			{
				return;
			}
			// The cast throws InvalidCastException if another IPackageItem type is passed.
			EquipmentItem equipItem = (EquipmentItem)item;
			EquipData eData = (EquipData)equipItem.GetData ();
			//根据类型拿到背包中该种类型的数据，如果数据中已有该物品则刷新，否则需要查找替换卡牌身上的装备
			if (GetPlayerPackageDic (GetPackType(eData.equip_Info.pos)).ContainsKey (equipItem.Id ()))
			{
				// The stored item stays in the list and only its EquipData is swapped for the
				// incoming one.
				GetPlayerPackageDic (GetPackType(eData.equip_Info.pos)) [equipItem.Id ()].Update (eData);
				return;
			}

			// A non-zero cid marks equipment worn by a card; it replaces the item worn by the same
			// card in the same slot.
			if (eData.equipNet.cid != 0)
			{
				int type = eData.equip_Info.pos;
				List<IPackageItem> samePosEuip = GetSamePosEquip ((EequipType)type);
				//! 相应位置上还有装备，可以替换
				IPackageItem packItem = null;
				if (null != samePosEuip)
				{
					foreach (var sameItem in samePosEuip)
					{
						if (((EquipData)sameItem.GetData ()).equipNet.cid == eData.equipNet.cid)
						{
							packItem = sameItem;
							break;
						}
					}
				}
				// Remove then add puts the new item in the old one's place. For example, if card
				// cid 12 wears id 5 at pos 2, an incoming id 9 with cid 12 at pos 2 removes id 5
				// and adds id 9.
				if (null != packItem)
				{
					RemoveItem (packItem);
					AddItem (equipItem);
					return;
				}
			}
			AddItem (equipItem);
		}

		public List<IPackageItem> GetSamePosEquip (EequipType eType)
		{
			List<IPackageItem> itemList = new List<IPackageItem> ();
			// When packageType is 0, this list leaves out items with a positive cid, so worn items
			// are then not among the candidates.
			List<IPackageItem> sourceList = GetPlayerPackageList ();
			if (null == sourceList)
			{
				return null;
			}
			EquipData instance = null;
			foreach (var item in sourceList)
			{
				if (null == item)
				{
					continue;
				}
				instance = (EquipData)item.GetData ();
				if (null == instance)
				{
					continue;
				}
				// Matches on the raw pos value cast to EequipType, so every item at the same pos
				// is returned whichever card wears it.
				if (eType == (EequipType)(instance.equip_Info.pos))
				{
					itemList.Add (item);
				}
			}
			return itemList;
		}
	}
}
