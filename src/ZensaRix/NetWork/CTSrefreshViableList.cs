/*
 * Holds a target rank and a refresh flag, and always writes both into a new JSON object.
 */
namespace ZensaRix.NetWork
{
    public class CTSrefreshViableList : CTSObject
    {
        private int rank;	// 目标玩家的排名
        private int refresh;	// 是否为手动刷新

        public CTSrefreshViableList() : base("backend.arenaHandler.refreshViableList")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("rank", this.rank);

            // refresh is an int rather than a bool, so the flag goes out as a JSON number and this
            // class does not limit its range.
            body.Add("refresh", this.refresh);

            return body;
        }


		// 目标玩家的排名
		public int Rank {
			set{ this.rank = value; }
			get{ return this.rank; }
		}

		// 是否为手动刷新
		public int Refresh {
			set{ this.refresh = value; }
			get{ return this.refresh; }
		}

    }
}
