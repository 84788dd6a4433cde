/*
 * Sends a list of material IDs under the key mids. The getter returns the live list, so callers
 * can fill it directly before DeserializeObject runs.
 */
namespace ZensaRix.NetWork
{
    public class CTSsellSelectedMaterials : CTSObject
    {
        private System.Collections.Generic.List<int> mids = new System.Collections.Generic.List<int>();

        public CTSsellSelectedMaterials() : base("backend.equipmentHandler.sellSelectedMaterials")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            // A null list leaves the mids key out, which makes the body empty. An empty list sends
            // an empty array, and the IDs are copied into a new List<object> in the same order.
            if(this.mids != null)
            {
            	System.Collections.Generic.List<object> midsNode = new System.Collections.Generic.List<object>();
            	for(int i = 0, n=this.mids.Count; i < n; ++i)
            	{
            		midsNode.Add(this.mids[i]);
            	}
            	body.Add("mids", midsNode);
            }

            return body;
        }


		public System.Collections.Generic.List<int> Mids {
			set{ this.mids = value; }
			get{ return this.mids; }
		}

    }
}
