/*
 * Wraps one target ID under the growStar name string. DeserializeObject copies it into a new JSON
 * object under target_id, and a value that was never set is sent as 0.
 */
namespace ZensaRix.NetWork
{
    public class CTSgrowStar : CTSObject
    {
        private int target_id;

        public CTSgrowStar() : base("backend.cardHandler.growStar")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("target_id", this.target_id);

            return body;
        }


		public int Target_id {
			set{ this.target_id = value; }
			get{ return this.target_id; }
		}

    }
}
