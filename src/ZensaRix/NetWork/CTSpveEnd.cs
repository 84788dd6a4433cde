/*
 * Records the end of a PvE stage as four integers: map ID, stage ID, stars and validation. All
 * four are always written to the JSON object in that order, so an unset value is sent as 0 rather
 * than left out. The class does not check or limit the stars value.
 */
namespace ZensaRix.NetWork
{
    public class CTSpveEnd : CTSObject
    {
        private int mapID;
        private int stageID;
        private int stars;
        private int validation;

        public CTSpveEnd() : base("backend.mapHandler.pveEnd")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("mapID", this.mapID);

            body.Add("stageID", this.stageID);
            body.Add("stars", this.stars);
            body.Add("validation", this.validation);

            return body;
        }


		public int MapID {
			set{ this.mapID = value; }
			get{ return this.mapID; }
		}

		public int StageID {
			set{ this.stageID = value; }
			get{ return this.stageID; }
		}

		public int Stars {
			set{ this.stars = value; }
			get{ return this.stars; }
		}

		public int Validation {
			set{ this.validation = value; }
			get{ return this.validation; }
		}

    }
}
