/*
 * Wraps one EquipData as a package item whose id is the equipment's network id. Weight, count and
 * max count are each fixed at 1, so every piece of equipment is a separate item. Add and Remove
 * only change a private counter.
 */
using Welvavex.Logic.PlayerPackage.Implement;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.UData;
using ZensaRix.Db;
using ZensaRix.Res;
using ZensaRix.Util;
namespace Welvavex.Logic.PlayerPackage
{
	public class EquipmentItem:PackageItemDefaultImpl
	{
		int count = 0;
		EquipData item;

		public EquipmentItem (EquipData equip) : base (equip)
		{
			this.item = equip;
		}

		public override void Add ()
		{
			count++;
		}

		public override void Remove ()
		{
			count--;
		}

		public override void Update (object obj)
		{
			// The cast throws InvalidCastException for a non-EquipData object. A null argument
			// passes the cast and returns with the stored data unchanged.
			EquipData instance = (EquipData)obj;
			if (null == instance)
			{
				return;
			}

			item = instance;
		}

		public override int Id ()
		{
			return item.equipNet.id;
		}

		public override float GetItemWeight ()
		{
			return 1f;
		}

		public override float GetItemCount ()
		{
			return 1f;
		}

		public override float GetItemMaxCount ()
		{
			return 1f;
		}

		public override object GetData ()
		{
			return item;
		}
	}
}
