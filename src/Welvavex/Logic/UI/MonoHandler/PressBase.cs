/*
 * Empty base class that PressParaHeroSkill extends.
 */
namespace Welvavex.Logic.UI.MonoHandler
{
    public class PressBase
    {
    }
}
