/*
 * Empty class with only a public parameterless constructor and no members.
 */
namespace Welvavex.Logic.PlayerPackage
{
    public class PlayerPackageCommonDef
    {
        public PlayerPackageCommonDef()
        {
        }
    }
}
