/*
 * Holds one gacha type and returns it under gachaType in a new JSON object. An unset type is sent
 * as 0.
 */
namespace ZensaRix.NetWork
{
    public class CTSpeekGachaStart : CTSObject
    {
        private int gachaType;

        public CTSpeekGachaStart() : base("backend.gachaHandler.peekGachaStart")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("gachaType", this.gachaType);

            return body;
        }


		public int GachaType {
			set{ this.gachaType = value; }
			get{ return this.gachaType; }
		}

    }
}
