/*
 * Plays a legacy Animation clip on the affected object or on one of its children during a
 * sequence. FireEvent looks up the Animation component and, if it is not there yet, retries on
 * each following frame while keepFire stays set and the retry limit lasts. ProcessEvent restarts
 * the clip whenever it has stopped and, outside play mode, samples the pose so scrubbing shows it.
 * Update keeps Duration matched to the clip for non-looping modes.
 */
using UnityEngine;

[USequencerEvent("Animation/Play Animation")]
[USequencerFriendlyName("Play Animation (Legacy)")]
public class USPlayAnimEvent : USEventBase {
	public string animationPath = string.Empty;
	public AnimationClip animationClip;
	public float playbackSpeed = 1;
	public WrapMode wrapMode;
	private bool keepFire;
	/// <summary>
	/// Decremented before each retry check, so at most 99 retries; nothing here resets it.
	/// </summary>
	private int keepFireLimit = 100;
	private Animation curAnim;

	public void Update() {
		if(wrapMode != WrapMode.Loop && null != animationClip) {
			// A 2 second clip at speed 0.5 gives a Duration of 4.
			Duration = animationClip.length / playbackSpeed;
		}
	}
	
	public override void FireEvent() {
		if(null == animationClip) {
			Debug.Log("Attempting to play an animation on a GameObject but you haven't given the event an animation clip from USPlayAnimEvent::FireEvent");
			return;
		}

		keepFire = true;
		curAnim = GetAnimComp();
		PlayAnim();
	}

	private void PlayAnim() {
		// Unity's overloaded null check is true once this event is destroyed, which ends the
		// deferred retries.
		if(null == this) {
			return ;
		}
		if(null == curAnim) {
			if(keepFire) {
				keepFireLimit--;
				if(0 < keepFireLimit) {
					curAnim = GetAnimComp();
					Welvavex.Game.Event.Extend.WaitForNextFrame.GetInstance().WaitNextFrame(this.PlayAnim);
				}
			}
		} else {
			keepFire = false;
			curAnim.wrapMode = wrapMode;
			curAnim.Play(animationClip.name);
			AnimationState state = curAnim[animationClip.name];
			// No state is found when the clip is not registered on this Animation.
			if(!state) {
				return;
			}
			state.speed = playbackSpeed;
		}
	}
	
	public override void ProcessEvent(float deltaTime) {
		if(null == animationClip) {
			return ;
		}

		Animation curAnim = GetAnimComp();
		
		if(!curAnim) {
			return ;
		}
		
		if(null == curAnim[animationClip.name]) {
			return ;
		}
		
		AnimationState curState = curAnim[animationClip.name];

		if(!curAnim.IsPlaying(animationClip.name)) {
			curAnim.wrapMode = wrapMode;
			curAnim.Play(animationClip.name);
		}

		curState.speed = playbackSpeed;

		if (!Application.isPlaying)
		{
			// The passed value becomes the clip time scaled by speed: 1.5 at speed 2 samples time
			// 3.
			curState.time = deltaTime * playbackSpeed;
			curState.enabled = true;
			// Enabling only around Sample writes this one pose without leaving the state playing.
			curAnim.Sample();
			curState.enabled = false;
		}
	}
	
	public override void StopEvent() {
		this.keepFire = false;
		if(null == AffectedObject) {
			return;
		}

		Animation curAnim = GetAnimComp();
		if(!curAnim) {
			return ;
		}

		curAnim.Stop();
	}

	private Animation GetAnimComp() {
		Animation curAnim = null;
		curAnim = AffectedObject.GetComponent<Animation>();
		if(null == curAnim) {
			// Falls back to the first descendant whose name equals animationPath.
			Animation[] animChildren = AffectedObject.GetComponentsInChildren<Animation>();
			for(int i = 0, imax = animChildren.Length; i < imax; ++i) {
				if(animChildren[i].gameObject.name == this.animationPath) {
					curAnim = animChildren[i];
					break;
				}
			}
		}
		if(!curAnim) {
			return null;
		}

		return curAnim;
	}

}
