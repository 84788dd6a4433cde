/*
 * Builds the backend.homeHandler.featureOpen request, whose DeserializeObject returns a new
 * JsonObject containing just the integer id, 0 unless set.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSfeatureOpen : CTSObject
{
	private int id; //id

public CTSfeatureOpen() : base("backend.homeHandler.featureOpen")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("id", id); //id
    return _jobject;
}

public int Id
{
	get{return id;}
	set{id = value;}
}
} //class
} // namespace
