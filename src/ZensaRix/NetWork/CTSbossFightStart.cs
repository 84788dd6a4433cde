/*
 * Builds the backend.worldBossHandler.bossFightStart request; its body holds only stage_id, which
 * is 0 when Stage_id was not assigned.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSbossFightStart : CTSObject
	{ 
		
		private int stage_id;
		
		public CTSbossFightStart() : base("backend.worldBossHandler.bossFightStart")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			temp.Add("stage_id", stage_id);
			
			return temp;
		}
		
		public int Stage_id{ get { return stage_id;} set {stage_id = value;} }
	}
}
