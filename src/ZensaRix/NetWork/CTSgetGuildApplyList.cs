/*
 * Builds the backend.guildHandler.getGuildApplyList request, sending the integer guildID, set
 * through GuildID, as the only key of a new JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetGuildApplyList : CTSObject
{
	private int guildID; //工会id

public CTSgetGuildApplyList() : base("backend.guildHandler.getGuildApplyList")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("guildID", guildID); //工会id
    return _jobject;
}

public int GuildID
{
	get{return guildID;}
	set{guildID = value;}
}
} //class
} // namespace
