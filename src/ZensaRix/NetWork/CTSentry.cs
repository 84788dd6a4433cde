/*
 * Builds the connector.loginHandler.entry request, whose one integer serverid is written by
 * DeserializeObject into a new JsonObject; if unset, it sends 0.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSentry : CTSObject
{
	private int serverid;

public CTSentry() : base("connector.loginHandler.entry")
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
