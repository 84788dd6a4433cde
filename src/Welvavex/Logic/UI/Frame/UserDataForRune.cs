/*
 * Grid cell data hashed by the info id of its rune.
 */
namespace Welvavex.Logic.UI.Frame
{
	using Welvavex.Logic.UData;

	public class UserDataForRune : GridContentUserData
	{
		public RuneListData runeData;

		public override int GetHashCode()
		{
			return this.runeData.runeInfoData.id;
		}
	}
}
