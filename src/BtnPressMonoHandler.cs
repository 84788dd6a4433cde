/*
 * Detects a long press. OnPress records when the press started, and Update fires the press-down
 * callback once the press has been held past 0.2 s. Before that call it fills para with the frame
 * type, check index, a sizing widget and this transform. On release, press-up fires only if
 * press-down already fired. SetPara must be called first, because presses are ignored while para
 * is null.
 */
using UnityEngine;
using Welvavex.Logic.UI.MonoHandler;

public class BtnPressMonoHandler : MonoBehaviour {

    const float interTime = 0.2f;

    /// <summary>
    /// 在一定时间后执行的函数
    /// </summary>
    EventDelegatePressDown eventDelegatePressDown;
    EventDelegatePressUp eventDelegatePressUp;
    PressParaBase para;

    public ZensaRix.UI.GUIFrameID frame_type;
    public int check_index;

    /// <summary>
    /// 允许开启按钮
    /// </summary>
    public bool open = true;


    float totalTime = 0f;
    bool isPress = false;
    bool hasValid = false;

    
    void Update()
    {
        // hasValid limits the callback to one call per hold; a release clears it.
        if (isPress && Time.time - totalTime > interTime && eventDelegatePressDown != null && !hasValid)
        {
            //执行一次
            para.frame_type = frame_type;
            para.check_index = check_index;
            UIWidget widget = gameObject.GetComponent<UIWidget>();
            if (null == widget)
            {
                // With no widget present, an 80 by 80 one is added so the callback always has a
                // size reference.
                widget = gameObject.AddComponent<UIWidget>();
                widget.width = 80;
                widget.height = 80;
            }
            para.sizeWidget = widget;
            para.trans = transform;

            hasValid = true;
            eventDelegatePressDown(para);
        }
    }

    void OnPress(bool isPressed)
    {
        // While open is false, both press and release are ignored.
        if (!open)
        {
            return;
        }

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
            // A release before 0.2 s only clears the timing, so a short tap fires no callbacks.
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

    public void SetPara(PressParaBase _para)
    {
        this.para = _para;
    }
    public void AttachDelePressDown(EventDelegatePressDown eventDele)
    {
        this.eventDelegatePressDown = eventDele;
    }
    public void AttachDelePressUp(EventDelegatePressUp eventDele)
    {
        this.eventDelegatePressUp = eventDele;
    }
}
