/*
 * Holds a scroll ID and a count and writes both into a new JSON object under sid and num. Neither
 * value is checked or limited here.
 */
namespace ZensaRix.NetWork
{
    public class CTSsellScroll : CTSObject
    {
        private int sid;	// 技能卷轴的unique id
        private int num;	// 技能卷轴的数量

        public CTSsellScroll() : base("backend.equipmentHandler.sellScroll")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("sid", this.sid);

            body.Add("num", this.num);

            return body;
        }


		// 技能卷轴的unique id
		public int Sid {
			set{ this.sid = value; }
			get{ return this.sid; }
		}

		// 技能卷轴的数量
		public int Num {
			set{ this.num = value; }
			get{ return this.num; }
		}

    }
}
