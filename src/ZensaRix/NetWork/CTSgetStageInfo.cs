/*
 * Builds the backend.gloryHandler.getStageInfo request, whose DeserializeObject returns a new
 * JsonObject with the single integer key gloryStageID, set through GloryStageID.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetStageInfo : CTSObject
{
	private int gloryStageID; //光辉试炼id

public CTSgetStageInfo() : base("backend.gloryHandler.getStageInfo")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("gloryStageID", gloryStageID); //光辉试炼id
    return _jobject;
}

public int GloryStageID
{
	get{return gloryStageID;}
	set{gloryStageID = value;}
}
} //class
} // namespace
