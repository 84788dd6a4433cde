/*
 * Builds the parameterless backend.invitationHandler.getSelfInvitationCode request;
 * DeserializeObject returns an empty JsonObject.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgetSelfInvitationCode : CTSObject
{
public CTSgetSelfInvitationCode() : base("backend.invitationHandler.getSelfInvitationCode")
{
}

public override JsonObject DeserializeObject()
{
    return new JsonObject();
}
} //class
} // namespace
