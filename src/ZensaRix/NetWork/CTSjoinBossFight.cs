/*
 * Holds one stage ID and returns it under stage_id in a new JSON object. The key keeps the
 * underscore spelling whatever the property is called.
 */
namespace ZensaRix.NetWork
{
    public class CTSjoinBossFight : CTSObject
    {
        private int stage_id;

        public CTSjoinBossFight() : base("backend.worldBossHandler.joinBossFight")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("stage_id", this.stage_id);

            return body;
        }


		public int Stage_id {
			set{ this.stage_id = value; }
			get{ return this.stage_id; }
		}

    }
}
