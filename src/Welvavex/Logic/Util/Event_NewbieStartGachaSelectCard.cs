/*
 * Field-less event payload whose constructor supplies id 550 to EventDataBase.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_NewbieStartGachaSelectCard : EventDataBase
    {

		public const int EVENT_ID = 550;

		public Event_NewbieStartGachaSelectCard():base(Event_NewbieStartGachaSelectCard.EVENT_ID)
		{
		}

    }
}
