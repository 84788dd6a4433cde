/*
 * Package subclass reached only through its two static factories, since the constructor is
 * private. GetInstance creates one shared package on its first call and then keeps returning it.
 * GetNewInstance hands out an independent package each time.
 */
using Welvavex.Logic.PlayerPackage.Implement;
using Welvavex.Logic.CoDef;

namespace Welvavex.Logic.PlayerPackage
{
    public class PlayerEquipFragmentPackage:PlayerPackageDefaultImpl
    {
        static PlayerEquipFragmentPackage instance;

        PlayerEquipFragmentPackage(EPlayerPackageType pType):base(pType)
        {
        }

        public static PlayerEquipFragmentPackage GetInstance(EPlayerPackageType pType)
        {
            if (instance == null)
            {
                instance = new PlayerEquipFragmentPackage(pType);
            }
            return instance;
        }

        public static PlayerEquipFragmentPackage GetNewInstance(EPlayerPackageType pType)
        {
            return new PlayerEquipFragmentPackage(pType);
        }
    }
}
