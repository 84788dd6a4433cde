/*
 * Packs a purchase into a JSON object. The product ID, receipt and transaction ID are strings, and
 * quantity is an integer.
 */
namespace ZensaRix.NetWork
{
    public class CTSiosCharge : CTSObject
    {
        private string productID;
        private string receipt;
        private int quantity;
        private string transactionID;

        public CTSiosCharge() : base("backend.orderHandler.iosCharge")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            // All four keys are written on every call. Unlike in CTSloginAccount, empty or null
            // strings are not skipped, so each value goes in exactly as it was set, and unset
            // strings stay null.
            body.Add("productID", this.productID);

            body.Add("receipt", this.receipt);
            body.Add("quantity", this.quantity);
            body.Add("transactionID", this.transactionID);

            return body;
        }


		public string ProductID {
			set{ this.productID = value; }
			get{ return this.productID; }
		}

		public string Receipt {
			set{ this.receipt = value; }
			get{ return this.receipt; }
		}

		public int Quantity {
			set{ this.quantity = value; }
			get{ return this.quantity; }
		}

		public string TransactionID {
			set{ this.transactionID = value; }
			get{ return this.transactionID; }
		}

    }
}
