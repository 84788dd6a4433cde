/*
 * Builds the backend.homeHandler.getDailyGift request; DeserializeObject returns a new JsonObject
 * carrying only the integer dailyID from the DailyID property.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetDailyGift : CTSObject
{
	private int dailyID; //每日礼包ID

public CTSgetDailyGift() : base("backend.homeHandler.getDailyGift")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("dailyID", dailyID); //每日礼包ID
    return _jobject;
}

public int DailyID
{
	get{return dailyID;}
	set{dailyID = value;}
}
} //class
} // namespace
