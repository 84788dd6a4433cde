namespace ZensaRix.Event
{
    /// <summary>
    /// Payload of an IEventFactory event; Id picks the listeners. The Event_* classes derive
    /// from it and pass their EVENT_ID.
    /// </summary>
    public class EventDataBase
    {
        private readonly int id;

        public EventDataBase(int id)
        {
            this.id = id;
        }

        public int Id
        {
            get { return id; }
        }
    }

    public delegate void Void_EventDataBase(EventDataBase eData);
    public delegate bool Bool_EventDataBase(EventDataBase eData);
}
