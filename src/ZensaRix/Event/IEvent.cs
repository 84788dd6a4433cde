namespace ZensaRix.Event
{
    /// <summary>
    /// Events by int id. SendEvent calls the listeners of eData.Id at once, in the order they
    /// registered; a handler registered twice is called twice and needs two unregistrations.
    /// </summary>
    public interface IEvent
    {
        void RegisterEvent(int id, Void_EventDataBase cb);
        void UnregisterEvent(int id, Void_EventDataBase cb);
        void SendEvent(EventDataBase eData);
        void ShutDown();
    }
}
