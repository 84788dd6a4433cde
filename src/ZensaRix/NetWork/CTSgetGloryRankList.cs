/*
 * Builds the parameterless backend.gloryHandler.getGloryRankList request; DeserializeObject
 * returns an empty JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetGloryRankList : CTSObject
{
public CTSgetGloryRankList() : base("backend.gloryHandler.getGloryRankList")
{
}

public override JsonObject DeserializeObject()
{
    return new JsonObject();
}
} //class
} // namespace
