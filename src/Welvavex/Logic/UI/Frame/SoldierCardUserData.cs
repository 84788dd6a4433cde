/*
 * Grid cell data hashed by the id of its soldier card.
 */
namespace Welvavex.Logic.UI.Frame
{
	using Welvavex.Logic.UData;

	internal class SoldierCardUserData : GridContentUserData
	{
		public SoldierCardData soldierCardData;

		public override int GetHashCode()
		{
			return this.soldierCardData.id;
		}
	}
}
