using SimpleJson ;

namespace ZensaRix.NetWork
{
/// <summary>
/// Fetches the player's gacha state. The body is always empty.
/// </summary>
public class CTSgetPlayerGachaInfo : CTSObject
{
public CTSgetPlayerGachaInfo() : base("backend.gachaHandler.getPlayerGachaInfo")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    return _jobject;
}
} //class
} // namespace
