/*
 * Carries a single glory stage ID. DeserializeObject returns a new JSON object that holds it under
 * gloryStageID, and an unset ID is sent as 0.
 */
namespace ZensaRix.NetWork
{
    public class CTSgloryStart : CTSObject
    {
        private int gloryStageID;

        public CTSgloryStart() : base("backend.gloryHandler.gloryStart")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("gloryStageID", this.gloryStageID);

            return body;
        }


		public int GloryStageID {
			set{ this.gloryStageID = value; }
			get{ return this.gloryStageID; }
		}

    }
}
