/*
 * Records the outcome of a glory stage and turns it into a JSON object whose keys match its
 * fields. It is tagged with the glory-end name string that is passed to CTSObject. Callers set the
 * properties first and then call DeserializeObject. That method reads every field and builds a new
 * body on each call.
 */
namespace ZensaRix.NetWork
{
    public class CTSgloryEnd : CTSObject
    {
        private int gloryStageID;
        private int result;
        private int validation;
        /// <summary>
        /// The list starts out empty. Setting it to null leaves the cards key out of the body,
        /// while an empty list sends an empty array. The npcs list follows the same rule.
        /// </summary>
        private System.Collections.Generic.List<gloryFormUpdate> cards = new System.Collections.Generic.List<gloryFormUpdate>();
        private System.Collections.Generic.List<gloryFormUpdate> npcs = new System.Collections.Generic.List<gloryFormUpdate>();
        private gloryTower towerInfo = new gloryTower();

        public CTSgloryEnd() : base("backend.gloryHandler.gloryEnd")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("gloryStageID", this.gloryStageID);

            body.Add("result", this.result);

            // Each element's toJsonObject result is copied into a new List<object>, so no element
            // may be null. For example, a list of two cards becomes a two-item array.
            if(this.cards != null)
            {
            	System.Collections.Generic.List<object> cardsNode = new System.Collections.Generic.List<object>();
            	for(int i = 0, n=this.cards.Count; i < n; ++i)
            	{
            		cardsNode.Add(this.cards[i].toJsonObject());
            	}
            	body.Add("cards", cardsNode);
            }

            if(this.npcs != null)
            {
            	System.Collections.Generic.List<object> npcsNode = new System.Collections.Generic.List<object>();
            	for(int i = 0, n=this.npcs.Count; i < n; ++i)
            	{
            		npcsNode.Add(this.npcs[i].toJsonObject());
            	}
            	body.Add("npcs", npcsNode);
            }

            // Unlike the two lists, towerInfo has no null check, so TowerInfo must hold an object
            // before this method runs.
            body.Add("towerInfo", this.towerInfo.toJsonObject());

            body.Add("validation", this.validation);

            return body;
        }


		public int GloryStageID {
			set{ this.gloryStageID = value; }
			get{ return this.gloryStageID; }
		}

		public int Result {
			set{ this.result = value; }
			get{ return this.result; }
		}

		public System.Collections.Generic.List<gloryFormUpdate> Cards {
			set{ this.cards = value; }
			get{ return this.cards; }
		}

		public System.Collections.Generic.List<gloryFormUpdate> Npcs {
			set{ this.npcs = value; }
			get{ return this.npcs; }
		}

		public gloryTower TowerInfo {
			set{ this.towerInfo = value; }
			get{ return this.towerInfo; }
		}

		public int Validation {
			set{ this.validation = value; }
			get{ return this.validation; }
		}

    }
}
