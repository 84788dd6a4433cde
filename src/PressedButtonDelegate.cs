/*
 * Turns a held button into repeated events. While the button is pressed, Update fires the event
 * registered for the sibling BtnMonoHandler's eventID, and the wait between fires shrinks from 0.3
 * s toward 0.1 s. OnPressed starts the repeat, and OnReleased stops it and restores the starting
 * wait.
 */
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Util;

/// <summary>
/// 背景版 按键
/// </summary>
public class PressedButtonDelegate : MonoBehaviour
{
    UIButton button;
    string EventMsg = string.Empty;
    private GUIFrameEventID eventID;
    private Object obj;
    /// <summary>
    /// Time.time of the last fire; the next fire happens once MaxRepeatInterval has passed since
    /// then.
    /// </summary>
    private float lastClickTime = 0.0f;
    private float MaxRepeatInterval = 0.3f;//最大值
    private float MinRepeatInterval = 0.1f;//最小值
    private float ChangeRepeatInterval = 0.05f;//间隔变化

    bool pressed = false;

    // Use this for initialization
    void Start()
    {
        button = GetComponent<UIButton>();
        GetComponent<BtnMonoHandler>().canUse = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!pressed)
            return;


        if (Time.time - lastClickTime < MaxRepeatInterval)
            return;


        // Event data is read from BtnMonoHandler again on every fire, so a change to it takes
        // effect on the next repeat.
        EventMsg = GetComponent<BtnMonoHandler>().EventMsg;
        eventID = GetComponent<BtnMonoHandler>().eventID;
        obj = GetComponent<BtnMonoHandler>().obj;
        if (GUIEventMgr.funcs[(int)eventID] != null && (int)eventID < GUIEventMgr.funcs.Length)
        {
            GUIEventMgr.funcs[(int)eventID](gameObject, obj, EventMsg);
            lastClickTime = Time.time;
            // The wait drops by 0.05 per fire (0.3, 0.25, 0.2, and so on) and stops shrinking once
            // it is no longer above MinRepeatInterval.
            if (MaxRepeatInterval > MinRepeatInterval)
            {
                MaxRepeatInterval -= ChangeRepeatInterval;
            }
        }
    }

    public void OnPressed()
    {
        pressed = true;
    }
    public void OnReleased()
    {
        pressed = false;
        // Restores the starting wait so the next hold begins slowly again; lastClickTime is kept.
        MaxRepeatInterval = 0.3f;
    }


}
