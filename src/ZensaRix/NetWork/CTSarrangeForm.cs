/*
 * Builds the backend.cardHandler.arrangeForm request from a form id and a list of playerForm
 * entries.
 */
using System.Collections.Generic;
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSarrangeForm : CTSObject
	{ 
		
		private int form_id;
		private List<playerForm> form = new List<playerForm>();
		
		public CTSarrangeForm() : base("backend.cardHandler.arrangeForm")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			temp.Add("form_id", form_id);
			// Form starts as an empty list, but its setter accepts null. A null list omits the
			// form key, while an empty list sends an empty array.
			if(form != null)
			{
				List<object> t6_form = new List<object>();
				for(int t6_index = 0; t6_index < form.Count; t6_index++)
				{
					// Each entry serializes itself through toJsonObject, and list order is kept.
					t6_form.Add(form[t6_index].toJsonObject());
				}
				temp.Add("form", t6_form);
			}
			
			return temp;
		}
		
		public int Form_id{ get { return form_id;} set {form_id = value;} }
		public List<playerForm> Form{ get { return form;} set {form = value;} }
	}
}
