/*
 * Pairs a hero with equipment, attribute values keyed by name, and a slot type that defaults to
 * eMax.
 */
using System.Collections.Generic;

namespace Welvavex.Logic.UData
{
	public class HeroEquipData
	{
		public RoleData heroData;
		public EquipData equipData;
		public Dictionary<string, int> attributeValue = new Dictionary<string, int>();
		public HeroWearEquipType type = HeroWearEquipType.eMax;
	}
}
