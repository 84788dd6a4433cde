using ZensaRix.Event.Impl;

namespace ZensaRix.Event
{
    public class IEventFactory
    {
        /// <summary>
        /// Returns the shared EventImpl instance, creating it on first use.
        /// </summary>
        public static IEvent GetInstance()
        {
            return EventImpl.Inst();
        }
    }
}
