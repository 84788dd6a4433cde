/*
 * Builds the backend.rouletteHandler.getPlayerRouletteInfo request; DeserializeObject writes the
 * integer rid field into a new JsonObject as its only key.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetPlayerRouletteInfo : CTSObject
{
	private int rid;

public CTSgetPlayerRouletteInfo() : base("backend.rouletteHandler.getPlayerRouletteInfo")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("rid", rid);
    return _jobject;
}

public int Rid
{
	get{return rid;}
	set{rid = value;}
}
} //class
} // namespace
