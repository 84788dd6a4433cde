using SimpleJson ;

namespace ZensaRix.NetWork
{
/// <summary>
/// Asks the map handler which activity types are valid. The body is always empty.
/// </summary>
public class CTSgetValidActivityType : CTSObject
{
public CTSgetValidActivityType() : base("backend.mapHandler.getValidActivityType")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    return _jobject;
}
} //class
} // namespace
