/*
 * Holds one rid and writes it into a new JSON object each time DeserializeObject runs. An unset
 * rid is sent as 0.
 */
namespace ZensaRix.NetWork
{
    public class CTSrefreshAward : CTSObject
    {
        private int rid;

        public CTSrefreshAward() : base("backend.rouletteHandler.refreshAward")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("rid", this.rid);

            return body;
        }


		public int Rid {
			set{ this.rid = value; }
			get{ return this.rid; }
		}

    }
}
