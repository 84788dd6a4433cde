/*
 * Builds the backend.homeHandler.getActivityList request, sending one integer under the key type,
 * which stays 0 unless the Type property is assigned.
 */
using System ;
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetActivityList : CTSObject
{
	private int type; //活动类型:8

public CTSgetActivityList() : base("backend.homeHandler.getActivityList")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("type", type); //活动类型:8
    return _jobject;
}

public int Type
{
	get{return type;}
	set{type = value;}
}
} //class
} // namespace
