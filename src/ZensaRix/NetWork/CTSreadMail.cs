/*
 * Holds one mail index and writes it under mailIndex in a new JSON object. An unset index is sent
 * as 0.
 */
namespace ZensaRix.NetWork
{
    public class CTSreadMail : CTSObject
    {
        private int mailIndex;	// 邮件Index

        public CTSreadMail() : base("backend.mailHandler.readMail")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("mailIndex", this.mailIndex);

            return body;
        }


		// 邮件Index
		public int MailIndex {
			set{ this.mailIndex = value; }
			get{ return this.mailIndex; }
		}

    }
}
