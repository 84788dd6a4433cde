/*
 * Holds one stage ID and writes it under stageID in a new JSON object each time DeserializeObject
 * runs. An unset ID is sent as 0.
 */
namespace ZensaRix.NetWork
{
    public class CTSrefreshPvpStage : CTSObject
    {
        private int stageID;

        public CTSrefreshPvpStage() : base("backend.mapHandler.refreshPvpStage")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("stageID", this.stageID);

            return body;
        }


		public int StageID {
			set{ this.stageID = value; }
			get{ return this.stageID; }
		}

    }
}
