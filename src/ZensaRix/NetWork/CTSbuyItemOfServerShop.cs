/*
 * Builds the backend.shopHandler.buyItemOfServerShop request with the integers type, pos and
 * item_id. Unlike buyItem it carries no count, and its item key is item_id rather than id.
 */
using System;
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSbuyItemOfServerShop : CTSObject
	{ 
		
		private int type;
		private int pos;
		private int item_id;
		
		public CTSbuyItemOfServerShop() : base("backend.shopHandler.buyItemOfServerShop")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			temp.Add("type", type);
			temp.Add("pos", pos);
			temp.Add("item_id", item_id);
			
			return temp;
		}
		
		public int Type{ get { return type;} set {type = value;} }
		public int Pos{ get { return pos;} set {pos = value;} }
		public int Item_id{ get { return item_id;} set {item_id = value;} }
	}
}
