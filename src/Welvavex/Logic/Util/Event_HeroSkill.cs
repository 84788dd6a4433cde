/*
 * Hero skill event payload: the sender sets the skill id, legion, effect parameters, actor, side,
 * state callback and flags, and each instance gets its own empty effect object list.
 * ShowSKillAction forwards to the actor when one is set.
 */
using ZensaRix.Event;
using Welvavex.Logic.Role;
using System;
using System.Collections.Generic;
using Welvavex.Logic.Skill;
using UnityEngine;
using Welvavex.Logic.UData;
using Welvavex.Logic.BattleTeam;

namespace Welvavex.Logic.Util
{
    public class Event_HeroSkill : EventDataBase
    {
        public List<GameObject> go_effect_list = new List<GameObject>();

        public const int EVENT_ID = 508;

        public int skill_id;
        public ILegion HeroLegion;
        public EffectParas ep;

        public int radius;
        public RoleData roleData;
        public ITargetActor actor;
        public CoDef.EPlayerSide hero_side;
        public SkillBase.OnChangeSkillState onChangeSkillState;

        public Boolean isSuperSkill;


        public Boolean SkillEnable;

        public Event_HeroSkill():base(Event_HeroSkill.EVENT_ID)
        {
            SkillEnable = false;
        }

        /// <summary>
        /// Lets subclasses such as Event_HeroSkillEnable reuse every field under their own event
        /// id.
        /// </summary>
        public Event_HeroSkill(int eventId):base(eventId)
        {
        }

        public void ShowSKillAction()
        {
            // A null actor makes the call a no-op.
            if (actor != null)
            {
                actor.StartSkillAction();
            }

        }
    }
}
