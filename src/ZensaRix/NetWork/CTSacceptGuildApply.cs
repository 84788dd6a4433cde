/*
 * Builds the backend.guildHandler.acceptGuildApply request, sending PlayerID under the key
 * playerID, with a capital D unlike the friend requests.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSacceptGuildApply : CTSObject
	{ 
		
		private string playerID;
		
		public CTSacceptGuildApply() : base("backend.guildHandler.acceptGuildApply")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			temp.Add("playerID", playerID);
			
			return temp;
		}
		
		public string PlayerID{ get { return playerID;} set {playerID = value;} }
	}
}
