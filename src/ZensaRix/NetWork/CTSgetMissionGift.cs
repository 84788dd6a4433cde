/*
 * Builds the backend.homeHandler.getMissionGift request; DeserializeObject returns a new
 * JsonObject containing only the integer missionID from MissionID.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetMissionGift : CTSObject
{
	private int missionID; //任务标识符

public CTSgetMissionGift() : base("backend.homeHandler.getMissionGift")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("missionID", missionID); //任务标识符
    return _jobject;
}

public int MissionID
{
	get{return missionID;}
	set{missionID = value;}
}
} //class
} // namespace
