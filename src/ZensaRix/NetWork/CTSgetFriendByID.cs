/*
 * Builds the backend.friendHandler.getFriendByID request, sending the string userId as its only
 * key; nothing checks it, so it is added even when null.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetFriendByID : CTSObject
{
	private string userId; //玩家ID

public CTSgetFriendByID() : base("backend.friendHandler.getFriendByID")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("userId", userId); //玩家ID
    return _jobject;
}

public string UserId
{
	get{return userId;}
	set{userId = value;}
}
} //class
} // namespace
