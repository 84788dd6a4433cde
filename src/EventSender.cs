/*
 * Sends one effect event, built from the inspector fields, either on the first frame after Start
 * or after a timer delay. Start fills in the event, and the first Update calls Init once. Init
 * either sends the event at once or schedules SendEventMsg, which clears evt so the event goes out
 * only once. OnDestroy cancels the pending timer and, for eTimeSpeed, sends a further event with
 * floatParam 1.0.
 */
using UnityEngine;
using Welvavex.Logic.Util;
using ZensaRix.Event;
using ZensaRix.Time;
using ZensaRix.Util;

public class EventSender : MonoBehaviour
{
        public EEffectEventID eventId = EEffectEventID.eMax;
        public string strParam = string.Empty;
        public int intParam = 0;
        public float floatParam = 0.0f;
        /// <summary>
        /// Zero sends in the first Update; any other value is handed to TimerFactory as the delay.
        /// </summary>
        public int delay = 0;
        private Event_EffectEvent evt = null;
        /// <summary>
        /// Stays -1 until Init creates a timer; OnDestroy passes it to Remove.
        /// </summary>
        private int timerId = -1;
        private bool initEnd = false;

        void Start()
        {
                initEnd = false;
                evt = new Event_EffectEvent();
                evt.effect_event_id = eventId;
                // Strips leading and trailing space, form feed, newline, carriage return, tab and
                // vertical tab, so " fx\n" becomes "fx".
                evt.strParam = strParam.Trim(new char[] { ' ', '\f', '\n', '\r', '\t', '\v' });
                evt.intParam = intParam;
                evt.floatParam = floatParam;
                evt.baseGo = gameObject;
        }

        void Update()
        {
                if (initEnd || null == evt)
                {
                        return;
                }
                Init();
        }

        private void Init()
        {
                initEnd = true;
                // While a level is loading the event is dropped, and because initEnd is already
                // true, Init never runs again.
                if (Application.isLoadingLevel)
                {
                        evt = null;
                        return;
                }
                if (0 == delay)
                {
                        SendEventMsg();
                }
                else
                {
                        TimerFactory.GetInstance().Create(delay, SendEventMsg, out timerId, false, true, true);
                        TimerFactory.GetInstance().Start(timerId);
                }
        }

        void OnDestroy()
        {
                TimerFactory.GetInstance().Remove(timerId);

                if (eventId == EEffectEventID.eTimeSpeed)
                {
                        evt = new Event_EffectEvent();
                        evt.effect_event_id = eventId;
                        evt.floatParam = 1.0f;
                        IEventFactory.GetInstance().SendEvent(evt);
                }
                evt = null;
        }

        private void SendEventMsg()
        {
                if (null == evt)
                {
                        return;
                }
                IEventFactory.GetInstance().SendEvent(evt);
                // Clearing evt makes any later call, such as a timer firing late, return early.
                evt = null;
        }
}
