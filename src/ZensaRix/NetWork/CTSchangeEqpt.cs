/*
 * Builds the request for the backend.equipmentHandler.changeEqpt route: DeserializeObject writes
 * three integer fields, set through properties, into a new JsonObject under the keys eqpt_id,
 * card_id and pos. Each field is 0 if never assigned.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSchangeEqpt : CTSObject
{
	private int eqpt_id; //索引ID
	private int card_id; //卡片索引ID
	private int pos; //装备位置

public CTSchangeEqpt() : base("backend.equipmentHandler.changeEqpt")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("eqpt_id", eqpt_id); //索引ID
    _jobject.Add("card_id", card_id); //卡片索引ID
    _jobject.Add("pos", pos); //装备位置
    return _jobject;
}

public int Eqpt_id
{
	get{return eqpt_id;}
	set{eqpt_id = value;}
}
public int Card_id
{
	get{return card_id;}
	set{card_id = value;}
}
public int Pos
{
	get{return pos;}
	set{pos = value;}
}
} //class
} // namespace
