using SimpleJson ;

namespace ZensaRix.NetWork
{
/// <summary>
/// Fetches the arena rank list. The body is always empty.
/// </summary>
public class CTSgetRankList : CTSObject
{
public CTSgetRankList() : base("backend.arenaHandler.getRankList")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    return _jobject;
}
} //class
} // namespace
