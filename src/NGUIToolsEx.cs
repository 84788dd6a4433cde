using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers beside NGUITools for cameras that look at a flat (x-y) scene: the world rectangle a
/// camera shows, and which children of an object lie inside such a rectangle.
/// </summary>
public static class NGUIToolsEx
{
    /// <summary>
    /// The world x-y rectangle between the screen's corners as the camera maps them, widened by
    /// offset on each side (offset (2,2) adds 2 left and right, 2 below and above).
    /// </summary>
    public static Rect GetViewWorldRange(Camera cam, Vector2 offset)
    {
        Vector3 a = cam.ScreenToWorldPoint(new Vector3(0f, 0f, 0f));
        Vector3 b = cam.ScreenToWorldPoint(new Vector3(cam.pixelWidth, cam.pixelHeight, 0f));
        float xMin = Mathf.Min(a.x, b.x) - offset.x;
        float yMin = Mathf.Min(a.y, b.y) - offset.y;
        float xMax = Mathf.Max(a.x, b.x) + offset.x;
        float yMax = Mathf.Max(a.y, b.y) + offset.y;
        return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
    }

    /// <summary>
    /// Sorts the direct children of parent by their world position (x, y): inside range into
    /// inRange, the others into outRange. The lists are added to, not cleared.
    /// </summary>
    public static void GetChildInRange(GameObject parent, Rect range, ref List<Transform> inRange, ref List<Transform> outRange)
    {
        if (null == parent)
        {
            return;
        }
        Transform tran = parent.transform;
        for (int i = 0, imax = tran.childCount; i < imax; ++i)
        {
            Transform child = tran.GetChild(i);
            if (range.Contains(new Vector2(child.position.x, child.position.y)))
            {
                inRange.Add(child);
            }
            else
            {
                outRange.Add(child);
            }
        }
    }
}
