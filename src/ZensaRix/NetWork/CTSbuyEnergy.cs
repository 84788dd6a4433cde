/*
 * Builds the parameterless backend.homeHandler.buyEnergy request; its body is an empty JSON
 * object.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSbuyEnergy : CTSObject
	{ 
		public CTSbuyEnergy() : base("backend.homeHandler.buyEnergy")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			return temp;
		}
	}
}
