/*
 * Builds the parameterless backend.gachaHandler.gacha4 request, serialized as an empty JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgacha4 : CTSObject
{
public CTSgacha4() : base("backend.gachaHandler.gacha4")
{
}

public override JsonObject DeserializeObject()
{
    return new JsonObject();
}
} //class
} // namespace
