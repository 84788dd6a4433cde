using UnityEngine;
using System.Collections.Generic;
using ZensaRix.Event;
using Welvavex.Logic.Util;

/// <summary>
/// Who asks for the home camera to be locked. Each handler holds its own lock (see
/// RPG_Camera.LockCamera). A handler that locks the camera gets one here.
/// </summary>
public enum ELockHandler
{
    eNewbieGuide,   // Step_EnableDragCamera
}

/// <summary>
/// Camera control on the home scene's main camera (StageHome.EnableRPGCamera finds it there).
/// The camera is locked while any handler holds a lock, so one handler's unlock does not undo
/// another's lock. No caller reads the lock and this build moves the camera by no input of its
/// own, so the locks are only kept. On its first Update it sends EEventID.eFirstUpdateRPGCamera,
/// which the newbie guides wait for before they go on in the home scene.
/// </summary>
public class RPG_Camera : MonoBehaviour
{
    /// <summary>
    /// The handlers that currently hold a lock.
    /// </summary>
    private HashSet<ELockHandler> locks = new HashSet<ELockHandler>();

    private bool firstUpdateSent = false;

    /// <summary>
    /// isLock true adds the handler's lock, false removes it; locking twice needs one unlock.
    /// </summary>
    public void LockCamera(ELockHandler eh, bool isLock)
    {
        if (isLock)
        {
            locks.Add(eh);
        }
        else
        {
            locks.Remove(eh);
        }
    }

    void Update()
    {
        if (!firstUpdateSent)
        {
            firstUpdateSent = true;
            IEventFactory.GetInstance().SendEvent(new EventDataBase((int)EEventID.eFirstUpdateRPGCamera));
        }
    }
}
