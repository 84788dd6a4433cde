/*
 * Builds the parameterless backend.mapHandler.getValidActivityType request; DeserializeObject
 * returns an empty JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetValidActivityType : CTSObject
{
public CTSgetValidActivityType() : base("backend.mapHandler.getValidActivityType")
{
}

public override JsonObject DeserializeObject()
{
    return new JsonObject();
}
} //class
} // namespace
