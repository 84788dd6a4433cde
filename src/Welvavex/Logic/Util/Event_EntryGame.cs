/*
 * Game entry event tagged 548 with two flags, serverFirstLogin and IsShowSetNameFra, both false
 * until a sender sets them.
 */
using ZensaRix.Event;
using System;

namespace Welvavex.Logic.Util
{
    public class Event_EntryGame : EventDataBase
    {

        public const int EVENT_ID = 548;

        bool _serverFirstLogin = false;
        public bool serverFirstLogin{
            get { return _serverFirstLogin; }
            set { _serverFirstLogin = value; }
        }

        public Boolean IsShowSetNameFra { get; set; }

        public Event_EntryGame():base(EVENT_ID)
        {
        }
    }
}
