/*
 * Implements a Unity button component that filters clicks by a per-button cooldown and a global
 * cooldown, both measured from one static timestamp. Accepted clicks play a sound, call an
 * attached delegate and then call a handler looked up in GUIEventMgr.funcs by eventID. Press
 * events skip the filters and go only to the press delegate.
 */
using ZensaRix.UI;
using UnityEngine;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.UI;

public class BtnMonoHandler : MonoBehaviour
{
	/// <summary>
	/// Setting newRepeatInterval to this value makes CanClickAgain accept the click without
	/// checking either cooldown.
	/// </summary>
	public const float SkipCanClickJudgeFloat = -99.0f;

	public string EventMsg				= string.Empty;

	[HideInInspector]
	[SerializeField]
	public GUIFrameEventID eventID;
	public Object obj;

    Welvavex.Logic.UI.MonoHandler.EventDelegate eventDelegate = null;
    ZensaRix.Util.Void_StringBool pressDelegate = null;

    public float repeatInterval = 0.5f;
    public float newRepeatInterval = 0.5f;

    /// <summary>
    /// Static, so an accepted click on any button starts the cooldown for every button.
    /// </summary>
    static float lastClickTime = 0.0f;
    static public float staticRepeatInterval = 0.5f;

    public bool isPlaySound = true;
    public bool canUse = true;

    static public void ClearLastClickTime()
    {
        lastClickTime = 0;
    }

    static public void SetLastClickTime()
    {
        lastClickTime = Time.time;
    }

    void Awake()
	{
		Init();
	}

	void OnEnable()
	{
		Init();
	}

	void Start () 
	{
		Init();
	}

	void Init()
	{
        
	}

    bool CanClickAgain()
    {
        if (Mathf.Approximately(SkipCanClickJudgeFloat, newRepeatInterval))
        {
            return true;
        }

        // Both checks must pass: with lastClickTime 10.0 and both intervals at 0.5, a click at
        // 10.4 is refused and a click at 10.6 is accepted.
        bool canRet0 = Time.time - lastClickTime > newRepeatInterval;
        bool canRet1 = Time.time - lastClickTime > staticRepeatInterval;

        return canRet0 && canRet1;        
    }

	void OnClick()
	{
        if (!canUse)
        {
            return;
        }

        if (!CanClickAgain())
        {
            return;
        }

		// 判断当前屏幕上是否有打开的界面
		if (GUIFrameMgrFactory.GetInstance().IsBusyActiving())
		{
			return;
		}
        // Set only after every rejection check has passed, so refused clicks do not extend the
        // cooldown.
        lastClickTime = Time.time;
        if (isPlaySound)
		{
			SoundMgr.GetInstance().Play("SE_20.ogg", 0.8f, false, false);
		}

        if (eventDelegate != null)
        {
            eventDelegate(EventMsg);
        }

		// The bounds check keeps an eventID outside the table from indexing past its end.
		if ((int)eventID < GUIEventMgr.funcs.Length && GUIEventMgr.funcs[(int)eventID] != null)
		{
			GUIEventMgr.funcs[(int)eventID](gameObject, obj, EventMsg);
		}
	}

    /// <summary>
    /// Unlike OnClick, there is no canUse, cooldown or busy check here, and the sound plays only
    /// when a press delegate is attached.
    /// </summary>
    void OnPress(bool press)
    {
        if (pressDelegate != null)
        {
            if (isPlaySound)
            {
                SoundMgr.GetInstance().Play("SE_20.ogg", 0.8f, false, false);
            }

            pressDelegate(EventMsg, press);
        }
    }

    /// <summary>
    /// Replaces any earlier delegate rather than adding to it.
    /// </summary>
    public void Attach(Welvavex.Logic.UI.MonoHandler.EventDelegate eventDele)
    {
        this.eventDelegate = eventDele;
    }

    public void AttachPress(ZensaRix.Util.Void_StringBool eventDele)
    {
        this.pressDelegate = eventDele;
    }
}
