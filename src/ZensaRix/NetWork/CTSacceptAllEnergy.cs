/*
 * Builds the request for backend.friendHandler.acceptAllEnergy, whose payload is an empty JSON
 * object.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSacceptAllEnergy : CTSObject
	{ 
		public CTSacceptAllEnergy() : base("backend.friendHandler.acceptAllEnergy")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			return new JsonObject();
		}
	}
}
