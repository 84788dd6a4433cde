/*
 * Records the end of a PvP stage as four integers: map ID, stage ID, result and validation. All
 * four are always written in that order, and an unset value is sent as 0. This class does not
 * check what the result number means.
 */
namespace ZensaRix.NetWork
{
    public class CTSpvpEnd : CTSObject
    {
        private int mapID;
        private int stageID;
        private int result;
        private int validation;

        public CTSpvpEnd() : base("backend.mapHandler.pvpEnd")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("mapID", this.mapID);

            body.Add("stageID", this.stageID);
            body.Add("result", this.result);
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

		public int Result {
			set{ this.result = value; }
			get{ return this.result; }
		}

		public int Validation {
			set{ this.validation = value; }
			get{ return this.validation; }
		}

    }
}
