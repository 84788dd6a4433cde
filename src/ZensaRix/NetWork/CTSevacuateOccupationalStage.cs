/*
 * Builds the backend.mapHandler.evacuateOccupationalStage request; DeserializeObject returns a new
 * JsonObject holding only stageID, which is 0 unless StageID was set.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSevacuateOccupationalStage : CTSObject
{
	private int stageID;

public CTSevacuateOccupationalStage() : base("backend.mapHandler.evacuateOccupationalStage")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("stageID", stageID);
    return _jobject;
}

public int StageID
{
	get{return stageID;}
	set{stageID = value;}
}
} //class
} // namespace
