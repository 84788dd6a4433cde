/*
 * Holds one form ID and writes it under form_id in a new JSON object each time DeserializeObject
 * runs. An unset ID is sent as 0.
 */
namespace ZensaRix.NetWork
{
    public class CTSlistReinforcements : CTSObject
    {
        private int form_id;

        public CTSlistReinforcements() : base("backend.friendHandler.listReinforcements")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("form_id", this.form_id);

            return body;
        }


		public int Form_id {
			set{ this.form_id = value; }
			get{ return this.form_id; }
		}

    }
}
