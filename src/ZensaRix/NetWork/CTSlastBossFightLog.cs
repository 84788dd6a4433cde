/*
 * Pairs a stage ID with a week number and writes both into a new JSON object under stage_id and
 * week. Either value is sent as 0 if it was never set.
 */
namespace ZensaRix.NetWork
{
    public class CTSlastBossFightLog : CTSObject
    {
        private int stage_id;
        private int week;

        public CTSlastBossFightLog() : base("backend.worldBossHandler.lastBossFightLog")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("stage_id", this.stage_id);

            body.Add("week", this.week);

            return body;
        }


		public int Stage_id {
			set{ this.stage_id = value; }
			get{ return this.stage_id; }
		}

		public int Week {
			set{ this.week = value; }
			get{ return this.week; }
		}

    }
}
