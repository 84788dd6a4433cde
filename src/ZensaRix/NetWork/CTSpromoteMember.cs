/*
 * Pairs a player ID string with an integer position. DeserializeObject writes both keys every
 * time, and a null PlayerID still produces the playerID key.
 */
namespace ZensaRix.NetWork
{
    public class CTSpromoteMember : CTSObject
    {
        private string playerID;
        private int position;

        public CTSpromoteMember() : base("backend.guildHandler.promoteMember")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("playerID", this.playerID);

            body.Add("position", this.position);

            return body;
        }


		public string PlayerID {
			set{ this.playerID = value; }
			get{ return this.playerID; }
		}

		public int Position {
			set{ this.position = value; }
			get{ return this.position; }
		}

    }
}
