/*
 * Detects a long press, firing the press-down callback once after a 0.05 s hold and press-up on
 * release only if press-down fired. Unlike the older handler, it passes para unchanged and has no
 * open switch; presses are ignored until SetPara supplies a para.
 */
using UnityEngine;
using Welvavex.Logic.UI.MonoHandler;

public class BtnPressMonoHandlerNew : MonoBehaviour {

    const float interTime = 0.05f;

    /// <summary>
    /// 在一定时间后执行的函数
    /// </summary>
    EventDelegatePressDownNew eventDelegatePressDown;
    EventDelegatePressUpNew eventDelegatePressUp;
    PressBase para;

    float totalTime = 0f;
    bool isPress = false;
    bool hasValid = false;
    void Update()
    {
        // hasValid limits the callback to one call per hold; a release clears it.
        if (isPress && Time.time - totalTime > interTime && !hasValid && eventDelegatePressDown != null)
        {
            hasValid = true;
            eventDelegatePressDown(para);
        }
    }

    void OnPress(bool isPressed)
    {
        if (para == null)
        {
            return;
        }

        if (isPressed)
        {
            isPress = true;
            totalTime = Time.time;
        }
        else
        {
            // A release before 0.05 s only resets the timing, so nothing is called.
            isPress = false;
            totalTime = 0f;
            if (hasValid)
            {//done
                if (eventDelegatePressUp != null)
                {
                    eventDelegatePressUp(para);
                }
                hasValid = false;
            }

        }
    }

    public void SetPara(PressBase _para)
    {
        this.para = _para;
    }
    public void AttachDelePressDown(EventDelegatePressDownNew eventDele)
    {
        this.eventDelegatePressDown = eventDele;
    }
    public void AttachDelePressUp(EventDelegatePressUpNew eventDele)
    {
        this.eventDelegatePressUp = eventDele;
    }
}
