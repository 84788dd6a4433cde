/*
 * Tells flag actions whether the brain is a legion or a team; actions test only for eLegion, so
 * eNone follows the team branch.
 */
namespace Welvavex.Logic.Role.Brain.State.Action
{
	public class ActionFlagTypeParam : ActionParameterBase
	{
		public enum EType
		{
			eLegion = 1,
			eTeam = 2,
			eNone = 3,
		}

		public ActionFlagTypeParam.EType flagType = ActionFlagTypeParam.EType.eNone;

		public ActionFlagTypeParam() : base()
		{
		}
	}
}
