/*
 * Moves a sprite in a straight line from srcPosition to desPosition over duration seconds. It is
 * timed by Clock, using either Unity delta time or system delta time. Callers set the public
 * positions and duration, then call BeginFlyArrow. When the calculator reports arrival, the
 * component disables itself and passes the final position to OnEffectEndEvent.
 */
using UnityEngine;

public class EffectDeath : EffectBase
{
    public UnityEngine.Vector3 srcPosition;
    public UnityEngine.Vector3 desPosition;

    private float newProgress = 0f;
    public GameObject sprite { get; set; }
    private bool isFlying = false;//是否正在飞行
    public bool useUnityTime = false;
    public float duration = 1f; //飞行的时间

    private StraightLineMove calculator = new StraightLineMove();//计算对象
    Vector3 newPos = Vector3.zero;// 最新的位置

    public delegate void EffectEndCallback(UnityEngine.Vector3 rePos);
    public EffectEndCallback OnEffectEndEvent;
    public void Destroy()
    {
        GameObject.Destroy(sprite);
        OnEffectEndEvent = null;
    }
    void Start()
    {
        calculator.OnReachedEvent = new CalculateMove.OnCalculateOver(OnArrowReached);
        calculator.OnStepEvent = new CalculateMove.OnCalculate(OnStep);
    }

    void Update()
    {
        if (!isFlying)
        {
            return;
        }

        float dt = 0;
        if (useUnityTime)
        {
            dt = ZensaRix.Time.Clock.GetInstance().GetUnityDeltaTime();
        }
        else
        {
            dt = ZensaRix.Time.Clock.GetInstance().SysDeltaTimeSec;
        }

        // A zero delta skips the frame entirely, so neither the calculator's time nor the sprite
        // moves.
        if (0 != dt)
        {
            calculator.Step(dt, ref newProgress, ref newPos);
            sprite.transform.position = newPos;
        }


    }

    private void OnArrowReached(Vector3 pos)
    {
        // Disabling stops Update, so the reached event, which StraightLineMove repeats on later
        // Steps, is handled once. BeginFlyArrow turns the component back on.
        enabled = false;
        isFlying = false;
        
        if (null != OnEffectEndEvent)
        {
            OnEffectEndEvent(pos);
        }
    }

    private void OnStep(float progress)
    {
    }



    public void BeginFlyArrow()
    {
        enabled = true;
        isFlying = true;
       calculator.desPos = desPosition;
       calculator.srcPos = srcPosition;
       calculator.duration = duration;
       calculator.Start();
    }

}
