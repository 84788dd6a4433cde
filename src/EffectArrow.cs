/*
 * Flies a pooled arrow sprite from a source object to a destination object along a path computed
 * by a CalculateMove, and follows the destination while it moves. SetMoveType picks a parabolic or
 * a straight-line calculator and wires its step and reached callbacks. It has to run before
 * BeginFlyArrow, because the calculator created with the field has no callbacks attached.
 * BeginFlyArrow fixes the endpoints and flight time and starts the calculator. Update advances it
 * each frame, using Unity or system delta time according to useUnityTime, and turns the sprite
 * along its path. OnArrowReached stops the flight, returns the sprite to the Nest pool and reports
 * this GameObject.
 */
using UnityEngine;
using ZensaRix.Util;
using ZensaRix.Time;
using ZensaRix.Res;


public class EffectArrow : EffectBase
{
    public GameObject desGo { get; set; }
    public GameObject srcGo { get; set; }
    public GameObject sprites;
    public GameObject sprite
    {
        get
        {
            return sprites;
        }
        set
        {
            sprites = value;
        }
    }
    public Vector3 srcOffset { get; set; }
    public Vector3 desOffset { get; set; }

    private float newProgress = 0f;
    private Vector3 srcPosition;
    private Vector3 desPosition;

    public bool isFlying = false;//是否正在飞行
    public bool useUnityTime = false;
    public float speed = 1f; //飞行的速度
    public float duration = 1f; //飞行的时间
    private CalculateMove calculator = new ParabolaMove();
    private Vector3 newPos = Vector3.zero;// 最新的位置
    public ZensaRix.Util.Void_GameObject OnEffectEndEvent;
    public void Destroy()
    {
        if (null != sprite)
        {
            Nest.GetInstance().Despawn(sprite);
        }
        OnEffectEndEvent = null;
    }
    void Start()
    {
    }

    public void SetMoveType(ECalculateType mType)
    {
        switch(mType)
        {
            case ECalculateType.eParabola: calculator = new ParabolaMove(); break;
            case ECalculateType.eStraightLine: calculator = new StraightLineMove(); break;
            default: Logger.LogWarning("ECalculate Error!!"); break;
        }
        // The handlers are attached after the switch so that whichever calculator is current gets
        // them. ParabolaMove's parameterless Start keeps them, because it passes them back in.
        calculator.OnReachedEvent = new CalculateMove.OnCalculateOver(OnArrowReached);
        calculator.OnStepEvent = new CalculateMove.OnCalculate(OnStep);
    }
    void Update()
    {
        if (!isFlying)
        {
            return;
        }

        // Re-reading the target each frame lets the calculator shift the whole path by how far the
        // target has moved since launch.
        if (null != desGo)
        {
            desPosition = desGo.transform.position + desOffset;
            calculator.SetDesPos(desPosition);
        }
        float dt = 0;
        if (useUnityTime)
        {
            dt = Clock.GetInstance().GetUnityDeltaTime();
        }
        else
        {
            dt = Clock.GetInstance().SysDeltaTimeSec;
        }
        calculator.Step(dt, ref newProgress, ref newPos);

        if (null != sprite)
        {
            // The heading comes from the sprite's old position, so it must be computed before the
            // position is overwritten below. The sprite's back axis (-forward) is turned along the
            // travel direction, and the roll about z is then cleared.
            sprite.transform.rotation = Quaternion.FromToRotation(-Vector3.forward, newPos - sprite.transform.position);
            // 应该让sprite向正前方发射
            Vector3 euAngle = sprite.transform.rotation.eulerAngles;
            euAngle.z = 0f;
            sprite.transform.rotation = Quaternion.Euler(euAngle);
            sprite.transform.position = newPos;
        }
    }

    private void OnArrowReached(Vector3 pos)
    {
        isFlying = false;
        if (null != sprite)
        {
            Nest.GetInstance().Despawn(sprite);
        }
        if (null != OnEffectEndEvent)
        {
            OnEffectEndEvent(gameObject);
        }
    }

    private void OnStep(float progress)
    {

        if ((null != sprite) && sprite.activeSelf)
        {
            // The isFlying check stops a second OnArrowReached when a straight-line calculator has
            // already raised its reached event earlier in the same Step.
            if (progress >= 0.99f && isFlying)
            {
                OnArrowReached(sprite.transform.position);
            }
        }
    }




    public void BeginFlyArrow()
    {
        // If an endpoint or the sprite is missing, the effect ends at once so that
        // OnEffectEndEvent still fires.
        if (null == desGo || null == srcGo || null == sprite)
        {
            OnArrowReached(Vector3.zero);
            return;
        }
        isFlying = true;
        srcPosition = srcGo.transform.position + srcOffset;
        desPosition = desGo.transform.position + desOffset;
        sprite.transform.rotation = Quaternion.FromToRotation(-Vector3.forward, desPosition - srcPosition);
        sprite.transform.position = srcPosition;

        calculator.desPos = desPosition;
        calculator.srcPos = srcPosition;

        // Flight time keeps a minimum speed of 10 units per second. Distance 5 with duration 1
        // gives speed 5, so the calculator gets 5 / 10 = 0.5 s. Distance 30 keeps the 1 s
        // duration.
        speed = Vector3.Distance(desPosition, srcPosition) / duration;
        if (speed < 10f)
        {
            calculator.duration = Vector3.Distance(desPosition, srcPosition) / 10f;
        }
        else
        {
            calculator.duration = duration;
        }
        calculator.Start();
    }

}
