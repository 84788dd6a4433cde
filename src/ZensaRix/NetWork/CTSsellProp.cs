/*
 * Holds a prop ID and a quantity and always writes both into a new JSON object. Quantity is not
 * checked, so a zero or negative value is sent as it is.
 */
namespace ZensaRix.NetWork
{
    public class CTSsellProp : CTSObject
    {
        private int prop_id;	// ，物品的ID
        private int quantity;	// ，出售的数量

        public CTSsellProp() : base("backend.equipmentHandler.sellProp")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("prop_id", this.prop_id);

            body.Add("quantity", this.quantity);

            return body;
        }


		// ，物品的ID
		public int Prop_id {
			set{ this.prop_id = value; }
			get{ return this.prop_id; }
		}

		// ，出售的数量
		public int Quantity {
			set{ this.quantity = value; }
			get{ return this.quantity; }
		}

    }
}
