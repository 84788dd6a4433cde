/*
 * Builds the backend.homeHandler.giftLevelRanking request from two integers, activityID and
 * itemID, which DeserializeObject writes into a new JsonObject under those keys, each 0 unless its
 * property was set.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgiftLevelRanking : CTSObject
{
	private int activityID; //主活动标识符
	private int itemID; //子活动标识符

public CTSgiftLevelRanking() : base("backend.homeHandler.giftLevelRanking")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("activityID", activityID); //主活动标识符
    _jobject.Add("itemID", itemID); //子活动标识符
    return _jobject;
}

public int ActivityID
{
	get{return activityID;}
	set{activityID = value;}
}
public int ItemID
{
	get{return itemID;}
	set{itemID = value;}
}
} //class
} // namespace
