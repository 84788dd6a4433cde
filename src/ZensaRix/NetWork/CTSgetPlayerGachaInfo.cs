/*
 * Builds the parameterless backend.gachaHandler.getPlayerGachaInfo request; DeserializeObject
 * returns an empty JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetPlayerGachaInfo : CTSObject
{
public CTSgetPlayerGachaInfo() : base("backend.gachaHandler.getPlayerGachaInfo")
{
}

public override JsonObject DeserializeObject()
{
    return new JsonObject();
}
} //class
} // namespace
