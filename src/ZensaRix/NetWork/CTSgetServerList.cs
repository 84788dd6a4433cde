/*
 * Builds the connector.loginHandler.getServerList request; DeserializeObject copies the os and
 * platform strings into a new JsonObject without checking either for null or empty.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetServerList : CTSObject
{
	private string os;
	private string platform;

public CTSgetServerList() : base("connector.loginHandler.getServerList")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("os", os);
    _jobject.Add("platform", platform);
    return _jobject;
}

public string Os
{
	get{return os;}
	set{os = value;}
}
public string Platform
{
	get{return platform;}
	set{platform = value;}
}
} //class
} // namespace
