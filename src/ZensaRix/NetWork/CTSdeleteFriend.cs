/*
 * Builds the backend.friendHandler.deleteFriend request; DeserializeObject puts the playerId
 * string, which is null if never set, into a new JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSdeleteFriend : CTSObject
{
	private string playerId;

public CTSdeleteFriend() : base("backend.friendHandler.deleteFriend")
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
