/*
 * Singleton event gate. While the filter is open, events given to SendEvent_WithFilter are queued;
 * while it is closed, they go straight to IEventFactory. ClearBuffer empties the queue, and when
 * asked it first resends the queued events in arrival order.
 */
using ZensaRix.Event;
using ZensaRix.Util;
using Welvavex.Game.Event.Extend;

namespace Welvavex.Game.Event.Extend.Impl
{
	public class BuffEventImpl : IBuffEvent
	{
        //如果启用 filter 功能，那么必须在合适的地方开启和关闭filter，开启后，事件会存到缓冲区 BE CAREFUL !
        private BetterList<EventDataBase> buffer;
        private bool filter_open;

        private static BuffEventImpl instance;
        private BuffEventImpl() 
        {
            filter_open = false;
            buffer = new BetterList<EventDataBase>();
        }

        public static BuffEventImpl Inst()
        {
            if (instance == null) 
            {
                instance = new BuffEventImpl();
            }

            return instance;
        }

        /// <summary>
        /// Closing the filter does not flush the queue. ClearBuffer must still be called to resend
        /// or drop the events being held.
        /// </summary>
        public void SwitchFilter(bool open){
            filter_open = open;
            Logger.LogWarning(" -- - -- BuffEvent SwitchFilter:" + filter_open.ToString());
            if (filter_open) {
                Logger.LogMsg("DO NOT FORGET SWITCH CLOSE  AND CLEAR BUFFER !!! SwitchFilter(false)");
            }
        }

        public void SendEvent_WithFilter(EventDataBase eData){
            // Null events are ignored whether the filter is open or not.
            if (eData == null) {
                return;
            }

            if (filter_open) {
                buffer.Add(eData);
            }
            else {
				IEventFactory.GetInstance().SendEvent(eData);
            }
        }

        public void ClearBuffer(bool resend){
            if (buffer == null) {
                return;
            }
                  
            if (resend) {
                for (int i = 0, max = buffer.size; i < max; ++i) {
					IEventFactory.GetInstance().SendEvent(buffer[i]);
                }
            }
            buffer.Clear();
        }

        /// <summary>
        /// Only drops the static reference. The next Inst call builds a new instance with an empty
        /// buffer and a closed filter.
        /// </summary>
        public void ShutDown()
        {
            instance = null;
        }
	}
}
