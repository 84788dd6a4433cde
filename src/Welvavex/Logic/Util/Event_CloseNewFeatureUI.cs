/*
 * Carries no data; the constructor only tags the event with id 591.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_CloseNewFeatureUI : EventDataBase
    {

        public const int EVENT_ID = 591;

        public Event_CloseNewFeatureUI():base(Event_CloseNewFeatureUI.EVENT_ID)
        {

        }
    }
}
