/*
 * Which system is using a card: none, formation, or skill.
 */
namespace Welvavex.Logic.UData
{
    public enum ECardUserBy
    {
		eNone = 0,
        eByFormation = 1,
        eBySkill,
    }
}
