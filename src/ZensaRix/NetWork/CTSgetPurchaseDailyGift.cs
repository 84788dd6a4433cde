/*
 * Builds the backend.homeHandler.getPurchaseDailyGift request, which has no fields, so
 * DeserializeObject returns a JsonObject with no keys.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetPurchaseDailyGift : CTSObject
{
public CTSgetPurchaseDailyGift() : base("backend.homeHandler.getPurchaseDailyGift")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    return _jobject;
}
} //class
} // namespace
