/*
 * Package subclass with a lazily created shared instance. GetInstance builds it on the first call
 * with that call's pType and returns it afterwards whatever type later calls pass, while
 * GetNewInstance always makes a separate package.
 */
using Welvavex.Logic.PlayerPackage.Implement;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.PlayerPackage
{
	public class PlayerEquipFragmentAllPackage:PlayerPackageDefaultImpl
	{
		static PlayerEquipFragmentAllPackage instance;

		PlayerEquipFragmentAllPackage (EPlayerPackageType pType) : base (pType)
		{
		}

		public static PlayerEquipFragmentAllPackage GetInstance (EPlayerPackageType pType)
		{
			if (instance == null)
			{
				instance = new PlayerEquipFragmentAllPackage (pType);
			}
			return instance;
		}

		public static PlayerEquipFragmentAllPackage GetNewInstance (EPlayerPackageType pType)
		{
			return new PlayerEquipFragmentAllPackage (pType);
		}
	}
}
