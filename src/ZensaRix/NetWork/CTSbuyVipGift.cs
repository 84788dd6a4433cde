/*
 * Builds the backend.shopHandler.buyVipGift request; the body holds one integer, level, taken from
 * the Level property.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSbuyVipGift : CTSObject
	{ 
		
		private int level;
		
		public CTSbuyVipGift() : base("backend.shopHandler.buyVipGift")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			temp.Add("level", level);
			
			return temp;
		}
		
		public int Level{ get { return level;} set {level = value;} }
	}
}
