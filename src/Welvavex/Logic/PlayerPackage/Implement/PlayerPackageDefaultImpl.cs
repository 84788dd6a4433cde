/*
 * Keeps a package's items in one list and derives views from it. An item whose equipment pos is
 * above 4 counts as treasure, otherwise as equipment. GetPlayerPackageDic rebuilds an id-keyed
 * dictionary for either kind on each call. Every stored item is expected to hold EquipData, since
 * its GetData result is cast to it throughout. The constructor ignores its argument; packageType
 * is set only through packType.
 */
using Welvavex.Logic.CoDef;
using System;
using System.Collections.Generic;
using Welvavex.Logic.UData;
using ZensaRix.Util;

namespace Welvavex.Logic.PlayerPackage.Implement
{
	public class PlayerPackageDefaultImpl:IPlayerPackage
	{
		public int packageType;
		private List<IPackageItem> itemList = new List<IPackageItem> ();

		public readonly string packageIslock = "Package is Locked!";
		public readonly string outOfWeight = "Package is OutOfWeight!";
		public readonly string packageIsFull = "Package is Full!";
		public readonly string itemOverMaxCount = "Item Count is Max!";

		public PlayerPackageDefaultImpl (EPlayerPackageType pType)
		{
		}

		public void packType (int type)
		{
			packageType = type;
		}

		public void AddItem (IPackageItem item)
		{
			for (int i = 0, length = itemList.Count; i < length; i++)
			{
                // A duplicate needs both the same id and the same kind, so id 7 at pos 2 and id 7
                // at pos 6 can both be stored, as equipment and as treasure.
                EPlayerPackageType type = GetPackType(((EquipData)itemList[i].GetData()).equip_Info.pos);
                EPlayerPackageType type1 = GetPackType(((EquipData)item.GetData()).equip_Info.pos);
                if (itemList[i].Id() == item.Id() && type == type1)
				{
                    Logger.Assert(false, "error! duplicate packageItem id = " + item.Id() + " type= " + type1);
					break;
				}
			}
			// The loop above only reports a duplicate; the item is appended in every case.
			itemList.Add (item);
		}

		public EPlayerPackageError CheckPackageCanRemove (IPackageItem item)
		{
			// Always reports eOk, whatever item is passed.
			return EPlayerPackageError.eOk;
		}

		public void RemoveItem (IPackageItem item)
		{
			if (!itemList.Contains (item))
			{
				return;
			}
			itemList.Remove (item);
		}

		/// <summary>
		/// Looks the id up in the dictionary for the data's kind and removes the stored item
		/// instance found there, not one matched by the EquipData itself.
		/// </summary>
		public void RemoveItem (EquipData itemData)
		{
			if (!GetPlayerPackageDic(GetPackType(itemData.equip_Info.pos)).ContainsKey (itemData.equipNet.id))
			{
				return;
			}

			var item = GetPlayerPackageDic(GetPackType(itemData.equip_Info.pos))[itemData.equipNet.id];
			if (null == item)
			{
				return;
			}
			itemList.Remove (item);
		}

        public EPlayerPackageType GetPackType(int pos)
        {
            EPlayerPackageType type = EPlayerPackageType.eEquipment;
            // pos 4 or below is equipment and 5 or above is treasure; for example pos 4 gives
            // eEquipment and pos 5 gives eTreasure.
            if (4 < pos)
            {
                type = EPlayerPackageType.eTreasure;
            }
            return type;
        }

		public virtual void UpdateItem (IPackageItem item)
		{
		}
        
		public void Clear ()
		{
			itemList.Clear ();
		}

		public List<IPackageItem> GetPlayerPackageList ()
		{
			// With packageType 0 a new filtered list is returned, skipping items with a positive
			// cid. Any other type returns the internal list itself, so changes to it change the
			// package.
			if (0 == packageType)
			{
				List<IPackageItem> backList = new List<IPackageItem> ();
				for (int i = 0, length = itemList.Count; i < length; ++i)
				{
					if (0 < ((EquipData)itemList [i].GetData ()).equipNet.cid)
					{
						continue;
					}
					backList.Add (itemList [i]);
				}

				return backList;
			}
			return itemList;
		}

		public Dictionary<int, IPackageItem> GetPlayerPackageDic (EPlayerPackageType type = EPlayerPackageType.eEquipment)
		{
			// Built fresh on every call, so each lookup scans the whole list. Dictionary.Add
			// throws ArgumentException if two items of the same kind share an id.
			Dictionary<int, IPackageItem> d = new Dictionary<int, IPackageItem> ();
			switch (type)
			{
			case EPlayerPackageType.eTreasure:
					for (int i = 0, length = itemList.Count; i < length; i++)
					{
						EquipData equipData = (EquipData)itemList[i].GetData();
						if (4 < equipData.equip_Info.pos)
						{
							d.Add(equipData.equipNet.id, itemList[i]);
						}
					}
					break;
				case EPlayerPackageType.eEquipment:
					for (int i = 0, length = itemList.Count; i < length; i++)
					{
						EquipData equipData = (EquipData)itemList[i].GetData();
						if (4 >= equipData.equip_Info.pos)
						{
							d.Add(equipData.equipNet.id, itemList[i]);
						}
					}
					break;
				default:
					// Any other type asserts and returns an empty dictionary.
					Logger.Assert (false, "error! invalid type=" + type);
					break;
			}
			return d;
		}
	}
}
