/*
 * Carries a map ID and a stage ID. DeserializeObject writes both into a new JSON object, and an
 * unset value is sent as 0.
 */
namespace ZensaRix.NetWork
{
    public class CTSpvpStart : CTSObject
    {
        private int mapID;
        private int stageID;

        public CTSpvpStart() : base("backend.mapHandler.pvpStart")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("mapID", this.mapID);

            body.Add("stageID", this.stageID);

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

    }
}
