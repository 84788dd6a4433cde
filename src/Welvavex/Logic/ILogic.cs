/*
 * Lifecycle contract: start, update, shutdown, restart, and application pause and focus
 * notifications.
 */
namespace Welvavex.Logic
{
    using ZensaRix.Util;

    public interface ILogic
    {
        void Start();
        void Update();
        void Shutdown();
        void ReStart();
        void OnApplicationPause(bool pause);
        void OnApplicationFocus(bool focus);
    }
}
