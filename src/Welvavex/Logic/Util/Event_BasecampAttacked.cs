/// <summary>
/// 营地被攻击
/// </summary>

namespace Welvavex.Logic.Util
{
    using ZensaRix.Event;
    

    public class Event_BasecampAttacked : EventDataBase
    {
        public const int EVENT_ID = 507;

        /// <summary>
        /// Only tags the payload with id 507; the event carries no data of its own.
        /// </summary>
        public Event_BasecampAttacked() :
            base(Event_BasecampAttacked.EVENT_ID)
        {
        }
    }
}
