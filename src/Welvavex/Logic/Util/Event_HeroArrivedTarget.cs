/*
 * Event payload with id 558 carrying a single ESuit value in _suit, set by the sender.
 */
using ZensaRix.Event;
using Welvavex.Logic.Role;
namespace Welvavex.Logic.Util
{
    public class Event_HeroArrivedTarget:EventDataBase
    {
        public const int EVENT_ID = 558;

        public Role.CoDef.ESuit _suit;

        public Event_HeroArrivedTarget() : base(EVENT_ID)
        {
        }
    }
}
