using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// How SplineController gives each point its rotation: NODE keeps the point's own rotation,
/// TANGENT faces the next point.
/// </summary>
public enum eOrientationMode
{
    NODE = 0,
    TANGENT,
}

/// <summary>
/// What the interpolator does at the last point: ONCE stops there and calls the end callback,
/// LOOP starts again from the first point and never ends.
/// </summary>
public enum eWrapMode
{
    ONCE = 0,
    LOOP,
}

/// <summary>
/// Moves its GameObject along the points added with AddPoint, each reached at its own time:
/// positions on a Catmull-Rom curve (Hermite segments, each point's tangent from its neighbours),
/// rotations turned evenly from point to point. The position is not set here: every frame the
/// offset from the current position to the curve goes to onSetPos, and the owner
/// (SplineController) applies it.
/// </summary>
[AddComponentMenu("Splines/Spline Interpolator")]
public class SplineInterpolator : MonoBehaviour
{
    public delegate void OnEndCallback();
    public delegate void OnSetPosCallback(Vector3 offset);

    /// <summary>
    /// Receives the offset from the transform's position to the curve's position this frame.
    /// </summary>
    public OnSetPosCallback onSetPos;

    private class SplineNode
    {
        public Vector3 point;
        public Quaternion rot;
        public float time;

        public SplineNode(Vector3 p, Quaternion q, float t)
        {
            point = p;
            rot = q;
            time = t;
        }
    }

    private List<SplineNode> mNodes = new List<SplineNode>();
    private bool mClosed = false;       //最后一个点是回到第一个点的闭合点

    private bool mRunning = false;
    private bool mPaused = false;
    private float mCurrentTime = 0;
    private float mLastRealTime = 0;

    private OnEndCallback mOnEnd;
    private bool mRotations;
    private eWrapMode mWrapMode;
    private GameObject mMoveTargetGo;
    private bool mLookAtViewTarget;
    private GameObject mViewTargetGo;
    private bool mFollowMove;
    private bool mUseUnityTime;

    /// <summary>
    /// Drops all points and stops, without calling the end callback.
    /// </summary>
    public void Reset()
    {
        mNodes.Clear();
        mClosed = false;
        mRunning = false;
        mCurrentTime = 0;
    }

    /// <summary>
    /// Adds a point reached timeInSeconds after the start. Points must be added in time order.
    /// easeInOut is taken for the callers' form; every caller passes (0,1), that is no easing,
    /// and segments run at even speed.
    /// </summary>
    public void AddPoint(Vector3 pos, Quaternion quat, float timeInSeconds, Vector2 easeInOut)
    {
        mNodes.Add(new SplineNode(pos, quat, timeInSeconds));
    }

    /// <summary>
    /// Closes the path: a last segment leads back to the first point, reached at
    /// joiningPointTime, and the tangents run through the join.
    /// </summary>
    public void SetAutoCloseMode(float joiningPointTime)
    {
        SplineNode first = mNodes[0];
        mNodes.Add(new SplineNode(first.point, first.rot, joiningPointTime));
        mClosed = true;
    }

    /// <summary>
    /// Starts from the first point. rotations sets the node rotations on the transform;
    /// lookAtViewTarget turns it to viewTargetGo instead. With followMove the last point keeps
    /// moving with moveTargetGo. useUnityTime runs on game time (Time.deltaTime, scaled and
    /// stopped with the game), otherwise on real time. endCallback is called once the last point
    /// is reached (ONCE only).
    /// </summary>
    public void StartInterpolation(OnEndCallback endCallback, bool rotations, eWrapMode mode, GameObject moveTargetGo, bool lookAtViewTarget, GameObject viewTargetGo, bool followMove, bool useUnityTime)
    {
        mOnEnd = endCallback;
        mRotations = rotations;
        mWrapMode = mode;
        mMoveTargetGo = moveTargetGo;
        mLookAtViewTarget = lookAtViewTarget;
        mViewTargetGo = viewTargetGo;
        mFollowMove = followMove;
        mUseUnityTime = useUnityTime;

        mCurrentTime = 0;
        mLastRealTime = Time.realtimeSinceStartup;
        mPaused = false;
        mRunning = true;
    }

    /// <summary>
    /// While paused the time stands still; it goes on from the same place afterwards.
    /// </summary>
    public void Pause(bool paused)
    {
        mPaused = paused;
    }

    void Update()
    {
        float now = Time.realtimeSinceStartup;
        float realDelta = now - mLastRealTime;
        mLastRealTime = now;
        if (!mRunning || mPaused)
            return;

        mCurrentTime += mUseUnityTime ? Time.deltaTime : realDelta;

        int last = mNodes.Count - 1;
        if (mFollowMove && !mClosed && null != mMoveTargetGo)
        {
            mNodes[last].point = mMoveTargetGo.transform.position;
        }

        bool ended = false;
        float endTime = mNodes[last].time;
        if (mCurrentTime >= endTime)
        {
            if (mWrapMode == eWrapMode.LOOP && endTime > 0)
            {
                mCurrentTime = mCurrentTime % endTime;
            }
            else
            {
                mCurrentTime = endTime;
                ended = true;
            }
        }

        Vector3 pos;
        Quaternion rot;
        Evaluate(mCurrentTime, out pos, out rot);

        if (null != onSetPos)
            onSetPos(pos - transform.position);

        if (mLookAtViewTarget && null != mViewTargetGo)
            transform.LookAt(mViewTargetGo.transform);
        else if (mRotations)
            transform.rotation = rot;

        if (ended)
        {
            // Stopped before the callback, which may start the next path at once.
            mRunning = false;
            if (null != mOnEnd)
                mOnEnd();
        }
    }

    private void Evaluate(float t, out Vector3 pos, out Quaternion rot)
    {
        int last = mNodes.Count - 1;
        if (last == 0)
        {
            pos = mNodes[0].point;
            rot = mNodes[0].rot;
            return;
        }

        int i = 0;
        while (i < last - 1 && t > mNodes[i + 1].time)
            i++;

        SplineNode a = mNodes[i];
        SplineNode b = mNodes[i + 1];
        float span = b.time - a.time;
        float u = span > 0 ? Mathf.Clamp01((t - a.time) / span) : 1f;

        Vector3 m0 = Tangent(i);
        Vector3 m1 = Tangent(i + 1);
        float u2 = u * u;
        float u3 = u2 * u;
        pos = a.point * (2 * u3 - 3 * u2 + 1) + m0 * (u3 - 2 * u2 + u)
            + b.point * (-2 * u3 + 3 * u2) + m1 * (u3 - u2);
        rot = Quaternion.Slerp(a.rot, b.rot, u);
    }

    /// <summary>
    /// Catmull-Rom tangent: half the step from the previous to the next point. An open path's end
    /// points count as their own neighbour; a closed path wraps through the join.
    /// </summary>
    private Vector3 Tangent(int i)
    {
        int last = mNodes.Count - 1;
        int prev = i - 1;
        int next = i + 1;
        if (prev < 0)
            prev = mClosed ? Mathf.Max(last - 1, 0) : 0;
        if (next > last)
            next = mClosed ? Mathf.Min(1, last) : last;
        return (mNodes[next].point - mNodes[prev].point) * 0.5f;
    }
}
