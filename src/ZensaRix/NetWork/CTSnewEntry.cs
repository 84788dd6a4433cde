/*
 * Builds the body for creating an entry on a server. It always writes serverid and playerName, and
 * adds status only when it has a value.
 */
namespace ZensaRix.NetWork
{
    public class CTSnewEntry : CTSObject
    {
        private int serverid;
        private string playerName;	// 玩家的角色名
        private string status;

        public CTSnewEntry() : base("connector.loginHandler.newEntry")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("serverid", this.serverid);

            body.Add("playerName", this.playerName);

            // status is the only optional key here. A null or empty Status leaves it out, while
            // playerName is always written, even when it is null.
            if(!string.IsNullOrEmpty(this.status))
            {
                body.Add("status", this.status);
            }

            return body;
        }


		public int Serverid {
			set{ this.serverid = value; }
			get{ return this.serverid; }
		}

		// 玩家的角色名
		public string PlayerName {
			set{ this.playerName = value; }
			get{ return this.playerName; }
		}

		public string Status {
			set{ this.status = value; }
			get{ return this.status; }
		}

    }
}
