/*
 * Moves a point at constant velocity from srcPos to desPos over duration seconds. Start
 * precomputes the velocity. Step advances the elapsed time, outputs the position shifted by any
 * target offset, and raises OnReachedEvent on every Step once progress reaches 0.99.
 */
using UnityEngine;

public class StraightLineMove : CalculateMove {
    public float lastDuration = 0;
    public float durationReciprocal = 0;
    private bool start = false;
    public Vector3 desOffset = Vector3.zero;
    private Vector3 speedVec = Vector3.zero;

	public bool IsStart {
		get {
			return start;
		}
		set {
			start = value;
		}
	}
	public override void Start() {
        start = true;
        lastDuration = 0;
        // A zero duration leaves the mover stopped, so Step does nothing. Example: src (0,0,0),
        // des (10,0,0) and duration 2 give velocity (5,0,0); after 1 s the position is (5,0,0) and
        // progress is 0.5.
        if (0 != duration) {
            durationReciprocal = 1.0f / duration;
            float d = Vector3.Distance(desPos, srcPos);
            float speed = d * durationReciprocal;
            speedVec = (desPos-srcPos).normalized * speed;
        } else {
            durationReciprocal = 0;
            speedVec = Vector3.zero;
            start = false;
        }
    }
	public override void Pause(bool pause) {
        start = !pause;
    }
	public override void SetDesPos(Vector3 aDesPos) {
        desOffset = aDesPos - desPos;
    }

	public override void Step(float deltaTime, ref float progress, ref Vector3 interpPos) {
        if (!start) {
            return;
        }
        lastDuration += deltaTime;
        if (lastDuration > duration) {
            lastDuration = duration;
        }

        interpPos = srcPos + speedVec * lastDuration + desOffset;
        progress = lastDuration * durationReciprocal;

		// Progress is snapped to 1 here, so the OnStepEvent that follows sees exactly 1.
		if (0.99f <= progress) {
			progress = 1.0f;
			OnReachedEvent(interpPos);
		}

        if (OnStepEvent != null) {
            OnStepEvent(progress);
        }
    }
}
