/*
 * Takes no parameters, because DeserializeObject always returns an empty JSON object. Only the
 * name string passed to CTSObject varies.
 */
namespace ZensaRix.NetWork
{
    public class CTSrefreshFoundationActiveNum : CTSObject
    {
        public CTSrefreshFoundationActiveNum() : base("backend.homeHandler.refreshFoundationActiveNum")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            return new SimpleJson.JsonObject();
        }


    }
}
