/*
 * Builds the parameterless backend.equipmentHandler.extendEqptPackage request; DeserializeObject
 * returns an empty JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSextendEqptPackage : CTSObject
{
public CTSextendEqptPackage() : base("backend.equipmentHandler.extendEqptPackage")
{
}

public override JsonObject DeserializeObject()
{
    return new JsonObject();
}
} //class
} // namespace
