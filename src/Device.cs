using System;
using UnityEngine;
using ZensaRix.NetWork;

/// <summary>
/// What the game tells the servers about the device: the OS, a device id kept in PlayerPrefs
/// (made once, on first use), the screen, and the publish platform (the platform's name).
/// </summary>
public class Device
{
    private const string UUID_KEY = "uuid";

    public static string OS
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android: return "android";
                case RuntimePlatform.IPhonePlayer: return "ios";
                default: return Application.platform.ToString();
            }
        }
    }

    public static string UUID
    {
        get
        {
            string uuid = PlayerPrefs.GetString(UUID_KEY, string.Empty);
            if (string.IsNullOrEmpty(uuid))
            {
                uuid = Guid.NewGuid().ToString("N");
                PlayerPrefs.SetString(UUID_KEY, uuid);
                PlayerPrefs.Save();
            }
            return uuid;
        }
    }

    /// <summary>
    /// A new record each time: the callers add their own clientID to it.
    /// </summary>
    public static deviceInfo device
    {
        get
        {
            deviceInfo info = new deviceInfo();
            info.osVer = OS;
            info.width = Screen.width;
            info.height = Screen.height;
            info.uuid = UUID;
            return info;
        }
    }

    public static string getPublishPlatform()
    {
        return ZensaRix.Plat.PlatformFactory.GetInstance().GetPlatformName();
    }

    /// <summary>
    /// The sprite of a server's state in the server list: "server_state_" and the state.
    /// </summary>
    public static string GetServerState(int status)
    {
        return "server_state_" + status;
    }
}
