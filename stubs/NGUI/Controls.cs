// Stand-in for NGUI (Tasharen Entertainment's UI plug-in for Unity): controls (progress bar, slider, scroll bar, toggle, input, popup list, button, event listener) that hold their values and run their EventDelegate lists.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public UIWidget foregroundWidget;
    public float alpha = 1f;
    [SerializeField] float mValue = 1f;

    // Kept between 0 and 1.
    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UIProgressBar { }

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool mIsActive;
    bool mStarted;

    // Before Start the value is startsActive; after it, a change runs onChange with current set.
    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set { Set(value); }
    }

    public void Set(bool state)
    {
        if (!mStarted)
        {
            startsActive = state;
            mIsActive = state;
            return;
        }
        if (mIsActive == state) return;
        mIsActive = state;
        UIToggle prev = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = prev;
    }

    void Start()
    {
        mIsActive = startsActive;
        mStarted = true;
    }

    // A click flips the toggle.
    void OnClick()
    {
        if (enabled) value = !value;
    }
}

public class UIInput : MonoBehaviour
{
    public static UIInput current;
    public string defaultText = "";
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    [SerializeField] string mValue = "";

    // The label shows the value, or defaultText while the value is empty, as NGUI's input does.
    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            UILabel label = Label();
            if (label != null) label.text = mValue.Length > 0 ? mValue : defaultText;
        }
    }

    // The input's label: on its prefab the child "Label", as NGUI's input is built.
    UILabel Label()
    {
        Transform t = transform.Find("Label");
        return t == null ? null : t.GetComponent<UILabel>();
    }

    // Runs onSubmit with current set to this input.
    public void Submit()
    {
        UIInput prev = current;
        current = this;
        EventDelegate.Execute(onSubmit);
        current = prev;
    }
}

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public string value;
    public bool isOpen;

    public void Close() { isOpen = false; }
}

public class UIButton : MonoBehaviour
{
    public static UIButton current;
    public bool isEnabled = true;
    // Run by the host when the button is clicked.
    public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    // Called by the host when it performs the event on this object.
    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public BoolDelegate onHover;
    public BoolDelegate onSelect;
    public VectorDelegate onDrag;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
