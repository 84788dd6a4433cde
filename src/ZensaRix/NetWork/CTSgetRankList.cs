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
    return new JsonObject();
}
} //class
} // namespace
