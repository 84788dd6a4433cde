/*
 * Starts a PvE stage by writing the map ID, stage ID and a reinforcement string into a new JSON
 * object. reinforceID is always written with no empty check, so a null string is still added under
 * its key.
 */
namespace ZensaRix.NetWork
{
    public class CTSpveStart : CTSObject
    {
        private int mapID;
        private int stageID;
        private string reinforceID;	// server使用

        public CTSpveStart() : base("backend.mapHandler.pveStart")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("mapID", this.mapID);

            body.Add("stageID", this.stageID);
            body.Add("reinforceID", this.reinforceID);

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

		// server使用
		public string ReinforceID {
			set{ this.reinforceID = value; }
			get{ return this.reinforceID; }
		}

    }
}
