/*
 * Moves one number object in a straight line at an even rate for duration seconds, from where Fly
 * finds it to that point plus course. SetFlyInfo fills the text, colour and course from a
 * FlyNumParam and places the object. Fly must come after SetFlyInfo, because Fly takes the current
 * position as the start. Update does nothing until Fly is called, and on the frame the end is
 * reached it stops and calls onAnimOverCb once with the transform.
 */
using UnityEngine;
using Welvavex.EffectNumber;

/// <summary>
/// One flying number: shows its text from where it starts and flies along its course for
/// duration seconds, then reports the end (the pool takes it back).
/// </summary>
public class FlyNum_Anim : MonoBehaviour
{
    public delegate void OnAnimOverCb(Transform flyTran);
    public OnAnimOverCb onAnimOverCb = null;

    public float duration = 1f;
    public string text = string.Empty;
    public Color color = Color.white;
    public EShowNumType showNumType = EShowNumType.eCommon;

    private Vector3 course = Vector3.up;
    private Vector3 startPos = Vector3.zero;
    private float flyTime = 0f;
    private bool isFlying = false;

    public bool IsFlying
    {
        get { return isFlying; }
    }

    public void SetFlyInfo(FlyNumParam param)
    {
        if (null == param)
        {
            return;
        }
        text = FlyNumberType.GetPrefixStrByType(param.flyType) + param.numStr;
        color = FlyNumberType.GetSpriteByType(param.flyType);
        showNumType = param.showNumType;
        // A zero course would not move the number at all, so the number flies one unit up instead.
        course = Vector3.zero == param.aCourse ? Vector3.up : param.aCourse;
        transform.position = param.locGoPos;
    }

    public void Fly()
    {
        gameObject.SetActive(true);
        startPos = transform.position;
        flyTime = 0f;
        isFlying = true;
    }

    void Update()
    {
        if (!isFlying)
        {
            return;
        }
        flyTime += Time.deltaTime;
        // A duration of zero or less ends the flight on the first Update. Otherwise, with a
        // duration of 1 and a flyTime of 0.25, the number is a quarter of the way along course.
        float progress = duration <= 0f ? 1f : Mathf.Min(1f, flyTime / duration);
        transform.position = startPos + course * progress;
        if (progress >= 1f)
        {
            isFlying = false;
            if (null != onAnimOverCb)
            {
                onAnimOverCb(transform);
            }
        }
    }
}
