// Stand-in for NGUI (Tasharen Entertainment's UI plug-in for Unity): layout and camera pieces (UIGrid, UIPanel, UIScrollView, drag helpers, UIViewport, UIAnchor, UICamera); UIGrid really lays out its children, the rest keep their values.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;              // cells per line; 0 = one line
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;    // inactive children take no cell

    // The children in layout order.
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        Transform t = transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform c = t.GetChild(i);
            if (!hideInactive || c.gameObject.activeSelf) list.Add(c);
        }
        switch (sorting)
        {
            case Sorting.Alphabetic: return list.OrderBy(c => c.name, System.StringComparer.Ordinal).ToList();
            case Sorting.Horizontal: return list.OrderBy(c => c.localPosition.x).ToList();
            case Sorting.Vertical: return list.OrderBy(c => -c.localPosition.y).ToList();
        }
        return list;
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index >= 0 && index < list.Count ? list[index] : null;
    }

    // Takes t out of the layout and lays out the rest.
    public bool RemoveChild(Transform t)
    {
        List<Transform> list = GetChildList();
        if (!list.Remove(t)) return false;
        Lay(list);
        return true;
    }

    public void Reposition()
    {
        Lay(GetChildList());
    }

    // Cell by cell from the top left: along x (Horizontal) or down y (Vertical), maxPerLine per line.
    void Lay(List<Transform> list)
    {
        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

public class UIPanel : MonoBehaviour
{
    static readonly List<UIPanel> list = new List<UIPanel>();

    public int depth;
    public float alpha = 1f;
    public Vector4 baseClipRegion;      // centre x, y and size; no size set = the whole screen
    public Vector2 clipOffset;

    // One more than the highest depth of the enabled panels.
    public static int nextUnusedDepth
    {
        get
        {
            int d = int.MinValue;
            foreach (UIPanel p in list) if (p != null && p.depth > d) d = p.depth;
            return d == int.MinValue ? 0 : d + 1;
        }
    }

    public Vector4 finalClipRegion
    {
        get
        {
            Vector4 r = baseClipRegion;
            if (r.z <= 0f || r.w <= 0f)
            {
                r.z = Screen.width;
                r.w = Screen.height;
            }
            r.x += clipOffset.x;
            r.y += clipOffset.y;
            return r;
        }
    }

    public float width { get { return finalClipRegion.z; } }
    public float height { get { return finalClipRegion.w; } }

    // Bottom-left, top-left, top-right, bottom-right of the clip region, in the panel's space.
    public Vector3[] localCorners
    {
        get
        {
            Vector4 r = finalClipRegion;
            float x0 = r.x - r.z * 0.5f, x1 = r.x + r.z * 0.5f;
            float y0 = r.y - r.w * 0.5f, y1 = r.y + r.w * 0.5f;
            return new Vector3[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
        }
    }

    void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    void OnDisable() { list.Remove(this); }
}

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragFinished();

    // Run by the host when it ends a drag on this view.
    public OnDragFinished onDragFinished;

    // The box around the enabled widgets under the view (each centred on its position), in the view's space.
    public Bounds bounds
    {
        get
        {
            bool any = false;
            float x0 = 0f, y0 = 0f, x1 = 0f, y1 = 0f;
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
            {
                if (w == null || !w.enabled) continue;
                Vector3 p = transform.InverseTransformPoint(w.transform.position);
                float hw = w.width * 0.5f, hh = w.height * 0.5f;
                x0 = any ? Mathf.Min(x0, p.x - hw) : p.x - hw;
                y0 = any ? Mathf.Min(y0, p.y - hh) : p.y - hh;
                x1 = any ? Mathf.Max(x1, p.x + hw) : p.x + hw;
                y1 = any ? Mathf.Max(y1, p.y + hh) : p.y + hh;
                any = true;
            }
            return new Bounds(new Vector3((x0 + x1) * 0.5f, (y0 + y1) * 0.5f, 0f), new Vector3(x1 - x0, y1 - y0, 0f));
        }
    }

    // Nothing scrolls here, so the view is always at its start.
    public void ResetPosition() { }

    public void UpdateScrollbars() { }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class UIDragObject : MonoBehaviour
{
    public Transform target;
}

public class UIDraggableCamera : MonoBehaviour
{
    public Transform rootForBounds;
    public Vector2 scale = Vector2.one;
    public Vector2 currentMomentum = Vector2.zero;
}

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
}

public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;
}

public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
}

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    // The enabled event cameras, first enabled first.
    public static readonly List<UICamera> list = new List<UICamera>();
    public static UICamera current;

    public LayerMask eventReceiverMask = -1;
    public bool useTouch = true;

    // The camera of the first enabled UICamera.
    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera uc in list) if (uc != null) return uc.GetComponent<Camera>();
            return null;
        }
    }

    void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    void OnDisable() { list.Remove(this); }
}
