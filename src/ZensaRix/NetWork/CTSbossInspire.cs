/*
 * Builds the backend.worldBossHandler.bossInspire request, carrying a single integer under the key
 * type from the Type property.
 */
using System;
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSbossInspire : CTSObject
	{ 
		
		private int type;
		
		public CTSbossInspire() : base("backend.worldBossHandler.bossInspire")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			temp.Add("type", type);
			
			return temp;
		}
		
		public int Type{ get { return type;} set {type = value;} }
	}
}
