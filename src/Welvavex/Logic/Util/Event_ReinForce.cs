/*
 * Reinforcement event carrying the new legion's scene object, UI object and RoleData, plus a
 * Void_Void callback in OnReinforceOverCb, all set by the sender.
 */
using UnityEngine;
using ZensaRix.Event;
using ZensaRix.Util;
using Welvavex.Logic.Scene;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.Util
{
    public class Event_ReinForce : EventDataBase
    {
        public const int EVENT_ID = 518;

        public Void_Void OnReinforceOverCb;

        public GameObject newLegionUIGo;
        public GameObject newLegionGo;

        public RoleData newLegionRd;

        public Event_ReinForce():base(Event_ReinForce.EVENT_ID)
        {
        }
    }

}
