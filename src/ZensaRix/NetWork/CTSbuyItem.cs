/*
 * Builds the backend.shopHandler.buyItem request from four integers, type, pos, num and id, each
 * written on every call in that order. An unset property goes out as 0.
 */
using System;
using SimpleJson;

namespace ZensaRix.NetWork
{   
	public class CTSbuyItem : CTSObject
	{ 
		
		private int type;
		private int pos;
		private int num;
		private int id;
		
		public CTSbuyItem() : base("backend.shopHandler.buyItem")
		{
		}
		
		public override JsonObject DeserializeObject()
		{
			JsonObject temp = new JsonObject();
			temp.Add("type", type);
			temp.Add("pos", pos);
			temp.Add("num", num);
			temp.Add("id", id);
			
			return temp;
		}
		
		public int Type{ get { return type;} set {type = value;} }
		public int Pos{ get { return pos;} set {pos = value;} }
		public int Num{ get { return num;} set {num = value;} }
		public int Id{ get { return id;} set {id = value;} }
	}
}
