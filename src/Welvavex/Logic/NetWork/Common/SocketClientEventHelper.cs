using ZensaRix.Event;

namespace Welvavex.Logic.NetWork.Common
{
    /// <summary>
    /// The connection's helper, one per connection: SocketClientImplWithPomelo takes it when made
    /// and releases it on Shutdown, after which GetInstance makes a new one. SetToLogin sends the
    /// game back to the login.
    /// </summary>
    public class SocketClientEventHelper
    {
        /// <summary>
        /// The event that takes the game back to the Boot stage and its login (LogicMgr.ReStart);
        /// ErrorMessageBox sends the same id.
        /// </summary>
        private const int STAGE_EVENT_SWITCH_TO_LOGIN = 540;

        private static SocketClientEventHelper instance = null;

        public static SocketClientEventHelper GetInstance()
        {
            if (instance == null)
            {
                instance = new SocketClientEventHelper();
            }
            return instance;
        }

        /// <summary>
        /// Back to the login: the game restarts from the Boot stage.
        /// </summary>
        public void SetToLogin()
        {
            IEventFactory.GetInstance().SendEvent(new EventDataBase(STAGE_EVENT_SWITCH_TO_LOGIN));
        }

        public void Release()
        {
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
