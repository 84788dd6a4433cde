/*
 * Field-less event payload tagged with id 538 by its constructor.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class SetPlayerReLogin : EventDataBase
    {

        public const int EVENT_ID = 538;
        public SetPlayerReLogin():base(SetPlayerReLogin.EVENT_ID)
        {
        }
    }
}
