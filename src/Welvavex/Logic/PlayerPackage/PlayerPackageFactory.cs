/*
 * Maps a package type to its package object: GetPlayerPackage returns the shared object for each
 * class, and GetANewPlayerPackage returns a new one. Both switches cover the same three types,
 * eEquipment, eEquipFragment and eTreasure.
 */
using ZensaRix.Util;
namespace Welvavex.Logic.PlayerPackage
{
    public class PlayerPackageFactory
    {
        /// <summary>
        /// 返回一个全新对象  战役扫荡时候需要全新的包裹
        /// </summary>
        public static IPlayerPackage GetANewPlayerPackage(EPlayerPackageType pType)
        {
            switch (pType)
            {
                case EPlayerPackageType.eEquipment:
                    return PlayerEquipmentPackage.GetNewInstance(pType);

                case EPlayerPackageType.eEquipFragment:
                    return PlayerEquipFragmentPackage.GetNewInstance(pType);

                case EPlayerPackageType.eTreasure:
                    return PlayerOthersPackage.GetNewInstance(pType);
            }
            // Reached for any type outside the switch; if Logger.Assert returns, callers receive
            // null and must check for it.
            Logger.Assert(false, "EPlayerPackageType : " + pType.ToString() + "Not Found!");
            return null;
        }

        public static IPlayerPackage GetPlayerPackage(EPlayerPackageType pType)
        {
            switch (pType)
            {
                case EPlayerPackageType.eEquipment:
                    return PlayerEquipmentPackage.GetInstance(pType);

                case EPlayerPackageType.eEquipFragment:
                    return PlayerEquipFragmentPackage.GetInstance(pType);

                case EPlayerPackageType.eTreasure:
                    // This is the shared object, so any state stored in it is seen by every caller
                    // that asks for eTreasure here.
                    return PlayerOthersPackage.GetInstance(pType);
            }
            Logger.Assert(false, "EPlayerPackageType : " + pType.ToString() + "Not Found!");
            return null;
        }
    }
}
