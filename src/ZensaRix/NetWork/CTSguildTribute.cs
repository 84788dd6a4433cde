/*
 * Holds one integer type and writes it under the key type in a new JSON object each time
 * DeserializeObject runs. This class does not check the value.
 */
namespace ZensaRix.NetWork
{
    public class CTSguildTribute : CTSObject
    {
        private int type;

        public CTSguildTribute() : base("backend.guildHandler.guildTribute")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("type", this.type);

            return body;
        }


		public int Type {
			set{ this.type = value; }
			get{ return this.type; }
		}

    }
}
