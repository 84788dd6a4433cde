/*
 * Event sending with a filter that can be switched, a buffer that can be cleared, and shutdown.
 */
using ZensaRix.Event;

namespace Welvavex.Game.Event.Extend
{
    public interface IBuffEvent
    {
        void SwitchFilter(bool open);
        void SendEvent_WithFilter(EventDataBase eData);
        void ClearBuffer(bool resend);
        void ShutDown();
    }
}
