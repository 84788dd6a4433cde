/*
 * Builds the connector.initHandler.checkVer request from five fields set through properties.
 * DeserializeObject writes them into a fresh JsonObject on every call, so the properties must be
 * set before it runs.
 */
using System ;
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTScheckVer : CTSObject
{
	private string os; //安卓 - android, 苹果 - ios
	private string platform; //首月影卡 - gashapon
	private string resourceVer; //资源版本
	private string appVer; //客户端版本
	private int firstInstallation; //1 - 是

public CTScheckVer() : base("connector.initHandler.checkVer")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("os", os); //安卓 - android, 苹果 - ios
    _jobject.Add("platform", platform); //首月影卡 - gashapon
    // resourceVer and appVer are left out of the payload when null or empty, while os and platform
    // are added unconditionally, even when null.
    if (!String.IsNullOrEmpty(resourceVer))
    {
        _jobject.Add("resourceVer", resourceVer); //资源版本
    }
    if (!String.IsNullOrEmpty(appVer))
    {
        _jobject.Add("appVer", appVer); //客户端版本
    }
    // firstInstallation is sent as 0 when never set.
    _jobject.Add("firstInstallation", firstInstallation); //1 - 是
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
public string ResourceVer
{
	get{return resourceVer;}
	set{resourceVer = value;}
}
public string AppVer
{
	get{return appVer;}
	set{appVer = value;}
}
public int FirstInstallation
{
	get{return firstInstallation;}
	set{firstInstallation = value;}
}
} //class
} // namespace
