/*
 * Builds the backend.friendHandler.giftEnergy request; DeserializeObject places the playerId
 * string in a new JsonObject unchecked, and it is null if never set.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgiftEnergy : CTSObject
{
	private string playerId;

public CTSgiftEnergy() : base("backend.friendHandler.giftEnergy")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("playerId", playerId);
    return _jobject;
}

public string PlayerId
{
	get{return playerId;}
	set{playerId = value;}
}
} //class
} // namespace
