/*
 * Grid cell data built from a card table row; its hash code is that row's card_id, and a null
 * _data throws when hashed.
 */
namespace Welvavex.Logic.UI.Frame
{
	using ZensaRix.Db;
	using Welvavex.Logic.UData;
	using UnityEngine;

	public class CardZeroSoulUserData : GridContentUserData
	{
		public all_cards_info.all_cards_info_data _data;

		public GameObject go;

		public int soulNum;

		public int page;

		public override int GetHashCode()
		{
			return this._data.card_id;
		}
	}
}
