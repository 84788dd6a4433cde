/*
 * Declares payloads for auto skill use, a feature picture reaching its target, form loading, a
 * tower intro and Event_FateOut. Each passes its EVENT_ID to the base.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_PrepareAutoUseSkill : EventDataBase
    {
        public const int EVENT_ID = 680;

        public int legionId;
        public int playerSide;

        /// <summary>
        /// Takes the side before the legion id, the reverse of Event_AutoUseSkillOk, so each caller
        /// must match its order.
        /// </summary>
        public Event_PrepareAutoUseSkill(int playerSide , int legionId)
            : base(EVENT_ID)
        {
            this.legionId = legionId;
            this.playerSide = playerSide;
        }
    }


    public class Event_AutoUseSkillOk : EventDataBase
    {
        public const int EVENT_ID = 671;

        /// <summary>
        /// legionId starts at -1, but the constructor always overwrites it.
        /// </summary>
        public int legionId = -1;
        public int playerSide;

        public Event_AutoUseSkillOk(int legionId, int playerSide)
            : base(EVENT_ID)
        {
            this.legionId = legionId;
            this.playerSide = playerSide;
        }
    }

    /// <summary>
    /// No payload; the id alone is the message, as for the next two classes.
    /// </summary>
    public class Event_FeaturePicArriveTarget : EventDataBase
    {
        public const int EVENT_ID = 672;
        public Event_FeaturePicArriveTarget()
            : base(EVENT_ID)
        {
        }
    }

    public class Event_FormLoadFinshed : EventDataBase
    {
        public const int EVENT_ID = 675;
        public Event_FormLoadFinshed()
            : base(EVENT_ID)
        {
        }
    }

    public class Event_IntroTower : EventDataBase
    {
        public const int EVENT_ID = 677;
        public Event_IntroTower()
            : base(EVENT_ID)
        {
        }
    }

    public class Event_FateOut : EventDataBase
    {
        public const int EVENT_ID = 689;
        /// <summary>
        /// type starts empty, then the constructor stores the argument as is, including null.
        /// </summary>
        public string type = string.Empty;
        public Event_FateOut(string type)
            : base(EVENT_ID)
        {
            this.type = type;
        }
    }
}
