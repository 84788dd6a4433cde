/*
 * Event payload with a legion index and a relative position; relaInGroupPos reads Vector3.up
 * unless the sender sets it.
 */
using ZensaRix.Event;
using UnityEngine;

namespace Welvavex.Logic.Util
{
    public class Event_SetHeroRelaInGroup : EventDataBase
    {
		public const int EVENT_ID = 580;

		public int legionIndex;

		public Vector3 relaInGroupPos = Vector3.up;

		public Event_SetHeroRelaInGroup():base(Event_SetHeroRelaInGroup.EVENT_ID)
		{
		}
    }
}
