/*
 * Builds the backend.shopHandler.getServerShopList request, sending the integer type as its only
 * JsonObject key; it is 0 unless Type is set.
 */
using System ;
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetServerShopList : CTSObject
{
	private int type;

public CTSgetServerShopList() : base("backend.shopHandler.getServerShopList")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("type", type);
    return _jobject;
}

public int Type
{
	get{return type;}
	set{type = value;}
}
} //class
} // namespace
