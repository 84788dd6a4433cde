/*
 * Builds the backend.orderHandler.applyNewOrderForSelf request from an amount and three optional
 * strings.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSapplyNewOrderForSelf : CTSObject
	{ 
		
		private string pf;
		private int amount;
		private string shopID;
		private string os;
		
		public CTSapplyNewOrderForSelf() : base("backend.orderHandler.applyNewOrderForSelf")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			// Each string key is written only when it is non-empty, while amount is always
			// written. An order with only Amount = 10 therefore yields {"amount":10}.
			if(!string.IsNullOrEmpty(pf))
			{
				temp.Add("pf", pf);
			}
			temp.Add("amount", amount);
			if(!string.IsNullOrEmpty(shopID))
			{
				temp.Add("shopID", shopID);
			}
			if(!string.IsNullOrEmpty(os))
			{
				temp.Add("os", os);
			}
			
			return temp;
		}
		
		public string Pf{ get { return pf;} set {pf = value;} }
		public int Amount{ get { return amount;} set {amount = value;} }
		public string ShopID{ get { return shopID;} set {shopID = value;} }
		public string Os{ get { return os;} set {os = value;} }
	}
}
