/*
 * Holds a combined reinforcement string. The whole string is sent as one reinforceID value, and
 * this class neither splits it nor checks how many parts it has.
 */
namespace ZensaRix.NetWork
{
    public class CTSpveSetReinforce : CTSObject
    {
        private string reinforceID;	// id-level1&id-level2&id-level3

        public CTSpveSetReinforce() : base("backend.mapHandler.pveSetReinforce")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("reinforceID", this.reinforceID);

            return body;
        }


		// id-level1&id-level2&id-level3
		public string ReinforceID {
			set{ this.reinforceID = value; }
			get{ return this.reinforceID; }
		}

    }
}
