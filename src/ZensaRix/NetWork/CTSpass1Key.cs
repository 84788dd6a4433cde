/*
 * Sends a stage ID together with times and cost values. The server handler name carries the 1Key
 * suffix.
 */
namespace ZensaRix.NetWork
{
    public class CTSpass1Key : CTSObject
    {
        private int stageID;
        private int times;	// 如果为0，表示使用钥匙通关逻辑，否则表示扫荡
        private int cost;	// 扫荡的消耗

        public CTSpass1Key() : base("backend.mapHandler.pass1Key")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("stageID", this.stageID);

            // Both times and cost are always written, even when they are 0. The class itself does
            // nothing different for the two cases described in the field comment.
            body.Add("times", this.times);
            body.Add("cost", this.cost);

            return body;
        }


		public int StageID {
			set{ this.stageID = value; }
			get{ return this.stageID; }
		}

		// 如果为0，表示使用钥匙通关逻辑，否则表示扫荡
		public int Times {
			set{ this.times = value; }
			get{ return this.times; }
		}

		// 扫荡的消耗
		public int Cost {
			set{ this.cost = value; }
			get{ return this.cost; }
		}

    }
}
