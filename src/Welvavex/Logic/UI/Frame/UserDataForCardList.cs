/*
 * Grid cell data hashed by its role's card id, or -1 when no role is set.
 */
namespace Welvavex.Logic.UI.Frame
{
	using Welvavex.Logic.UData;

	public class UserDataForCardList : GridContentUserData
	{
		public RoleData roleData;

		public int page;

		public override int GetHashCode()
		{
			if (this.roleData == null)
			{
				return -1;
			}
			return this.roleData.cardListData.card_id;
		}
	}
}
