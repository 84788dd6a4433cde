namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// The battle speed icon: index 0 shows nothing, 1 the double speed stamp.
	/// </summary>
	public enum ESpeedupStample
	{
		eNothingDo = 0,
		eDuble = 1,
	}
}
