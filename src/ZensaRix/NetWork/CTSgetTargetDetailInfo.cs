/*
 * Builds the backend.homeHandler.getTargetDetailInfo request, sending the string targetID as its
 * only key; it is added even when null.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetTargetDetailInfo : CTSObject
{
	private string targetID;

public CTSgetTargetDetailInfo() : base("backend.homeHandler.getTargetDetailInfo")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("targetID", targetID);
    return _jobject;
}

public string TargetID
{
	get{return targetID;}
	set{targetID = value;}
}
} //class
} // namespace
