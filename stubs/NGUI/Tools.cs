// Stand-in for NGUI (Tasharen Entertainment's UI plug-in for Unity): EventDelegate, NGUITools, NGUIMath, BetterList, TypewriterEffect and AnimatedAlpha, as the project calls them.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }

    public bool isValid { get { return mCallback != null; } }

    public void Execute()
    {
        if (mCallback != null) mCallback();
    }

    // Runs the delegates that are in the list when it starts; ones added meanwhile wait for the next run.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
            if (del != null) del.Execute();
    }

    // Appends the callback; adding the same callback twice makes it run twice.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    // Removes the first entry for the callback.
    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null && list[i].mCallback == callback)
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}

public static class NGUITools
{
    // Sets the layer of go and everything under it.
    public static void SetLayer(GameObject go, int layer)
    {
        if (go == null) return;
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; ++i) SetLayer(t.GetChild(i).gameObject, layer);
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    // The first T on go or on one of its parents.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T[] comps = t.GetComponents<T>();
            if (comps.Length > 0) return comps[0];
        }
        return null;
    }

    // The top object of go's hierarchy.
    public static GameObject GetRoot(GameObject go)
    {
        if (go == null) return null;
        Transform t = go.transform;
        while (t.parent != null) t = t.parent;
        return t.gameObject;
    }

    // A camera that draws the layer: an event camera first, then the main camera, then any camera.
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (UICamera uc in UICamera.list)
        {
            Camera c = uc != null ? uc.GetComponent<Camera>() : null;
            if (c != null && (c.cullingMask & mask) != 0) return c;
        }
        if (Camera.main != null && (Camera.main.cullingMask & mask) != 0) return Camera.main;
        foreach (Camera c in Object.FindObjectsOfType<Camera>())
            if (c != null && (c.cullingMask & mask) != 0) return c;
        return null;
    }

    // A whole number from min to max, both included.
    public static int RandomRange(int min, int max)
    {
        if (min >= max) return min;
        return Random.Range(min, max + 1);
    }
}

public static class NGUIMath
{
    // The offset that moves the rect (minRect..maxRect) inside the area; a rect larger than the
    // area is moved only as far as needed to cover it. Zero on an axis: nothing to move there.
    public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
    {
        return new Vector2(Constrain(minRect.x, maxRect.x, minArea.x, maxArea.x),
                           Constrain(minRect.y, maxRect.y, minArea.y, maxArea.y));
    }

    static float Constrain(float min, float max, float areaMin, float areaMax)
    {
        if (max - min <= areaMax - areaMin)
        {
            if (min < areaMin) return areaMin - min;
            if (max > areaMax) return areaMax - max;
        }
        else
        {
            if (min > areaMin) return areaMin - min;
            if (max < areaMax) return areaMax - max;
        }
        return 0f;
    }
}

public class BetterList<T>
{
    public T[] buffer = new T[8];
    public int size;

    public T this[int i]
    {
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    public void Add(T item)
    {
        if (size == buffer.Length) System.Array.Resize(ref buffer, buffer.Length * 2);
        buffer[size++] = item;
    }

    public void Clear()
    {
        System.Array.Clear(buffer, 0, size);
        size = 0;
    }
}

// Types the text of the UILabel on its object, charsPerSecond on real time (as NGUI's does, so a
// paused game still types), then runs onFinished.
public class TypewriterEffect : MonoBehaviour
{
    // The effect whose onFinished is running.
    public static TypewriterEffect current;

    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    UILabel mLabel;
    string mFullText;
    int mShown;
    int mTyped;
    float mTime;
    float mLast = -1f;
    bool mFinished;

    // The first run takes the label's text as the text to type.
    void Update()
    {
        if (mFinished || !Begin()) return;
        if (mLast >= 0f) mTime += Time.realtimeSinceStartup - mLast;
        mLast = Time.realtimeSinceStartup;
        int target = (int)(mTime * charsPerSecond);
        while (mTyped < target && mShown < mFullText.Length)
        {
            // A [..] markup tag is shown whole and takes no time.
            int close = mFullText[mShown] == '[' ? mFullText.IndexOf(']', mShown) : -1;
            if (close > mShown && close - mShown <= 10) mShown = close + 1;
            else { mShown++; mTyped++; }
        }
        mLabel.text = mFullText.Substring(0, mShown);
        if (mShown >= mFullText.Length) Done();
    }

    // Shows the whole text at once and runs onFinished.
    public void Finish()
    {
        if (mFinished) return;
        if (Begin()) mLabel.text = mFullText;
        Done();
    }

    bool Begin()
    {
        if (mLabel != null) return true;
        mLabel = GetComponent<UILabel>();
        if (mLabel == null) return false;
        mFullText = mLabel.text;
        return true;
    }

    void Done()
    {
        mFinished = true;
        TypewriterEffect prev = current;
        current = this;
        EventDelegate.Execute(onFinished);
        current = prev;
    }
}

public class AnimatedAlpha : MonoBehaviour
{
    public float alpha = 1f;
}
