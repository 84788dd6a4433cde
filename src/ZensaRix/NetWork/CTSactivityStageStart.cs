/*
 * Builds the backend.mapHandler.activityStageStart request; stageID is always sent, while
 * reinforceID is optional.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSactivityStageStart : CTSObject
	{ 
		
		private int stageID;
		private string reinforceID;
		
		public CTSactivityStageStart() : base("backend.mapHandler.activityStageStart")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			temp.Add("stageID", stageID);
			// A null or empty ReinforceID omits the key entirely rather than sending an empty
			// value.
			if(!string.IsNullOrEmpty(reinforceID))
			{
				temp.Add("reinforceID", reinforceID);
			}
			
			return temp;
		}
		
		public int StageID{ get { return stageID;} set {stageID = value;} }
		public string ReinforceID{ get { return reinforceID;} set {reinforceID = value;} }
	}
}
