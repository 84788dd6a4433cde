/*
 * Builds the connector.loginHandler.getNames request, sending one integer serverid, 0 unless set,
 * as the sole key of a new JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetNames : CTSObject
{
	private int serverid;

public CTSgetNames() : base("connector.loginHandler.getNames")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("serverid", serverid);
    return _jobject;
}

public int Serverid
{
	get{return serverid;}
	set{serverid = value;}
}
} //class
} // namespace
