/*
 * Holds one reinforcement ID string. DeserializeObject copies it under reinforceID without parsing
 * or checking its format.
 */
namespace ZensaRix.NetWork
{
    public class CTSpveGetReinforce : CTSObject
    {
        private string reinforceID;	// id-level

        public CTSpveGetReinforce() : base("backend.mapHandler.pveGetReinforce")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("reinforceID", this.reinforceID);

            return body;
        }


		// id-level
		public string ReinforceID {
			set{ this.reinforceID = value; }
			get{ return this.reinforceID; }
		}

    }
}
