/*
 * Builds the backend.mapHandler.activityStageEnd request with three integers: stageID, stars and
 * validation. All three are written on every call, so an unset property goes out as 0, the int
 * default.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSactivityStageEnd : CTSObject
	{ 
		
		private int stageID;
		private int stars;
		private int validation;
		
		public CTSactivityStageEnd() : base("backend.mapHandler.activityStageEnd")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			temp.Add("stageID", stageID);
			temp.Add("stars", stars);
			temp.Add("validation", validation);
			
			return temp;
		}
		
		public int StageID{ get { return stageID;} set {stageID = value;} }
		public int Stars{ get { return stars;} set {stars = value;} }
		public int Validation{ get { return validation;} set {validation = value;} }
	}
}
