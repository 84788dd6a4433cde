using UnityEngine;
using Welvavex.Logic;
using Welvavex.Logic.Mgr;

/// <summary>
/// The start. Sits on the GameObject "Main" of the Boot scene, creates LogicMgr and forwards the
/// application's callbacks to it. Main is kept across scene loads, so the "Main" that the Boot
/// scene brings again after a ReStart removes itself.
/// </summary>
public class Main : MonoBehaviour
{
    private static ILogic logic;
    private bool owner;

    void Awake()
    {
        if (logic != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        owner = true;
        logic = new LogicMgr();
    }

    void Start()
    {
        if (owner)
            logic.Start();
    }

    void Update()
    {
        if (owner)
            logic.Update();
    }

    void OnApplicationPause(bool pause)
    {
        if (owner)
            logic.OnApplicationPause(pause);
    }

    void OnApplicationFocus(bool focus)
    {
        if (owner)
            logic.OnApplicationFocus(focus);
    }

    void OnApplicationQuit()
    {
        if (owner)
            logic.Shutdown();
    }

    void OnDestroy()
    {
        if (owner)
            logic = null;
    }
}
