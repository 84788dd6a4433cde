/*
 * Builds the backend.friendHandler.acceptEnergyAndGiveBack request, which carries a single
 * playerId field taken from the PlayerId property.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSacceptEnergyAndGiveBack : CTSObject
	{ 
		
		private string playerId;
		
		public CTSacceptEnergyAndGiveBack() : base("backend.friendHandler.acceptEnergyAndGiveBack")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			// The key is added even when PlayerId was never set.
			temp.Add("playerId", playerId);
			
			return temp;
		}
		
		public string PlayerId{ get { return playerId;} set {playerId = value;} }
	}
}
