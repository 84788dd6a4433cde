/*
 * Builds the backend.mailHandler.getGift request, whose DeserializeObject returns a new JsonObject
 * with just the integer mailIndex, 0 by default.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetGift : CTSObject
{
	private int mailIndex; //邮件索引

public CTSgetGift() : base("backend.mailHandler.getGift")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("mailIndex", mailIndex); //邮件索引
    return _jobject;
}

public int MailIndex
{
	get{return mailIndex;}
	set{mailIndex = value;}
}
} //class
} // namespace
