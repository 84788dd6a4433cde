/*
 * Builds the backend.homeHandler.getWelfareGift request, whose DeserializeObject returns a new
 * JsonObject holding only the integer questID, 0 by default.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetWelfareGift : CTSObject
{
	private int questID;

public CTSgetWelfareGift() : base("backend.homeHandler.getWelfareGift")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("questID", questID);
    return _jobject;
}

public int QuestID
{
	get{return questID;}
	set{questID = value;}
}
} //class
} // namespace
