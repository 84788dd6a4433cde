/*
 * Carries one guide step number. DeserializeObject returns a new JSON object holding it under
 * guideStep, and a step that was never set is sent as 0.
 */
namespace ZensaRix.NetWork
{
    public class CTSguideEnd : CTSObject
    {
        private int guideStep;	// 步骤ID

        public CTSguideEnd() : base("backend.homeHandler.guideEnd")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("guideStep", this.guideStep);

            return body;
        }


		// 步骤ID
		public int GuideStep {
			set{ this.guideStep = value; }
			get{ return this.guideStep; }
		}

    }
}
