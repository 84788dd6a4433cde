/*
 * Holds a request object and the callback that handles its JSON reply together as one pair.
 */
using System;
using ZensaRix.NetWork;
using ZensaRix.Event;
using SimpleJson;


namespace Welvavex.Logic.NetWork.Common
{
    public class HelperMessageCache
    {
        public CTSObject lastCtsData;
        public Action<JsonObject> lastCb;
        public HelperMessageCache(CTSObject lastCtsData, Action<JsonObject> lastCb)
        {
            this.lastCtsData = lastCtsData;
            this.lastCb = lastCb;
        }
    }
}
