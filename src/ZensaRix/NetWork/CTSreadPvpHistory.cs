/*
 * Holds one record ID under the mail handler name. It writes the ID under the key id, and an unset
 * ID is sent as 0.
 */
namespace ZensaRix.NetWork
{
    public class CTSreadPvpHistory : CTSObject
    {
        private int id;	// pvp记录的id

        public CTSreadPvpHistory() : base("backend.mailHandler.readPvpHistory")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("id", this.id);

            return body;
        }


		// pvp记录的id
		public int Id {
			set{ this.id = value; }
			get{ return this.id; }
		}

    }
}
