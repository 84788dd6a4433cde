// Stand-in for the iOS KeyChain plug-in: entries are kept in memory for the run.
using System.Collections.Generic;

public static class IOSKeyChain
{
    static readonly Dictionary<string, string> s_items = new Dictionary<string, string>();

    public static string LastError { get; private set; } = "";

    public static bool Set(string service, string account, string password)
    {
        s_items[service + "\n" + account] = password;
        LastError = "";
        return true;
    }

    // The stored password, or null (LastError says why).
    public static string Get(string service, string account)
    {
        if (s_items.TryGetValue(service + "\n" + account, out string password))
        {
            LastError = "";
            return password;
        }
        LastError = "item not found";
        return null;
    }
}
