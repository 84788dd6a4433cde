/*
 * Builds the parameterless backend.mailHandler.getMail request, serialized as an empty JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetMail : CTSObject
{
public CTSgetMail() : base("backend.mailHandler.getMail")
{
}

public override JsonObject DeserializeObject()
{
    return new JsonObject();
}
} //class
} // namespace
