/*
 * Declares item removal and item update events for the player package, both keyed by package type
 * with an optional id.
 */
using ZensaRix.Db;
using ZensaRix.Event;
using ZensaRix.NetWork;
using ZensaRix.Util;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.PlayerPackage;
using UnityEngine;

namespace Welvavex.Logic.Util
{
    public class Event_RemoveItem : EventDataBase
    {
        public const int ID = 664;
        public EPlayerPackageType type;
        public int id;

        public Event_RemoveItem(EPlayerPackageType type, int id = 0)
            : base(ID)
        {
            this.type = type;
            this.id = id;
        }
    }

    public class Event_UpDataItem : EventDataBase
    {
        public const int ID = 665;
        public equipment equip;
        public EPlayerPackageType type;
        public int id;

        /// <summary>
        /// equip and id are optional, defaulting to null and 0, so the type alone is enough to
        /// construct one.
        /// </summary>
        public Event_UpDataItem(EPlayerPackageType type, equipment equip = null,int id = 0)
            : base(ID)
        {
            this.id = id;
            this.equip = equip;
            this.type = type;
        }
    }
}
