/*
 * Holds one player ID string under the key playerID. The string is added without an empty check,
 * so a null value still produces the key.
 */
namespace ZensaRix.NetWork
{
    public class CTSrejectGuildApply : CTSObject
    {
        private string playerID;

        public CTSrejectGuildApply() : base("backend.guildHandler.rejectGuildApply")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("playerID", this.playerID);

            return body;
        }


		public string PlayerID {
			set{ this.playerID = value; }
			get{ return this.playerID; }
		}

    }
}
