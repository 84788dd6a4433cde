/*
 * Grid cell data whose hash code is the card id of its role data, so a null cardSoulData throws
 * when hashed.
 */
namespace Welvavex.Logic.UI.Frame
{
	using Welvavex.Logic.UData;
	using UnityEngine;

	public class CardSoulUserData : GridContentUserData
	{
		public RoleData cardSoulData;

		public GameObject go;

		public int soulNum;

		public int i;

		public override int GetHashCode()
		{
			return this.cardSoulData.cardListData.card_id;
		}
	}
}
