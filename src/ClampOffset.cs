using UnityEngine;

/// <summary>
/// Keeps an operable camera's root inside an "awl": a pyramid with its apex at top and its base
/// the quadrilateral leftTop, rightTop, rightBottom, leftBottom (OperableCamera.InitClampOffset
/// gives the objects, initClampOffset reads their positions). minY is the base's height; keeping
/// the root above it is left to the caller (ScaleCamera). Update shortens an offset so that
/// srcPos + offset stays inside the pyramid's x-z cross-section at its height and not above the
/// apex; with ignoreY the base is used at every height and y is left as it is.
/// </summary>
public class ClampOffset
{
    public GameObject top;
    public GameObject leftTop;
    public GameObject leftBottom;
    public GameObject rightTop;
    public GameObject rightBottom;

    public bool ignoreY;
    public float minY;

    private bool inited;
    private Vector3 topPos;
    private Vector3[] basePos = new Vector3[4];

    public void initClampOffset()
    {
        inited = false;
        if (null == top || null == leftTop || null == rightTop || null == rightBottom || null == leftBottom)
        {
            return;
        }
        topPos = top.transform.position;
        basePos[0] = leftTop.transform.position;
        basePos[1] = rightTop.transform.position;
        basePos[2] = rightBottom.transform.position;
        basePos[3] = leftBottom.transform.position;
        minY = Mathf.Min(Mathf.Min(basePos[0].y, basePos[1].y), Mathf.Min(basePos[2].y, basePos[3].y));
        inited = true;
    }

    public void Update(ref Vector3 offset, Vector3 srcPos)
    {
        if (!inited)
        {
            return;
        }
        Vector3 dst = srcPos + offset;
        // t runs from 0 at the base to 1 at the apex, where the cross-section shrinks to a point.
        float t = 0f;
        if (!ignoreY)
        {
            if (dst.y > topPos.y)
            {
                dst.y = topPos.y;
            }
            float height = topPos.y - minY;
            t = height > 0f ? Mathf.Clamp01((dst.y - minY) / height) : 0f;
        }
        Vector2[] quad = new Vector2[4];
        for (int i = 0; i < 4; ++i)
        {
            Vector3 c = Vector3.Lerp(basePos[i], topPos, t);
            quad[i] = new Vector2(c.x, c.z);
        }
        Vector2 p = new Vector2(dst.x, dst.z);
        // A flat cross-section (at the apex) has no inside: the point goes onto it.
        if (Area(quad) <= 1e-6f || !Inside(quad, p))
        {
            p = Nearest(quad, p);
        }
        dst.x = p.x;
        dst.z = p.y;
        offset = dst - srcPos;
    }

    private static float Cross(Vector2 a, Vector2 b, Vector2 p)
    {
        return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
    }

    private static float Area(Vector2[] quad)
    {
        float sum = 0f;
        for (int i = 0; i < 4; ++i)
        {
            Vector2 a = quad[i];
            Vector2 b = quad[(i + 1) % 4];
            sum += a.x * b.y - b.x * a.y;
        }
        return Mathf.Abs(sum) * 0.5f;
    }

    /// <summary>Inside (or on) the convex quadrilateral, whichever way round its corners go.</summary>
    private static bool Inside(Vector2[] quad, Vector2 p)
    {
        bool neg = false;
        bool pos = false;
        for (int i = 0; i < 4; ++i)
        {
            float c = Cross(quad[i], quad[(i + 1) % 4], p);
            neg |= c < 0f;
            pos |= c > 0f;
        }
        return !(neg && pos);
    }

    /// <summary>The point of the quadrilateral's edges nearest to p.</summary>
    private static Vector2 Nearest(Vector2[] quad, Vector2 p)
    {
        Vector2 best = quad[0];
        float bestDis = float.MaxValue;
        for (int i = 0; i < 4; ++i)
        {
            Vector2 a = quad[i];
            Vector2 ab = quad[(i + 1) % 4] - a;
            float len = ab.sqrMagnitude;
            float k = len > 0f ? Mathf.Clamp01(((p.x - a.x) * ab.x + (p.y - a.y) * ab.y) / len) : 0f;
            Vector2 q = a + ab * k;
            float dis = (p - q).sqrMagnitude;
            if (dis < bestDis)
            {
                bestDis = dis;
                best = q;
            }
        }
        return best;
    }
}
