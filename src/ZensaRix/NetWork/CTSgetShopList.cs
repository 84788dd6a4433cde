/*
 * Builds the backend.shopHandler.getShopList request; DeserializeObject writes the integers type
 * and refresh into a new JsonObject, both 0 when their properties are never assigned.
 */
using System ;
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetShopList : CTSObject
{
	private int type;
	private int refresh;

public CTSgetShopList() : base("backend.shopHandler.getShopList")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("type", type);
    _jobject.Add("refresh", refresh);
    return _jobject;
}

public int Type
{
	get{return type;}
	set{type = value;}
}
public int Refresh
{
	get{return refresh;}
	set{refresh = value;}
}
} //class
} // namespace
