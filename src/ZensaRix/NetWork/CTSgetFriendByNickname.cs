/*
 * Builds the backend.friendHandler.getFriendByNickname request; DeserializeObject adds the
 * playerName string to a new JsonObject without any null or empty check.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetFriendByNickname : CTSObject
{
	private string playerName; //玩家昵称

public CTSgetFriendByNickname() : base("backend.friendHandler.getFriendByNickname")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("playerName", playerName); //玩家昵称
    return _jobject;
}

public string PlayerName
{
	get{return playerName;}
	set{playerName = value;}
}
} //class
} // namespace
