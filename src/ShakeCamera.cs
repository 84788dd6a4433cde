/*
 * Shakes this object's transform for a set time once ShakeCam starts it. Each frame, Update
 * advances a timer, scales the position and rotation amplitudes by 1 - t², and adds random jitter
 * to x, y and each quaternion component.
 */
using UnityEngine;
using Welvavex;
using ZensaRix.Time;

public class ShakeCamera : OperableCamera
{
    public bool ignoreRealTime = true;

    public bool shaking = false;
    public float shakeDuration = 3f;
    private float shakeTimer = 0f;
    public float shakePositionMagnitude = 10f;
    public float shakeRotationMagnitude = 5f;

    Transform camTran;

    protected override void Start()
    {
        base.Start();
        camTran = base.transform;
        isCallBackEvent = false;
    }

    protected override void Update()
    {
        if (shaking)
        {
            // When ignoreRealTime is true, the Unity frame time is used; otherwise the clock
            // singleton's system delta is used.
            if (ignoreRealTime)
            {
                shakeTimer += UnityEngine.Time.deltaTime;
            }
            else
            {
                shakeTimer += Clock.GetInstance().SysDeltaTimeSec;
            }
            
            // The timer is pinned at the duration, so this last frame computes a zero amplitude
            // before shaking stops.
            if (shakeTimer >= shakeDuration)
            {
                shaking = false;
                shakeTimer = shakeDuration;
            }
            float tempPercent = shakeTimer / shakeDuration;
            // At halfway the amplitude is 0.75 of the set magnitude, at 90% it is 0.19, and at the
            // end it is 0.
            float tempShakePositionMagnitude = shakePositionMagnitude * (1 - tempPercent * tempPercent);    //幅度逐渐减弱
            float tempshakeRotationMagnitude = shakeRotationMagnitude * (1 - tempPercent * tempPercent);    //幅度逐渐减弱
            // Jitter is added to the current pose each frame, so the offsets build on one another;
            // nothing here restores the starting pose.
            camTran.position = new Vector3(camTran.position.x + Random.Range(-tempShakePositionMagnitude, tempShakePositionMagnitude), camTran.position.y + Random.Range(-tempShakePositionMagnitude, tempShakePositionMagnitude), camTran.position.z);
            camTran.rotation = new Quaternion(camTran.rotation.x + Random.Range(-tempshakeRotationMagnitude, tempshakeRotationMagnitude), camTran.rotation.y + Random.Range(-tempshakeRotationMagnitude, tempshakeRotationMagnitude), camTran.rotation.z + Random.Range(-tempshakeRotationMagnitude, tempshakeRotationMagnitude), camTran.rotation.w + Random.Range(-tempshakeRotationMagnitude, tempshakeRotationMagnitude));
        }
    }

    public void ShakeCam(float _positionMagnitude = 0.5f, float _rotationmagnitude = 0.001f, float _shakeDuration = 2f)
    {
        // Calls are ignored while operation is disabled; otherwise a call restarts the timer and
        // replaces all three settings.
        if (!operationEnable)
        {
            return;
        }
        shaking = true;
        shakeTimer = 0f;
        shakePositionMagnitude = _positionMagnitude;
        shakeRotationMagnitude = _rotationmagnitude;
        shakeDuration = _shakeDuration;
    }

    /// <summary>
    /// 最好是能在这里组织频繁事件的策略
    /// </summary>
    /// <param name="act"></param>
    protected override void InputCallBack(Welvavex.InputAction act)
    {
    }
}
