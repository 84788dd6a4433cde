/*
 * Builds the backend.mapHandler.getMapReward request from three integers set through properties.
 * DeserializeObject writes mapID, difficult and boxIndex into a new JsonObject in that order, each
 * 0 if never assigned.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetMapReward : CTSObject
{
	private int mapID;
	private int difficult; //难度
	private int boxIndex; //节点

public CTSgetMapReward() : base("backend.mapHandler.getMapReward")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("mapID", mapID);
    _jobject.Add("difficult", difficult); //难度
    _jobject.Add("boxIndex", boxIndex); //节点
    return _jobject;
}

public int MapID
{
	get{return mapID;}
	set{mapID = value;}
}
public int Difficult
{
	get{return difficult;}
	set{difficult = value;}
}
public int BoxIndex
{
	get{return boxIndex;}
	set{boxIndex = value;}
}
} //class
} // namespace
