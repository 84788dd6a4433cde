namespace Welvavex.Logic.NetWork.Common
{
    /// <summary>
    /// The connection's helper, one per connection: SocketClientImplWithPomelo takes it when made
    /// and releases it on Shutdown, after which GetInstance makes a new one.
    /// </summary>
    public class SocketClientEventHelper
    {
        private static SocketClientEventHelper instance = null;

        public static SocketClientEventHelper GetInstance()
        {
            if (instance == null)
            {
                instance = new SocketClientEventHelper();
            }
            return instance;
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
