/*
 * Builds the parameterless backend.mapHandler.buyPvpTimes request, sending an empty JSON object.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSbuyPvpTimes : CTSObject
	{ 
		public CTSbuyPvpTimes() : base("backend.mapHandler.buyPvpTimes")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			return temp;
		}
	}
}
