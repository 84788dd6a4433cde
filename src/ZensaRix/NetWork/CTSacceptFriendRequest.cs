/*
 * Builds the backend.friendHandler.acceptFriendRequest request; DeserializeObject writes the
 * PlayerId property under the key playerId.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSacceptFriendRequest : CTSObject
	{ 
		
		private string playerId;
		
		public CTSacceptFriendRequest() : base("backend.friendHandler.acceptFriendRequest")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			// Added unconditionally, even if PlayerId is null.
			temp.Add("playerId", playerId);
			
			return temp;
		}
		
		public string PlayerId{ get { return playerId;} set {playerId = value;} }
	}
}
