// Stand-in for the Pomelo .NET client's EventManager, written from what the project's
// PomeloClient.cs calls: response callbacks kept by request id (each called once, then dropped)
// and push/event handlers kept by route or event name (all handlers of a name are called, in the
// order added). Callbacks run on the thread that calls Invoke* (the socket's receive thread for
// server messages).
using System;
using System.Collections.Generic;
using SimpleJson;

namespace Pomelo.DotNetClient
{
    public class EventManager
    {
        private readonly Dictionary<uint, Action<string, JsonObject>> callBackMap = new Dictionary<uint, Action<string, JsonObject>>();
        private readonly Dictionary<string, List<Action<JsonObject>>> eventMap = new Dictionary<string, List<Action<JsonObject>>>();
        private readonly object sync = new object();

        /// <summary>Keeps the callback of request id until its response arrives.</summary>
        public void AddCallBack(uint id, Action<string, JsonObject> callback)
        {
            if (id <= 0 || callback == null) return;
            lock (sync) callBackMap[id] = callback;
        }

        /// <summary>Calls and drops the callback of request id with the request's route and the response body.</summary>
        public void InvokeCallBack(string route, uint id, JsonObject data)
        {
            Action<string, JsonObject> callback;
            lock (sync)
            {
                if (!callBackMap.TryGetValue(id, out callback)) return;
                callBackMap.Remove(id);
            }
            callback(route, data);
        }

        /// <summary>Adds a handler for a push route or client event ("disconnect").</summary>
        public void AddOnEvent(string eventName, Action<JsonObject> callback)
        {
            if (eventName == null || callback == null) return;
            lock (sync)
            {
                List<Action<JsonObject>> list;
                if (!eventMap.TryGetValue(eventName, out list))
                {
                    list = new List<Action<JsonObject>>();
                    eventMap.Add(eventName, list);
                }
                list.Add(callback);
            }
        }

        /// <summary>Calls every handler added for eventName.</summary>
        public void InvokeOnEvent(string eventName, JsonObject data)
        {
            if (eventName == null) return;
            List<Action<JsonObject>> list;
            lock (sync)
            {
                if (!eventMap.TryGetValue(eventName, out list)) return;
                list = new List<Action<JsonObject>>(list);
            }
            foreach (Action<JsonObject> action in list) action(data);
        }
    }
}
