/*
 * Builds the backend.mailHandler.getPvpResource request; its payload is a new JsonObject holding
 * only the integer id, 0 unless set.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetPvpResource : CTSObject
{
	private int id;

public CTSgetPvpResource() : base("backend.mailHandler.getPvpResource")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("id", id);
    return _jobject;
}

public int Id
{
	get{return id;}
	set{id = value;}
}
} //class
} // namespace
