/*
 * Builds the backend.mapHandler.gatherStage request from three integers, mapID, stageID and
 * quantity, which DeserializeObject copies on every call into a new JsonObject under the same key
 * names.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgatherStage : CTSObject
{
	private int mapID;
	private int stageID;
	private int quantity; //采集关卡数量

public CTSgatherStage() : base("backend.mapHandler.gatherStage")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("mapID", mapID);
    _jobject.Add("stageID", stageID);
    _jobject.Add("quantity", quantity); //采集关卡数量
    return _jobject;
}

public int MapID
{
	get{return mapID;}
	set{mapID = value;}
}
public int StageID
{
	get{return stageID;}
	set{stageID = value;}
}
public int Quantity
{
	get{return quantity;}
	set{quantity = value;}
}
} //class
} // namespace
