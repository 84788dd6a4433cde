/*
 * Data-free event payload; the constructor only supplies id 539 to the base class.
 */
namespace Welvavex.Logic.Util
{
    using ZensaRix.Event;

    public class Event_CheckVersionFailed : EventDataBase
    {
        public const int EVENT_ID = 539;

        public Event_CheckVersionFailed():base(Event_CheckVersionFailed.EVENT_ID)
        {
        }
    }
}
