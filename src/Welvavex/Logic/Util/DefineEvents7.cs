/*
 * Declares more event payloads: gacha, login, hero skill, text submit, age, order, balance,
 * transaction list, and several signals that carry no data. It also declares TransactionData, a
 * row record that is not itself an event. All three namespace blocks add to Welvavex.Logic.Util.
 * Classes with parameterless constructors expect the sender to fill their fields after
 * construction.
 */
using ZensaRix.Event;
using Welvavex.Logic.CoDef;
using ZensaRix.Db; 
using System.Collections.Generic;

namespace Welvavex.Logic.Util
{
    public class Event_GachaFree : EventDataBase
    {
        public const int EVENT_ID = 678;
        public Event_GachaFree()
            : base(EVENT_ID)
        {
        }
    }

    public class Event_JPLogin : EventDataBase
    {
        public const int EVENT_ID = 681;
        /// <summary>
        /// status, uid and signed are assigned after construction; the strings start empty rather
        /// than null.
        /// </summary>
        public int status;
        public string uid = string.Empty;
        public string signed = string.Empty;
        public Event_JPLogin()
            : base(EVENT_ID)
        {
        }
    }
}
namespace Welvavex.Logic.Util
{
    public class Event_StartHeroSkill : EventDataBase
    {
        public const int EVENT_ID = 683;
        public role_info.role_info_data heroInfo;
        public int skillId;
        public int side;

        /// <summary>
        /// Stores the hero record, skill id and side as given; side is a plain int here, not
        /// CoDef.EPlayerSide.
        /// </summary>
        public Event_StartHeroSkill(role_info.role_info_data heroInfo, int skillId , int side)
            : base(EVENT_ID)
        {
            this.heroInfo = heroInfo; 
            this.skillId = skillId;
            this.side = side;
        }
    }

    public class Event_TextOnSubmit : EventDataBase
    {
        public const int EVENT_ID = 684;
        public string text = string.Empty;
        /// <summary>
        /// text starts empty, then takes the argument as is.
        /// </summary>
        public Event_TextOnSubmit(string t)
            : base(EVENT_ID)
        {
            text = t;
        }
    }

    public class Event_AgeData : EventDataBase
    {
        public const int EVENT_ID = 685;
        /// <summary>
        /// birthday, age_group and limit are assigned after construction; birthday starts empty.
        /// </summary>
        public string birthday = string.Empty;
        public int age_group;
        public double limit;
        public Event_AgeData()
            : base(EVENT_ID)
        {
        }
    }
}
namespace Welvavex.Logic.Util
{
    public class Event_OrderData : EventDataBase
    {
        public const int EVENT_ID = 686;
        /// <summary>
        /// order_data stays null until the sender assigns it.
        /// </summary>
        public QuaviNex.Order order_data;
        public Event_OrderData()
            : base(EVENT_ID)
        {

        }
    }

    public class Event_BalanceData : EventDataBase
    {
        public const int EVENT_ID = 687;
        public int charge = 0;
        public int free = 0;
        public int total = 0;

        /// <summary>
        /// Positional arguments map c to charge, f to free and t to total; total is stored as
        /// given, not summed.
        /// </summary>
        public Event_BalanceData(int c, int f, int t)
            : base(EVENT_ID)
        {
            charge = c;
            free = f;
            total = t;
        }
    }

    /// <summary>
    /// Collected in Event_TransactionData.List; deriving from GridContentUserData lets it be passed
    /// wherever that type is expected.
    /// </summary>
    public class TransactionData : GridContentUserData
    {
        public int type = 0;
        public int charge = 0;
        public int free = 0;
        public string date = string.Empty;
        public double price = 0;
        public string reason = string.Empty;
        public string expireChargeDate = string.Empty;
        public string expireFreeDate = string.Empty;

        public TransactionData()
        {
            
        }
    }

    public class Event_TransactionData : EventDataBase
    {
        public const int EVENT_ID = 688;
        /// <summary>
        /// Starts empty. The sender adds rows and sets data_offset, data_limit and data_more, which
        /// default to 0, 0 and false.
        /// </summary>
        public List<TransactionData> List = new List<TransactionData>();
        public int data_offset = 0;
        public int data_limit = 0;
        public bool data_more = false;

        public Event_TransactionData()
            : base(EVENT_ID)
        {

        }
    }
    /// <summary>
    /// Events 690 to 692 carry no payload; the id alone is the message.
    /// </summary>
    public class Event_SelectEnemy : EventDataBase
    {
        public const int EVENT_ID = 690;
        public Event_SelectEnemy()
            : base(EVENT_ID)
        {
        }
    }
    public class Event_Time2 : EventDataBase
    {
        public const int EVENT_ID = 691; 
        public Event_Time2()
            : base(EVENT_ID)
        {

        }
    }

    public class Event_AssistantFrameDeactive : EventDataBase
    {
        public const int EVENT_ID = 692; 
        public Event_AssistantFrameDeactive()
            : base(EVENT_ID)
        {

        }
    }
}
