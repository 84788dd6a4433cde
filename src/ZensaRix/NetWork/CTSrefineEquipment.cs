/*
 * Holds one equipment ID and writes it under the key eqptID in a new JSON object. An unset ID is
 * sent as 0.
 */
namespace ZensaRix.NetWork
{
    public class CTSrefineEquipment : CTSObject
    {
        private int eqptID;

        public CTSrefineEquipment() : base("backend.equipmentHandler.refineEquipment")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("eqptID", this.eqptID);

            return body;
        }


		public int EqptID {
			set{ this.eqptID = value; }
			get{ return this.eqptID; }
		}

    }
}
