/*
 * Builds the parameterless backend.shopHandler.getVipGiftStatus request; DeserializeObject returns
 * an empty JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetVipGiftStatus : CTSObject
{
public CTSgetVipGiftStatus() : base("backend.shopHandler.getVipGiftStatus")
{
}

public override JsonObject DeserializeObject()
{
    return new JsonObject();
}
} //class
} // namespace
