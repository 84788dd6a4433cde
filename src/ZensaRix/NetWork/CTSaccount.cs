/*
 * Builds the connector.registerHandler.account request from five string properties set on the
 * object. DeserializeObject copies each one into a JSON key of the same lowercase name, in a fixed
 * order. Every key is added whether or not its value was set.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSaccount : CTSObject
	{ 
		
		private string uuid;
		private string os;
		private string platform;
		private string account;
		private string password;
		
		public CTSaccount() : base("connector.registerHandler.account")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			temp.Add("uuid", uuid);
			temp.Add("os", os);
			temp.Add("platform", platform);
			temp.Add("account", account);
			temp.Add("password", password);
			
			return temp;
		}
		
		public string Uuid{ get { return uuid;} set {uuid = value;} }
		public string Os{ get { return os;} set {os = value;} }
		public string Platform{ get { return platform;} set {platform = value;} }
		public string Account{ get { return account;} set {account = value;} }
		public string Password{ get { return password;} set {password = value;} }
	}
}
