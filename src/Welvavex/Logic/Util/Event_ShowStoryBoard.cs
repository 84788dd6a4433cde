/*
 * Data-free event payload; its constructor supplies id 559 to the base class.
 */
namespace Welvavex.Logic.Util
{
    using ZensaRix.Event;

    public class Event_ShowStoryBoard : EventDataBase
    {

        public const int EVENT_ID = 559;
        public Event_ShowStoryBoard():base(Event_ShowStoryBoard.EVENT_ID)
        {
        }
    }
}
