/*
 * Builds the backend.homeHandler.buyOpenServerFoundation request, which has no fields and so
 * serializes to an empty JSON object.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSbuyOpenServerFoundation : CTSObject
	{ 
		public CTSbuyOpenServerFoundation() : base("backend.homeHandler.buyOpenServerFoundation")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			return temp;
		}
	}
}
