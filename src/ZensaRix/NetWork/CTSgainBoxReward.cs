/*
 * Builds the backend.gloryHandler.gainBoxReward request, with DeserializeObject writing the
 * integer gloryStageID, 0 unless set, into a new JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgainBoxReward : CTSObject
{
	private int gloryStageID;

public CTSgainBoxReward() : base("backend.gloryHandler.gainBoxReward")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("gloryStageID", gloryStageID);
    return _jobject;
}

public int GloryStageID
{
	get{return gloryStageID;}
	set{gloryStageID = value;}
}
} //class
} // namespace
