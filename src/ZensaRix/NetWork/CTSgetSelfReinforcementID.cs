/*
 * Builds the parameterless backend.friendHandler.getSelfReinforcementID request; DeserializeObject
 * returns an empty JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetSelfReinforcementID : CTSObject
{
public CTSgetSelfReinforcementID() : base("backend.friendHandler.getSelfReinforcementID")
{
}

public override JsonObject DeserializeObject()
{
    return new JsonObject();
}
} //class
} // namespace
