/*
 * Moves one arrow sprite in a straight line from a source object to a fixed desPosition, and keeps
 * it hidden near the start and the end of the flight. Start wires the StraightLineMove callbacks,
 * and BeginFlyArrowBarrage places the sprite and starts the calculator. Update advances it with
 * Unity's frame time. OnArrowReached disables the component, hides the sprite and raises
 * OnEffectEndEvent.
 */
using UnityEngine;

public class EffectArrowBarrage : EffectBase
{
    public GameObject srcGo { get; set; }
    public GameObject sprite { get; set; }
    public Vector3 desPosition = Vector3.zero;
    private float newProgress = 0f;
    private Vector3 srcPosition;

    bool isFlying = false;//是否正在飞行
    public float speed = 1f; //飞行的速度
    public float duration = 1f; //飞行的时间

    private StraightLineMove calculator = new StraightLineMove();
    Vector3 newPos = Vector3.zero;// 最新的位置
    public delegate void EffectEndCallback();
    public EffectEndCallback OnEffectEndEvent;

    public void Destroy()
    {
        GameObject.Destroy(sprite);
    }
    void Start()
    {
        calculator.OnReachedEvent = new CalculateMove.OnCalculateOver(OnArrowReached);
        calculator.OnStepEvent = new CalculateMove.OnCalculate(OnStep);
    }

    void Update()
    {
        {
            if (!isFlying)
            {
                return;
            }

            calculator.Step(Time.deltaTime, ref newProgress, ref newPos);
            sprite.transform.position = newPos;
        }
    }

    private void OnArrowReached(Vector3 pos)
    {

        // Disabling the component stops Update. This matters because StraightLineMove raises its
        // reached event again on every Step once progress hits 0.99.
        enabled = false;
        isFlying = false;
        sprite.SetActive(false);
        if (null != OnEffectEndEvent)
        {
            OnEffectEndEvent();
        }
    }

    private void OnStep(float progress)
    {
        // The sprite appears only after the first 10% of the flight and is hidden once progress
        // reaches 1.
        if ((!sprite.activeInHierarchy) && ( progress > 0.1f))
        {
            // 箭飞行过程中 看到了， 进入画面可见， 
            sprite.SetActive(true);
        }
        if (sprite.activeInHierarchy && (progress >= 1f))
        {
            sprite.SetActive(false);
        }
    }




    void BeginFlyArrowBarrage()
    {
        if (null == srcGo )
        {
            return;
        }
        enabled = true;
        isFlying = true;
        srcPosition = srcGo.transform.position;
        sprite.transform.rotation = Quaternion.FromToRotation(-Vector3.forward, desPosition - srcPosition);
        sprite.transform.position = srcPosition;

        calculator.desPos = desPosition;
        calculator.srcPos = srcGo.transform.position;

        speed = Vector3.Distance(desPosition, srcPosition) / duration;
        // The same minimum-speed rule applies, at 15 units per second. Distance 6 over duration 1
        // gives speed 6, so the flight lasts 6 / 15 = 0.4 s.
        if (speed < 15)
        {
            calculator.duration = Vector3.Distance(desPosition, srcPosition) / 15;
        }
        else
        {
            calculator.duration = duration;
        }
        calculator.Start();
    }
}
