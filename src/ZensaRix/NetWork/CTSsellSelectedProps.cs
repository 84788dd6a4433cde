/*
 * Sends a list of prop IDs under the key props. The getter returns the live list, so callers can
 * fill it directly before DeserializeObject runs.
 */
namespace ZensaRix.NetWork
{
    public class CTSsellSelectedProps : CTSObject
    {
        private System.Collections.Generic.List<int> props = new System.Collections.Generic.List<int>();

        public CTSsellSelectedProps() : base("backend.equipmentHandler.sellSelectedProps")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            // A null list leaves the props key out, which makes the body empty. An empty list
            // sends an empty array, and the IDs are copied into a new List<object> in the same
            // order.
            if(this.props != null)
            {
            	System.Collections.Generic.List<object> propsNode = new System.Collections.Generic.List<object>();
            	for(int i = 0, n=this.props.Count; i < n; ++i)
            	{
            		propsNode.Add(this.props[i]);
            	}
            	body.Add("props", propsNode);
            }

            return body;
        }


		public System.Collections.Generic.List<int> Props {
			set{ this.props = value; }
			get{ return this.props; }
		}

    }
}
