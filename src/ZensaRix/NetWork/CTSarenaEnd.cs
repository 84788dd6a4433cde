/*
 * Builds the backend.arenaHandler.arenaEnd request, sending targetID as a string plus result and
 * validation as integers. Every key is written on each call, so unset fields go out as null or 0.
 */
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSarenaEnd : CTSObject
	{ 
		
		private string targetID;
		private int result;
		private int validation;
		
		public CTSarenaEnd() : base("backend.arenaHandler.arenaEnd")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			temp.Add("targetID", targetID);
			temp.Add("result", result);
			temp.Add("validation", validation);
			
			return temp;
		}
		
		public string TargetID{ get { return targetID;} set {targetID = value;} }
		public int Result{ get { return result;} set {result = value;} }
		public int Validation{ get { return validation;} set {validation = value;} }
	}
}
