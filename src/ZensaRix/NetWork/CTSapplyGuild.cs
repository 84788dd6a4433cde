/*
 * Builds the backend.guildHandler.applyGuild request; the body holds guildID as an integer, which
 * is 0 if GuildID was never set.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSapplyGuild : CTSObject
	{ 
		
		private int guildID;
		
		public CTSapplyGuild() : base("backend.guildHandler.applyGuild")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			temp.Add("guildID", guildID);
			
			return temp;
		}
		
		public int GuildID{ get { return guildID;} set {guildID = value;} }
	}
}
