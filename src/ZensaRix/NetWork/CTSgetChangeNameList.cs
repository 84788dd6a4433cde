/*
 * Builds the parameterless backend.homeHandler.getChangeNameList request; DeserializeObject
 * returns an empty JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetChangeNameList : CTSObject
{
public CTSgetChangeNameList() : base("backend.homeHandler.getChangeNameList")
{
}

public override JsonObject DeserializeObject()
{
    return new JsonObject();
}
} //class
} // namespace
