/*
 * Declares event payloads for battle, gacha and loading notifications. Each class passes its own
 * EVENT_ID constant to the base constructor. The sender fills the public fields, through the
 * constructor or after construction, before sending the event.
 */
using ZensaRix.Event;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.CoDef;
using UnityEngine;

namespace Welvavex.Logic.Util
{
    /// <summary>
    /// Extends Event_ActorAttack, so an instance is also of that type while carrying id 623; damage
    /// and maxHp are set after construction.
    /// </summary>
    public class Event_ActorBeAttacked : Event_ActorAttack
    {
        public const int EVENT_ID = 623;
        public float damage;
        public float maxHp;

        public Event_ActorBeAttacked()
            : base(EVENT_ID)
        {
        }
    }

    public class Event_UpdateFreeGachaTime : EventDataBase
    {
        public const int EVENT_ID = 626;
        /// <summary>
        /// time and type stay null and at the enum default until the sender assigns them.
        /// </summary>
        public string time;
        public Welvavex.Logic.UData.EGachaType type;

        public Event_UpdateFreeGachaTime()
            : base(EVENT_ID)
        {
        }
    }

    /// <summary>
    /// No payload; receiving id 627 is the whole message.
    /// </summary>
    public class Event_UpdateGachaBox : EventDataBase
    {
        public const int EVENT_ID = 627;

        public Event_UpdateGachaBox()
            : base(EVENT_ID)
        {
        }
    }

    /// <summary>
    /// Carries a side and a legion id, both set at construction.
    /// </summary>
    public class Event_ChangeNeutralSide : EventDataBase
    {
        public const int EVENT_ID = 628;
        public CoDef.EPlayerSide side;
        public int legionId;

        public Event_ChangeNeutralSide(CoDef.EPlayerSide aSide, int aLegionId)
            : base(EVENT_ID)
        {
            this.side = aSide;
            this.legionId = aLegionId;
        }
    }

    public class Event_LoadProgress : EventDataBase
    {
        public const int EVENT_ID = 631;
        public float percent;

        /// <summary>
        /// percent is stored as given, with no clamping.
        /// </summary>
        public Event_LoadProgress(float per)
            : base(EVENT_ID)
        {
            percent = per;
        }
    }

    public class Event_DeadOnBattle : EventDataBase
    {
        public const int EVENT_ID = 632;
        public CoDef.EPlayerSide side;
        public int teamRoleType;
        public int legionId;
        public EFlagType flagType;

        /// <summary>
        /// teamRoleType defaults to -1, so handlers see -1 when the caller passes none.
        /// </summary>
        public Event_DeadOnBattle(CoDef.EPlayerSide aSide, int aLegionId, EFlagType aFlagType, int aTeamRoleType = -1)
            : base(EVENT_ID)
        {
            this.side = aSide;
            this.legionId = aLegionId;
            this.flagType = aFlagType;
            this.teamRoleType = aTeamRoleType;
        }
    }

    public class Event_BattlePause : EventDataBase
    {
        public const int EVENT_ID = 633;
        public bool pause;

        /// <summary>
        /// The same id carries both states; handlers read pause to tell them apart.
        /// </summary>
        public Event_BattlePause(bool aPause)
            : base(EVENT_ID)
        {
            pause = aPause;
        }
    }

    /// <summary>
    /// Carries no data; the id alone is the signal.
    /// </summary>
    public class Event_BattleQuit : EventDataBase
    {
        public const int EVENT_ID = 634;

        public Event_BattleQuit()
            : base(EVENT_ID)
        {
        }
    }

    public class Event_ShowChooseTarget : EventDataBase
    {
        public const int EVENT_ID = 635;
        public bool show;

        public Event_ShowChooseTarget(bool aShow)
            : base(EVENT_ID)
        {
            this.show = aShow;
        }
    }

    public class Event_ChooseTarget : EventDataBase
    {
        public const int EVENT_ID = 636;
        public int legionId;
        public int targetId;
        public readonly CoDef.EPlayerSide side;

        public Event_ChooseTarget(int aLegionId, int aTargetId)
            : base(EVENT_ID)
        {
            this.legionId = aLegionId;
            this.targetId = aTargetId;
        }
    }

    public class Event_PveStart : EventDataBase
    {
        public const int EVENT_ID = 637;
        /// <summary>
        /// stage_id is not set by the constructor; the sender assigns it after creating the event.
        /// </summary>
        public int stage_id;

        public Event_PveStart()
            : base(EVENT_ID)
        {
        }
    }

    public class Event_TreasureEnd : EventDataBase
    {
        public const int EVENT_ID = 638;

        public Event_TreasureEnd()
            : base(EVENT_ID)
        {
        }
    }
    public class Event_SkipBattle_Rob : EventDataBase
    {
        public const int EVENT_ID = 639;

        public Event_SkipBattle_Rob()
            : base(EVENT_ID)
        {
        }
    }

    public class Event_ShowLegionRestrain : EventDataBase
    {
        public const int EVENT_ID = 645;
        public bool display;
        /// <summary>
        /// ourLe starts null and is filled only if the sender assigns it after construction.
        /// </summary>
        public Legion ourLe = null; 

        public Event_ShowLegionRestrain(bool aDisplay)
            : base(EVENT_ID)
        {
            display = aDisplay;
        }
    }
}
