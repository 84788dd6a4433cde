/*
 * Builds the connector.registerHandler.bindAccount request from four strings: userid, token,
 * account and password. Each is added under its lowercase name on every call, null included, so
 * any property left unset is still present as a key.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSbindAccount : CTSObject
	{ 
		
		private string userid;
		private string token;
		private string account;
		private string password;
		
		public CTSbindAccount() : base("connector.registerHandler.bindAccount")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			temp.Add("userid", userid);
			temp.Add("token", token);
			temp.Add("account", account);
			temp.Add("password", password);
			
			return temp;
		}
		
		public string Userid{ get { return userid;} set {userid = value;} }
		public string Token{ get { return token;} set {token = value;} }
		public string Account{ get { return account;} set {account = value;} }
		public string Password{ get { return password;} set {password = value;} }
	}
}
