/*
 * Holds an rid and a times count and writes both into a new JSON object. Times is not checked, so
 * a zero or negative value is sent as it is.
 */
namespace ZensaRix.NetWork
{
    public class CTSrandomAward : CTSObject
    {
        private int rid;
        private int times;

        public CTSrandomAward() : base("backend.rouletteHandler.randomAward")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("rid", this.rid);

            body.Add("times", this.times);

            return body;
        }


		public int Rid {
			set{ this.rid = value; }
			get{ return this.rid; }
		}

		public int Times {
			set{ this.times = value; }
			get{ return this.times; }
		}

    }
}
