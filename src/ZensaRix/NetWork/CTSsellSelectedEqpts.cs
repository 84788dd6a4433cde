/*
 * Sends a list of equipment IDs under the key eqpts. The getter returns the live list, so callers
 * can add IDs to it directly before DeserializeObject runs.
 */
namespace ZensaRix.NetWork
{
    public class CTSsellSelectedEqpts : CTSObject
    {
        private System.Collections.Generic.List<int> eqpts = new System.Collections.Generic.List<int>();

        public CTSsellSelectedEqpts() : base("backend.equipmentHandler.sellSelectedEqpts")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            // A null list leaves the eqpts key out and returns an empty object. An empty list
            // sends an empty array, and each ID is copied into a new List<object>.
            if(this.eqpts != null)
            {
            	System.Collections.Generic.List<object> eqptsNode = new System.Collections.Generic.List<object>();
            	for(int i = 0, n=this.eqpts.Count; i < n; ++i)
            	{
            		eqptsNode.Add(this.eqpts[i]);
            	}
            	body.Add("eqpts", eqptsNode);
            }

            return body;
        }


		public System.Collections.Generic.List<int> Eqpts {
			set{ this.eqpts = value; }
			get{ return this.eqpts; }
		}

    }
}
