/*
 * Builds the backend.arenaHandler.getTargetInfo request; DeserializeObject puts the string
 * targetID into a new JsonObject without a null check.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetTargetInfo : CTSObject
{
	private string targetID;

public CTSgetTargetInfo() : base("backend.arenaHandler.getTargetInfo")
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
