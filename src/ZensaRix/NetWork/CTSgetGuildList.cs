/*
 * Builds the parameterless backend.guildHandler.getGuildList request, serialized as an empty
 * JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetGuildList : CTSObject
{
public CTSgetGuildList() : base("backend.guildHandler.getGuildList")
{
}

public override JsonObject DeserializeObject()
{
    return new JsonObject();
}
} //class
} // namespace
