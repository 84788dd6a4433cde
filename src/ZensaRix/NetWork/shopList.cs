/*
 * Decodes one shop slot from a JSON object into position, item id and count, price, currency type
 * and remaining buys. Fields are read in order, so a conversion exception stops at that key:
 * earlier fields stay set, later ones stay 0.
 */
using System;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	/// <summary>
	/// One slot of a shop list.
	/// </summary>
	public class shopList
	{
		public int pos;
		public int item_id;
		public int item_num;
		public int price;
		public int money_type;
		public int leftBuy;

		/// <summary>
		/// Every key is optional: an absent key leaves its field unset.
		/// </summary>
		public static shopList Parse(JsonObject jo)
		{
			shopList o = new shopList();
			try
			{
				if (jo.ContainsKey("pos"))
				{
					o.pos = Convert.ToInt32(jo["pos"]);
				}
				if (jo.ContainsKey("item_id"))
				{
					o.item_id = Convert.ToInt32(jo["item_id"]);
				}
				if (jo.ContainsKey("item_num"))
				{
					o.item_num = Convert.ToInt32(jo["item_num"]);
				}
				if (jo.ContainsKey("price"))
				{
					o.price = Convert.ToInt32(jo["price"]);
				}
				if (jo.ContainsKey("money_type"))
				{
					o.money_type = Convert.ToInt32(jo["money_type"]);
				}
				if (jo.ContainsKey("leftBuy"))
				{
					o.leftBuy = Convert.ToInt32(jo["leftBuy"]);
				}
			}
			catch (Exception ex)
			{
				Logger.LogWarning("TOC Parse exception  " + ex.ToString());
			}
			// Always returns an object; a null jo throws inside the try, is logged, and yields a
			// slot with every field at 0.
			return o;
		}
	}
}
