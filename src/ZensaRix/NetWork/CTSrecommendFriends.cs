/*
 * Takes no parameters, because DeserializeObject always returns an empty JSON object. Only the
 * name string passed to CTSObject varies.
 */
namespace ZensaRix.NetWork
{
    public class CTSrecommendFriends : CTSObject
    {
        public CTSrecommendFriends() : base("backend.friendHandler.recommendFriends")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            return new SimpleJson.JsonObject();
        }


    }
}
