/*
 * Builds the parameterless backend.gachaHandler.gachaGotCardList request; DeserializeObject
 * returns an empty JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgachaGotCardList : CTSObject
{
public CTSgachaGotCardList() : base("backend.gachaHandler.gachaGotCardList")
{
}

public override JsonObject DeserializeObject()
{
    return new JsonObject();
}
} //class
} // namespace
