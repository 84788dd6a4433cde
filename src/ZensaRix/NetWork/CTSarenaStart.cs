/*
 * Builds the backend.arenaHandler.arenaStart request; its only field is targetID, a string added
 * even when null.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSarenaStart : CTSObject
	{ 
		
		private string targetID;
		
		public CTSarenaStart() : base("backend.arenaHandler.arenaStart")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			temp.Add("targetID", targetID);
			
			return temp;
		}
		
		public string TargetID{ get { return targetID;} set {targetID = value;} }
	}
}
