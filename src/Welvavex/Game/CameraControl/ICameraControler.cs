/*
 * Camera controller contract. Callers start it with Begin, which takes two flags that both default
 * to false, and can pause or stop it. They hand it a battle camera object and an object to track,
 * set a refresh interval in milliseconds or refresh by hand, and read back an ECameraState.
 */
using UnityEngine;

namespace Welvavex.Game.CameraControl
{
    public enum ECameraState
    {
        eNone,              //没有开启任何一种流程
        eFollow,            //跟随
        eAnim,              //动画
        eEditDrag,          //编辑拖拽
        eMax,
    }

    public interface ICameraControler
    {
        void Begin(bool imme = false, bool offense = false);
        void Stop();
        void Pause(bool pause, bool force = false);
        void SetBattleCamera(GameObject camGo);
        GameObject GetBattleCamera();
        void SetCameraFreshTime(int timeMillionSecond);
        void ManualFresh();

        void SetGos(GameObject go);
        ECameraState GetCamState();
        void Destroy();
    }
}
