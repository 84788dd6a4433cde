/*
 * Holds one app ID string and writes it under appID in a new JSON object. The string is added with
 * no empty check, so a null value still produces the key.
 */
namespace ZensaRix.NetWork
{
    public class CTSreviseAppPushID : CTSObject
    {
        private string appID;	// 极光推送的ID

        public CTSreviseAppPushID() : base("backend.homeHandler.reviseAppPushID")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("appID", this.appID);

            return body;
        }


		// 极光推送的ID
		public string AppID {
			set{ this.appID = value; }
			get{ return this.appID; }
		}

    }
}
