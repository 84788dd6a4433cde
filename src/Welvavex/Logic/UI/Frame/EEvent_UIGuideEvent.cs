namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// EventSystem events the newbie guide listens for, sent under the member's name.
	/// </summary>
	public enum EEvent_UIGuideEvent
	{
		NewbieGachaEnd,
	}
}
