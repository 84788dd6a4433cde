using System.Collections;
using UnityEngine;

/// <summary>
/// Lets a panel's animation and tween report their end to the frame: pQuickCallEvent is the
/// frame's callback for the animation, pQuickTweenEvent for the tween. TweenBegin raises the
/// GameObject by height after delay seconds and then calls pQuickTweenEvent.
/// </summary>
public class QuickCallAnim : MonoBehaviour
{
    public delegate void QuickEvent();

    public QuickEvent pQuickCallEvent;
    public QuickEvent pQuickTweenEvent;

    public void TweenBegin(float height, float delay)
    {
        StartCoroutine(Tween(height, delay));
    }

    IEnumerator Tween(float height, float delay)
    {
        yield return new WaitForSeconds(delay);
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(pos.x, pos.y + height, pos.z);
        if (null != pQuickTweenEvent)
        {
            pQuickTweenEvent();
        }
    }
}
