/*
 * Counts the presses held on this object. Once per frame it turns that count into an input state,
 * and the state sets the input manager's MouseFocus flag: true while scene input is active and
 * false when the UI has input.
 */
using UnityEngine;

public class UIPage : MonoBehaviour
{
	public enum InputState
	{
		eUIInputState,
		eSceneInputState,
		eSceneInputDelay,
	}
	
	private InputState mCurrentState;
	private int mPressCount;
	
	public void Reset()
	{
		mPressCount = 0;
	}
	
	/// <summary>
	/// Trace: a frame with count 1 gives scene state. The first frame after release gives delay,
	/// and the one after that gives UI, so focus stays true for one extra frame.
	/// </summary>
	void Update()
	{
		if (mPressCount > 0)
		{
            mCurrentState = InputState.eSceneInputState;
		}
        else if (mCurrentState == InputState.eSceneInputState)
		{
			mCurrentState = InputState.eSceneInputDelay;
		}
		else if (mCurrentState == InputState.eSceneInputDelay)
		{
			mCurrentState = InputState.eUIInputState;
		}
		else
		{
			mCurrentState = InputState.eUIInputState;
		}
		
		if (mCurrentState == InputState.eUIInputState)
		{
			Welvavex.InputMgr.GetInstance().MouseFocus=false;
		}
        else if (mCurrentState == InputState.eSceneInputDelay
            || mCurrentState == InputState.eSceneInputState)
		{
			Welvavex.InputMgr.GetInstance().MouseFocus = true;
		}
	}
	
	private void OnPress(bool isPressed)
	{
		if (isPressed)
			mPressCount++;
		else
		{
			// Release and drop both clamp at zero, so releases with no matching press cannot push
			// the count below zero.
			mPressCount--;
			if (mPressCount < 0)
				mPressCount = 0;
		}
	}
	
	void OnDropTo(GameObject toGo)
	{
		mPressCount--;
		if (mPressCount < 0)
			mPressCount = 0;
	}
}
