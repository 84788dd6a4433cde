/*
 * Builds the backend.equipmentHandler.equip1Key request, whose only payload key is card_id, taken
 * from the integer field set via Card_id.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSequip1Key : CTSObject
{
	private int card_id;

public CTSequip1Key() : base("backend.equipmentHandler.equip1Key")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("card_id", card_id);
    return _jobject;
}

public int Card_id
{
	get{return card_id;}
	set{card_id = value;}
}
} //class
} // namespace
