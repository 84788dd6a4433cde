/*
 * Flies an arrow sprite in a straight line from a source object to a destination object over a
 * fixed duration, following the destination while it moves. Start wires the StraightLineMove
 * callbacks, and BeginFlyArrow sets up and starts the flight. Update moves and turns the sprite
 * each frame. On arrival the sprite is hidden, OnDespawned is broadcast to it and OnEffectEndEvent
 * is raised. StopFlyArrow halts the flight and hides the sprite without raising the end event.
 */
using UnityEngine;

public class EffectBuildingArrow : EffectBase
{
    public GameObject desGo { get; set; }
    public GameObject srcGo { get; set; }
    public GameObject ssprite;
    public GameObject sprite
    {
        get
        {
            return ssprite;
        }
        set
        {
            ssprite = value;
        }
    }

    private float newProgress = 0f;
    private Vector3 srcPosition;
    private Vector3 desPosition;

    private bool isFlying = false;//是否正在飞行
    public float speed = 1f; //飞行的速度
    public float duration = 1f; //飞行的时间
    private StraightLineMove calculator = new StraightLineMove();//计算对象
    Vector3 newPos = Vector3.zero;// 最新的位置
    public delegate void EffectEndCallback();
    public EffectEndCallback OnEffectEndEvent;

    public bool IsFlying
    {
        get
        {
            return isFlying;
        }
    }
    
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

        if (null != desGo)
        {
            desPosition = desGo.transform.position;
            calculator.SetDesPos(desPosition);
        }
        calculator.Step(Time.deltaTime, ref newProgress, ref newPos);

        // Step may have run OnArrowReached, which clears isFlying. This check keeps the sprite
        // from being moved after arrival.
        if (isFlying)
        {
            // The heading is taken from the old position to the new one, before the position is
            // overwritten.
            sprite.transform.rotation = Quaternion.FromToRotation(-Vector3.forward, newPos - sprite.transform.position);
            sprite.transform.position = newPos;
        }
    }

    private void OnArrowReached(Vector3 pos)
    {

        isFlying = false;

        if(null != sprite )
        {
            // Components under the sprite are told it is being despawned before it is hidden; the
            // option means no receiver is required.
            sprite.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
            sprite.SetActive(false);
        }

        if (null != OnEffectEndEvent)
        {
            OnEffectEndEvent();
        }
    }

    private void OnStep(float progress)
    {

        // The sprite starts hidden and appears after 10% of the flight.
        if ((null != sprite) && (!sprite.activeInHierarchy) && ( progress > 0.1f))
        {
            sprite.SetActive(true);
        }
        if ((null != sprite) && (progress >= 0.99f))
        {
            sprite.SetActive(false);
            sprite.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
        }
    }




    public void BeginFlyArrow()
    {
        // Without both endpoints the flight ends immediately, so the end event still fires.
        if (null == desGo || null == srcGo )
        {
            OnArrowReached(Vector3.zero);
            return;
        }
        isFlying = true;

        srcPosition = srcGo.transform.position;
        desPosition = desGo.transform.position;

        sprite.transform.rotation = Quaternion.FromToRotation(-Vector3.forward, desPosition - srcPosition);
        sprite.transform.position = srcPosition;

        calculator.desPos = desGo.transform.position;
        calculator.srcPos = srcGo.transform.position;
        // There is no minimum-speed adjustment here: the flight takes duration seconds whatever
        // the distance.
        calculator.duration = duration;

        calculator.Start();

    }

	public void StopFlyArrow(){
        // Clearing the flag stops Update from stepping the calculator or moving the sprite, and no
        // end event is raised.
        isFlying = false;

        if (null != sprite)
            sprite.SetActive(false);
    }
}
