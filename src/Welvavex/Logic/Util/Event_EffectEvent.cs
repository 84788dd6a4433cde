/*
 * Generic effect event: effect_event_id selects the kind, the int, float and string slots carry
 * sender-defined values, and baseGo holds a GameObject.
 */
using ZensaRix.Event;
using UnityEngine;

namespace Welvavex.Logic.Util
{
    public class Event_EffectEvent : EventDataBase
    {
        public const int EVENT_ID = 522;

        public EEffectEventID effect_event_id; // 标记消报类型 
        public int intParam; // 自定义 
        public float floatParam; // 自定义 
        public string strParam = string.Empty; // 自定义字符串 
        public GameObject baseGo;

        public Event_EffectEvent():base(Event_EffectEvent.EVENT_ID)
        {
        }

    }

}
