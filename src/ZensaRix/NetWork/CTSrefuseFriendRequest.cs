/*
 * Holds one player ID string. The key is spelled playerId with a lowercase d, unlike the playerID
 * key in the guild classes, so the two spellings must not be swapped.
 */
namespace ZensaRix.NetWork
{
    public class CTSrefuseFriendRequest : CTSObject
    {
        private string playerId;

        public CTSrefuseFriendRequest() : base("backend.friendHandler.refuseFriendRequest")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("playerId", this.playerId);

            return body;
        }


		public string PlayerId {
			set{ this.playerId = value; }
			get{ return this.playerId; }
		}

    }
}
