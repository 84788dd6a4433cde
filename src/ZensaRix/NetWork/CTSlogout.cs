namespace ZensaRix.NetWork
{
    /// <summary>
    /// Logout on the connector route, with an empty body.
    /// </summary>
    public class CTSlogout : CTSObject
    {
        public CTSlogout() : base("connector.loginHandler.logout")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            return new SimpleJson.JsonObject();
        }


    }
}
