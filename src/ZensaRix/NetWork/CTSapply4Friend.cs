/*
 * Builds the backend.friendHandler.apply4Friend request, whose JSON body holds only playerId,
 * taken from the PlayerId property.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSapply4Friend : CTSObject
	{ 
		
		private string playerId;
		
		public CTSapply4Friend() : base("backend.friendHandler.apply4Friend")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			temp.Add("playerId", playerId);
			
			return temp;
		}
		
		public string PlayerId{ get { return playerId;} set {playerId = value;} }
	}
}
