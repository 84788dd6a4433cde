/*
 * Builds the parameterless backend.homeHandler.buyGold request, serialized as an empty JSON
 * object.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSbuyGold : CTSObject
	{ 
		public CTSbuyGold() : base("backend.homeHandler.buyGold")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			return temp;
		}
	}
}
