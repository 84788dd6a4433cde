/*
 * Builds the backend.guildHandler.getGuildDetail request; DeserializeObject writes the integer
 * guildID, 0 unless assigned, into a new JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetGuildDetail : CTSObject
{
	private int guildID;

public CTSgetGuildDetail() : base("backend.guildHandler.getGuildDetail")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("guildID", guildID);
    return _jobject;
}

public int GuildID
{
	get{return guildID;}
	set{guildID = value;}
}
} //class
} // namespace
