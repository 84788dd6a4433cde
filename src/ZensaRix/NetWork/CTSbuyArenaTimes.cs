/*
 * Builds the backend.arenaHandler.buyArenaTimes request, which needs no parameters and so sends an
 * empty JSON object.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSbuyArenaTimes : CTSObject
	{ 
		public CTSbuyArenaTimes() : base("backend.arenaHandler.buyArenaTimes")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			return temp;
		}
	}
}
