/*
 * Looks up a guild by an integer ID written under guildID. An unset ID is sent as 0.
 */
namespace ZensaRix.NetWork
{
    public class CTSsearchGuild : CTSObject
    {
        private int guildID;

        public CTSsearchGuild() : base("backend.guildHandler.searchGuild")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("guildID", this.guildID);

            return body;
        }


		public int GuildID {
			set{ this.guildID = value; }
			get{ return this.guildID; }
		}

    }
}
