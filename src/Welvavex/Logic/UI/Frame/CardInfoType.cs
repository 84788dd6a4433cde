namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// TabFrameBaseImpl.FrameType of a hero card that the player does not own, seen from the tower
	/// (2) and as a preview (3): its level and skills are not raised.
	/// </summary>
	public static class CardInfoType
	{
		public const int eTower = 2;
		public const int eTowerPreview = 3;
	}
}
