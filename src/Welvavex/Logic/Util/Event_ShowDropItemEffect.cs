/*
 * Drop effect event holding item info and a flag position, both required by the constructor; items
 * is the caller's list itself, not a copy.
 */
using ZensaRix.Event;
using ZensaRix.NetWork;
using System.Collections.Generic;
using UnityEngine;

namespace Welvavex.Logic.Util
{
    public class Event_ShowDropItemEffect : EventDataBase
    {
        public const int EVENT_ID = 618;

        public List<itemInfo> items;

		public Vector3 flagPos;

        public Event_ShowDropItemEffect(List<itemInfo> aItems, Vector3 aFlagPos):base(Event_ShowDropItemEffect.EVENT_ID)
        {
            items = aItems;
			flagPos = aFlagPos;
        }

    }
}
