/*
 * Builds the package object the factory returns for eTreasure, either as one lazily created shared
 * object or as a fresh object per call. The private constructor routes all creation through these
 * two methods.
 */
using ZensaRix.Util;
using Welvavex.Logic.PlayerPackage.Implement;

namespace Welvavex.Logic.PlayerPackage
{
    public class PlayerOthersPackage : PlayerPackageDefaultImpl
    {
        static PlayerOthersPackage instance = null;

        private PlayerOthersPackage(EPlayerPackageType pType)
            : base(pType)
        {
        }

        public static PlayerOthersPackage GetInstance(EPlayerPackageType pType)
        {
            // Only the first call's pType is used; later calls return that same object whatever
            // type they pass.
            if (instance == null)
            {
                instance = new PlayerOthersPackage(pType);
            }
            return instance;
        }

        public static PlayerOthersPackage GetNewInstance(EPlayerPackageType pType)
        {
            return new PlayerOthersPackage(pType);
        }
    }
}
