/*
 * Builds the backend.homeHandler.getActivityGift request; its DeserializeObject returns a new
 * JsonObject whose single key, activityID, holds the integer set via ActivityID.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetActivityGift : CTSObject
{
	private int activityID; //活动标识符

public CTSgetActivityGift() : base("backend.homeHandler.getActivityGift")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("activityID", activityID); //活动标识符
    return _jobject;
}

public int ActivityID
{
	get{return activityID;}
	set{activityID = value;}
}
} //class
} // namespace
