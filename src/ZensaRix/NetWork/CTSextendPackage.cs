/*
 * Builds the backend.equipmentHandler.extendPackage request, sending the integer packageType as
 * its only JsonObject key; it is set through PackageType and is 0 by default.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSextendPackage : CTSObject
{
	private int packageType; //背包类型

public CTSextendPackage() : base("backend.equipmentHandler.extendPackage")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("packageType", packageType); //背包类型
    return _jobject;
}

public int PackageType
{
	get{return packageType;}
	set{packageType = value;}
}
} //class
} // namespace
