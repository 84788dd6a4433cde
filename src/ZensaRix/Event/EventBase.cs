namespace ZensaRix.Event
{
    /// <summary>
    /// What an EventSystem listener receives: the value given to DispatchEvent, which may be
    /// null.
    /// </summary>
    public class EventBase
    {
        public object eventValue;

        public EventBase(object value)
        {
            eventValue = value;
        }
    }
}
