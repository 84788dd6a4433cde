/*
 * Event payload with no fields; its constructor only tags it with id 585 through the EventDataBase
 * constructor.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    //用来处理当一个frame active时单击时显示另外一个frame
    public class Event_ActiveFrameWhenSomeFrameActiving : EventDataBase
    {

        public const int EVENT_ID = 585;

        public Event_ActiveFrameWhenSomeFrameActiving():base(Event_ActiveFrameWhenSomeFrameActiving.EVENT_ID)
        {
        }
    }
}
