/*
 * Singleton holding one asset; Release unloads it, after which GetInstance returns null.
 */
using UnityEngine;

public class KillAsset  {
    public Object objKill;

    private static KillAsset instance = new KillAsset();
    public static KillAsset GetInstance()
    {
        return instance;
    }

    public void Release()
    {
        instance = null;
        Resources.UnloadAsset(objKill);
        objKill = null;
    }
}
