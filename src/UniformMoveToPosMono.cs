using UnityEngine;
using ZensaRix.Util;

/// <summary>
/// Moves its GameObject in a straight line, at a steady speed, from where it is to targetPos,
/// taking lifeTime seconds after a wait of delay seconds; then calls onMoveEndCb and destroys the
/// GameObject. With useDeltaTime false the flight runs on real time, unaffected by time scale.
/// </summary>
public class UniformMoveToPosMono : MonoBehaviour
{
    public Vector3 targetPos;
    public float lifeTime = 1.0f;
    public float delay = 0f;
    public bool useDeltaTime = true;
    public Void_Void onMoveEndCb;

    Vector3 startPos;
    float passed = 0f;
    float lastRealTime;
    bool started = false;

    void Start()
    {
        lastRealTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        float now = Time.realtimeSinceStartup;
        float dt = useDeltaTime ? Time.deltaTime : now - lastRealTime;
        lastRealTime = now;
        passed += dt;
        if (passed < delay)
        {
            return;
        }
        if (!started)
        {
            started = true;
            startPos = transform.position;
        }
        float t = lifeTime > 0f ? (passed - delay) / lifeTime : 1f;
        transform.position = Vector3.Lerp(startPos, targetPos, t);
        if (t >= 1f)
        {
            enabled = false;
            if (null != onMoveEndCb)
            {
                onMoveEndCb();
            }
            Object.Destroy(gameObject);
        }
    }
}
