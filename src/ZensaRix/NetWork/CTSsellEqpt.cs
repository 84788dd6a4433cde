/*
 * Sells equipment by sending a type number together with a list of integer IDs. The list is
 * written first and type second, and type is always written.
 */
namespace ZensaRix.NetWork
{
    public class CTSsellEqpt : CTSObject
    {
        private int type;	// 出售类型，1：材料，2：装备
        private System.Collections.Generic.List<int> eqpt_ids = new System.Collections.Generic.List<int>();

        public CTSsellEqpt() : base("backend.equipmentHandler.sellEqpt")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            // A null list leaves the eqpt_ids key out, while an empty list sends an empty array.
            // The IDs are copied into a new List<object>, so later edits to Eqpt_ids do not change
            // a body that has already been built. For example, IDs 3 and 7 produce the array [3,
            // 7].
            if(this.eqpt_ids != null)
            {
            	System.Collections.Generic.List<object> eqpt_idsNode = new System.Collections.Generic.List<object>();
            	for(int i = 0, n=this.eqpt_ids.Count; i < n; ++i)
            	{
            		eqpt_idsNode.Add(this.eqpt_ids[i]);
            	}
            	body.Add("eqpt_ids", eqpt_idsNode);
            }

            body.Add("type", this.type);

            return body;
        }


		public System.Collections.Generic.List<int> Eqpt_ids {
			set{ this.eqpt_ids = value; }
			get{ return this.eqpt_ids; }
		}

		// 出售类型，1：材料，2：装备
		public int Type {
			set{ this.type = value; }
			get{ return this.type; }
		}

    }
}
