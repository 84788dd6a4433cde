/*
 * Builds the parameterless backend.gloryHandler.getPlayerGloryInfo request; DeserializeObject
 * returns an empty JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetPlayerGloryInfo : CTSObject
{
public CTSgetPlayerGloryInfo() : base("backend.gloryHandler.getPlayerGloryInfo")
{
}

public override JsonObject DeserializeObject()
{
    return new JsonObject();
}
} //class
} // namespace
