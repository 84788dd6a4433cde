/*
 * Holds a click index, gacha type and count, and writes all three into a new JSON object on each
 * call. None of the values is checked or limited here, so a negative or zero count is sent as it
 * is.
 */
namespace ZensaRix.NetWork
{
    public class CTSpeekGacha : CTSObject
    {
        private int clickIndex;
        private int gachaType;
        private int count;

        public CTSpeekGacha() : base("backend.gachaHandler.peekGacha")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("clickIndex", this.clickIndex);

            body.Add("gachaType", this.gachaType);
            body.Add("count", this.count);

            return body;
        }


		public int ClickIndex {
			set{ this.clickIndex = value; }
			get{ return this.clickIndex; }
		}

		public int GachaType {
			set{ this.gachaType = value; }
			get{ return this.gachaType; }
		}

		public int Count {
			set{ this.count = value; }
			get{ return this.count; }
		}

    }
}
