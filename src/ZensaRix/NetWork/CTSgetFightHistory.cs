/*
 * Builds the parameterless backend.arenaHandler.getFightHistory request; DeserializeObject returns
 * an empty JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetFightHistory : CTSObject
{
public CTSgetFightHistory() : base("backend.arenaHandler.getFightHistory")
{
}

public override JsonObject DeserializeObject()
{
    return new JsonObject();
}
} //class
} // namespace
