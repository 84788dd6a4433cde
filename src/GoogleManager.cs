/// <summary>
/// The game's wrapper of the Google sign-in and achievements service. There is no Google service
/// in this build, so this is a sign-in service stand-in: it never signs in (Authenticated stays
/// false), Authenticate fails without calling its callback, and the other calls do nothing.
/// </summary>
public class GoogleManager
{
    private static GoogleManager instance;

    public static GoogleManager Instance
    {
        get
        {
            if (null == instance)
            {
                instance = new GoogleManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Always false: no user is ever signed in.
    /// </summary>
    public bool Authenticated
    {
        get { return false; }
    }

    /// <summary>
    /// onSuccess runs only after a successful sign-in, which never happens here, so it is not
    /// called; the failure is logged.
    /// </summary>
    public void Authenticate(System.Action onSuccess)
    {
        ZensaRix.Util.Logger.LogWarning("GoogleManager.Authenticate: no sign-in service, not signed in");
    }

    public void SignOut()
    {
    }

    /// <summary>
    /// Nothing to show when not signed in.
    /// </summary>
    public void ShowAchievementsUI()
    {
    }

    /// <summary>
    /// Not signed in, so nothing is unlocked. Callers may pass string.Empty.
    /// </summary>
    public void UnlockAchievement(string achievementId)
    {
    }
}
