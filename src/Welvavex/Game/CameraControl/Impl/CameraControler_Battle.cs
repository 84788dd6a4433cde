/*
 * Keeps the battle camera following one object. Begin starts a repeating timer that calls
 * ManualFresh every freshTime milliseconds, and each ManualFresh hands targetGo to the
 * FollowTargetCamera found under the battle camera. SetBattleCamera and SetGos only store
 * references, so they can be called before or after Begin. ManualFresh does nothing unless state
 * is eFollow, the flow is not paused and a target is set. Stop removes the timer and resets the
 * state; Destroy also drops both references but keeps the shared instance.
 */
using UnityEngine;
using ZensaRix.Time;

namespace Welvavex.Game.CameraControl.Impl
{
    /// <summary>
    /// The battle camera flow: once begun, the battle camera's FollowTargetCamera is told to
    /// follow the object given by SetGos, every fresh time (ms) or on ManualFresh, unless paused.
    /// Begin with imme moves the camera onto the object at once. Stop ends the flow; Destroy also
    /// forgets the camera and the object.
    /// </summary>
    public class CameraControler_Battle : ICameraControler
    {
        /// <summary>
        /// Used when no period has been set, or when the period given is zero or less.
        /// </summary>
        private const int DEFAULT_FRESH_TIME = 500;

        private static CameraControler_Battle inst = null;

        public static CameraControler_Battle GetInstance()
        {
            if (null == inst)
            {
                inst = new CameraControler_Battle();
            }
            return inst;
        }

        private GameObject battleCamera = null;
        private GameObject targetGo = null;
        private ECameraState state = ECameraState.eNone;
        private bool paused = false;
        private int freshTime = DEFAULT_FRESH_TIME;
        /// <summary>
        /// -1 means no timer is running, and StopTimer relies on this to remove only a live timer.
        /// </summary>
        private int timerId = -1;

        public void Begin(bool imme, bool offense)
        {
            state = ECameraState.eFollow;
            paused = false;
            // Removes any timer left by an earlier Begin, so calling Begin twice still leaves only
            // one timer running.
            StopTimer();
            // freshTime is passed by value here, so a later SetCameraFreshTime only takes effect
            // at the next Begin.
            TimerFactory.GetInstance().CreateAndStart(freshTime, ManualFresh, out timerId, true, false, true);
            FollowTargetCamera follow = GetFollowCamera();
            // The jump works only when both the follow camera and a target already exist;
            // otherwise Begin just starts following.
            if (imme && null != follow && null != targetGo)
                follow.MoveToPosImme(targetGo.transform.position);
            // Follows the target at once instead of waiting for the first timer tick; state was
            // already set to eFollow above, so this call is not skipped.
            ManualFresh();
        }

        public void Stop()
        {
            StopTimer();
            state = ECameraState.eNone;
        }

        public void Pause(bool pause, bool force = false)
        {
            paused = pause;
        }

        public void SetBattleCamera(GameObject camGo)
        {
            battleCamera = camGo;
        }

        public GameObject GetBattleCamera()
        {
            return battleCamera;
        }

        public void SetCameraFreshTime(int timeMillionSecond)
        {
            // For example, 0 or -200 gives 500 ms, and 300 gives 300 ms.
            freshTime = timeMillionSecond > 0 ? timeMillionSecond : DEFAULT_FRESH_TIME;
        }

        public void ManualFresh()
        {
            if (ECameraState.eFollow != state || paused || null == targetGo)
                return;
            FollowTargetCamera follow = GetFollowCamera();
            if (null != follow)
                follow.FollowMoveTarget(targetGo);
        }

        public void SetGos(GameObject go)
        {
            targetGo = go;
        }

        public ECameraState GetCamState()
        {
            return state;
        }

        public void Destroy()
        {
            Stop();
            battleCamera = null;
            targetGo = null;
            paused = false;
        }

        private FollowTargetCamera GetFollowCamera()
        {
            return null != battleCamera ? battleCamera.GetComponentInChildren<FollowTargetCamera>() : null;
        }

        private void StopTimer()
        {
            if (timerId >= 0)
                TimerFactory.GetInstance().Remove(timerId);
            timerId = -1;
        }
    }
}
