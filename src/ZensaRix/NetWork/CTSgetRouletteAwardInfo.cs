/*
 * Builds the backend.rouletteHandler.getRouletteAwardInfo request; DeserializeObject returns a new
 * JsonObject whose only key is the integer rid.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetRouletteAwardInfo : CTSObject
{
	private int rid;

public CTSgetRouletteAwardInfo() : base("backend.rouletteHandler.getRouletteAwardInfo")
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
