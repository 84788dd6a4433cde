/*
 * Builds the backend.homeHandler.getActivitySetting request; DeserializeObject puts the integer
 * type field, 0 by default, into a new JsonObject as its only key.
 */
using System ;
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetActivitySetting : CTSObject
{
	private int type; //0-活动设定列表，1->开服七天乐

public CTSgetActivitySetting() : base("backend.homeHandler.getActivitySetting")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("type", type); //0-活动设定列表，1->开服七天乐
    return _jobject;
}

public int Type
{
	get{return type;}
	set{type = value;}
}
} //class
} // namespace
