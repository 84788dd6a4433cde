/*
 * Declares four events with no fields; receiving one of them is the whole message. Each hands its
 * ID constant to the base constructor.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_UpdateDiamondPrivilege : EventDataBase
    {
        /// <summary>
        /// These classes name the constant ID, not EVENT_ID, so code reading it must use that name.
        /// </summary>
        public const int ID = 655;

        public Event_UpdateDiamondPrivilege()
            : base(ID)
        {
        }
    }

    public class Event_UpdateRewardDay : EventDataBase
    {
        public const int ID = 656;

        public Event_UpdateRewardDay()
            : base(ID)
        {
        }
    }

    public class Event_QuestListLoaded : EventDataBase
    {
        public const int ID = 657;

        public Event_QuestListLoaded()
            : base(ID)
        {
        }
    }

    public class Event_UpdateMainFeature : EventDataBase
    {
        public const int ID = 663;

        public Event_UpdateMainFeature()
            : base(ID)
        {
        }
    }
}
