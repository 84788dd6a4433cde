namespace Welvavex.Logic.Formation{
	/// <summary>
	/// Entry point for callers that need the formation manager without naming its type.
	/// </summary>
	public class IFormationFactory{

		public IFormationFactory ()
		{

		}

		/// <summary>
		/// Gets the formation instance.
		/// </summary>
		/// <returns>The formation instance.</returns>
		public static IFormation GetFormationInstance()
		{
			// Returns the shared manager instance, not a new object per call.
			return Mgr.FormationMgr.GetInstance();
		}
	}
}
