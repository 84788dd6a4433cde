/*
 * Builds the backend.guildHandler.createGuild request, with DeserializeObject placing the guild
 * name string and the integer icon into a new JsonObject under guildName and guildIcon.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTScreateGuild : CTSObject
{
	private string guildName; //工会名称
	private int guildIcon; //工会图标，备用

public CTScreateGuild() : base("backend.guildHandler.createGuild")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("guildName", guildName); //工会名称
    _jobject.Add("guildIcon", guildIcon); //工会图标，备用
    return _jobject;
}

public string GuildName
{
	get{return guildName;}
	set{guildName = value;}
}
public int GuildIcon
{
	get{return guildIcon;}
	set{guildIcon = value;}
}
} //class
} // namespace
