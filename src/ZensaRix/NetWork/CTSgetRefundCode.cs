/*
 * Builds the connector.loginHandler.getRefundCode request from two strings, account and token,
 * which DeserializeObject adds to a new JsonObject as they are, null included.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetRefundCode : CTSObject
{
	private string account;
	private string token;

public CTSgetRefundCode() : base("connector.loginHandler.getRefundCode")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("account", account);
    _jobject.Add("token", token);
    return _jobject;
}

public string Account
{
	get{return account;}
	set{account = value;}
}
public string Token
{
	get{return token;}
	set{token = value;}
}
} //class
} // namespace
