/*
 * Builds the backend.worldBossHandler.bossFightEnd request with damage, stage_id and validation,
 * all integers written on every call. The key stage_id keeps its underscore, unlike stageID in the
 * activity-stage requests.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSbossFightEnd : CTSObject
	{ 
		
		private int damage;
		private int stage_id;
		private int validation;
		
		public CTSbossFightEnd() : base("backend.worldBossHandler.bossFightEnd")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			temp.Add("damage", damage);
			temp.Add("stage_id", stage_id);
			temp.Add("validation", validation);
			
			return temp;
		}
		
		public int Damage{ get { return damage;} set {damage = value;} }
		public int Stage_id{ get { return stage_id;} set {stage_id = value;} }
		public int Validation{ get { return validation;} set {validation = value;} }
	}
}
