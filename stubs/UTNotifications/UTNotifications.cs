// Stand-in for UTNotifications (push and local notifications plug-in for Unity): there is no device, so nothing initialises and no registration id is ever sent.
#pragma warning disable CS0067 // events kept for the callers; nothing raises them here
using System;

namespace UTNotifications
{
    public class Manager
    {
        public static Manager Instance { get; } = new Manager();

        public event Action<string, string> OnSendRegistrationId;

        public bool Initialize(bool willHandleReceivedNotifications, int startId = 0, bool incrementalId = false) { return false; }
        public void SetBadge(int bandgeNumber) { }
    }
}
