/*
 * Moves a point along a quadratic Bézier arc from srcPos to desPos, through a control point raised
 * above the midpoint. Start fixes the curve and timing, and Step advances time and writes the
 * interpolated position and progress. After the final position has been produced, one further Step
 * raises OnReachedEvent through End. SetDesPos shifts the whole arc by the target's displacement
 * instead of recomputing it.
 */
using UnityEngine;

// parabolic
public class ParabolaMove : CalculateMove {

    public Vector3 pos1;
    float durationReciprocal;

    float curTime;
    float progress;

    bool isRunning;
    bool ending;

    public float attrH = 0.5f;	// it will appected by high
    Vector3 desOffset = Vector3.zero;
    float h = 10;

    public bool IsRunning {
        get {
            return isRunning;
        }
    }
	public override void Start() {
        Start(srcPos, desPos, duration, OnReachedEvent, OnStepEvent);

	}
    public override void Start(Vector3 p0, Vector3 p2, float _duration, OnCalculateOver _calculateOverCb = null, OnCalculate _calculateCb = null) {
        Vector3 p1 = (p0 + p2) * 0.5f;
        // The control height is attrH times the distance. Points 20 units apart with attrH 0.5 get
        // a control point 10 units above the midpoint, so the arc's top, at progress 0.5, is 5
        // units up.
        h = (p2-p0).magnitude * attrH;
        p1.y += h;
        this.pos1 = p1;

        Start(p0, pos1, p2, _duration, _calculateOverCb, _calculateCb);
    }

    public override void Start(Vector3 p0, Vector3 p1, Vector3 p2, float _duration, OnCalculateOver _calculateOverCb = null, OnCalculate _calculateCb = null) {
        // A non-positive duration only sets desPos and returns, leaving the running state, timer
        // and callbacks as they were.
        if (0 >= _duration) {
            desPos = p2;
            return;
        }

        srcPos = p0;
        pos1 = p1;
        desPos = p2;
        duration = _duration;
        durationReciprocal = 1.0f / _duration;
        ending = false;

        curTime = 0.0f;
        progress = 0.0f;
        isRunning = true;

        OnReachedEvent = _calculateOverCb;
        OnStepEvent = _calculateCb;
    }

    public override void Step(float _deltaTime, ref float _progress, ref Vector3 inPos) {
        if (!isRunning) {
            inPos = desPos;
            return;
        }
        // When time first reaches the duration, it is clamped and ending is flagged, so this Step
        // still outputs the exact end point. The next Step calls End.
        if (curTime >= duration) {
            if (ending) {
                End(desPos);
                return;
            }
            curTime = duration;
            ending = true;
        }

        progress = curTime * durationReciprocal;

        float t2 = 1.0f - progress;
        float tt = t2 * t2;
        float tt2 = progress * progress;
        // This is the quadratic Bézier (1-t)²·p0 + 2t(1-t)·p1 + t²·p2, which is then shifted by
        // the target offset.
        inPos = tt * srcPos + 2.0f * progress * t2 * pos1 + tt2 * desPos;
        inPos += desOffset;

		curTime += _deltaTime;
        _progress = progress;

        if (OnStepEvent != null) {
            OnStepEvent(progress);
        }
    }

    public override void Pause(bool flag) {
		isRunning = !flag;
    }

    public override void SetDesPos(Vector3 p2) {
        // The offset is measured from the launch desPos, so repeated calls replace it rather than
        // accumulate it.
        this.desOffset = p2 - desPos;
    }

	public override void End(Vector3 _desPos)
    {
        if (OnReachedEvent != null)
        {
            OnReachedEvent(_desPos);
        }
    }
}
