/*
 * Story dialog event; the only constructor requires an index and stores it in idxInAnim.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_StoryDialog : EventDataBase
    {
        public int idxInAnim;

        public const int EVENT_ID = 616;

        public Event_StoryDialog(int aIdxInAnim):base(Event_StoryDialog.EVENT_ID)
        {
            idxInAnim = aIdxInAnim;
        }

    }
}
