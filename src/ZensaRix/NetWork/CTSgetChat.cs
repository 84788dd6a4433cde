/*
 * Builds the backend.chatHandler.getChat request, with DeserializeObject writing the integer
 * channel and id fields, both 0 unless set, into a new JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetChat : CTSObject
{
	private int channel;
	private int id;

public CTSgetChat() : base("backend.chatHandler.getChat")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("channel", channel);
    _jobject.Add("id", id);
    return _jobject;
}

public int Channel
{
	get{return channel;}
	set{channel = value;}
}
public int Id
{
	get{return id;}
	set{id = value;}
}
} //class
} // namespace
