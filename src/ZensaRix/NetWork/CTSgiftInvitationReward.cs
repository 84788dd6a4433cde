/*
 * Builds the backend.invitationHandler.giftInvitationReward request, sending the string
 * invitationCode as its only key. Unlike checkVer's optional strings, it is added even when null
 * or empty.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgiftInvitationReward : CTSObject
{
	private string invitationCode; //邀请者的邀请码

public CTSgiftInvitationReward() : base("backend.invitationHandler.giftInvitationReward")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("invitationCode", invitationCode); //邀请者的邀请码
    return _jobject;
}

public string InvitationCode
{
	get{return invitationCode;}
	set{invitationCode = value;}
}
} //class
} // namespace
