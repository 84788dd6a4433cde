/*
 * Builds the backend.gloryHandler.arrangeGloryForm request, whose body is only the form list, each
 * playerForm converted with toJsonObject in order.
 */
using System.Collections.Generic;
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSarrangeGloryForm : CTSObject
	{ 
		
		private List<playerForm> form = new List<playerForm>();
		
		public CTSarrangeGloryForm() : base("backend.gloryHandler.arrangeGloryForm")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			// A null Form leaves the body empty, while an empty list sends form as [].
			if(form != null)
			{
				List<object> t6_form = new List<object>();
				for(int t6_index = 0; t6_index < form.Count; t6_index++)
				{
					t6_form.Add(form[t6_index].toJsonObject());
				}
				temp.Add("form", t6_form);
			}
			
			return temp;
		}
		
		public List<playerForm> Form{ get { return form;} set {form = value;} }
	}
}
