/*
 * Builds the backend.cardHandler.evolution request, sending the integer target_id field as the
 * single key of the JsonObject that DeserializeObject creates.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSevolution : CTSObject
{
	private int target_id;

public CTSevolution() : base("backend.cardHandler.evolution")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("target_id", target_id);
    return _jobject;
}

public int Target_id
{
	get{return target_id;}
	set{target_id = value;}
}
} //class
} // namespace
