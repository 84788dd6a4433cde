/*
 * Takes no parameters, because DeserializeObject always returns an empty JSON object. Only the
 * name string passed to CTSObject varies.
 */
namespace ZensaRix.NetWork
{
    public class CTSresetFightValidTime : CTSObject
    {
        public CTSresetFightValidTime() : base("backend.arenaHandler.resetFightValidTime")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            return new SimpleJson.JsonObject();
        }


    }
}
