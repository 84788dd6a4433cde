/*
 * GUI notice event carrying a frame id, the clicked object and a notice type; noticeType stays
 * eMax unless the sender sets it.
 */
using ZensaRix.Event;
using UnityEngine;

namespace Welvavex.Logic.Util
{
    public class Event_GuiNotice : EventDataBase
    {
        public const int EVENT_ID = 523;

        public int frameId;
        public GameObject clickGo;
        public EGuiNoticeType noticeType = EGuiNoticeType.eMax;

        public Event_GuiNotice():base(Event_GuiNotice.EVENT_ID)
        {
        }

    }
}
