/*
 * Level-up or evolve effect event with a root transform, effect name, position and scale; pos and
 * scale are zero, the name is empty and isHeroUI is true until set.
 */
using ZensaRix.Event;
using System;
using UnityEngine;

namespace Welvavex.Logic.Util
{
    public class Event_TowerOrRoleLevelupOrEvolve : EventDataBase
    {

        public const int EVENT_ID = 510;

        public UnityEngine.Transform root_transform;

        public string effect_name = string.Empty;
        public Vector3 pos = Vector3.zero;
        public Vector3 scale = Vector3.zero;

        public Boolean isHeroUI = true;

        public Event_TowerOrRoleLevelupOrEvolve():base(Event_TowerOrRoleLevelupOrEvolve.EVENT_ID)
        {
        }
    }
}
