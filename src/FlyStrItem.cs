/*
 * Drives a floating two-label text popup. SetString checks its input, fills the labels through the
 * overridable SetLabelText and marks the item ready. BeginShow then needs that ready state and an
 * animation name, records the start time and plays the animation. Update ends the show once
 * lifeTime seconds have passed. EndShow clears all state, so SetString must run again before the
 * next BeginShow. FlyStrParam carries each label's text, type and id.
 */
using ZensaRix.Util;

using UnityEngine;

public class FlyStrItem : MonoBehaviour {

    public float lifeTime = 1f;

    public UILabel name;
    public UILabel value;
    public Animation anim;
    public string animName;

    private float startTime;
    private bool isReady;
    private bool showing;

    void Start()
    {

    }

	// Update is called once per frame
	void Update () 
    {
        if(!showing)
            return;
        // Uses real time, so Time.timeScale has no effect; started at 10s with lifeTime 1, the
        // show ends on the first frame at or after 11s.
        if(lifeTime + startTime > Time.realtimeSinceStartup)
            return;
        EndShow();
	}

    public void SetString(params FlyStrParam[] fParams)
    {
        // Index 0 fills name and index 1 fills value.
        if(fParams.Length != 2)
        {
            Logger.Assert(false, "SetString Wrong!");
            return;
        }
        if(null == name || null == value)
        {
            Logger.Assert(false, " name or value UILabel is Null!");
            return;
        }
        SetLabelText(fParams);
        isReady = true;
    }

    /// <summary>
    /// Subclasses override this to format or colour the labels differently.
    /// </summary>
    public virtual void SetLabelText(FlyStrParam[] fParams)
    {
        name.text = fParams[0].str;
        value.text = fParams[1].str; 
    }

    public void BeginShow()
    {
        if(!isReady)
        {
            Logger.Assert(false, " Not Ready!");
            return;
        }
        if(string.IsNullOrEmpty(animName))
        {
            Logger.Assert(false, " animName is Null or Empty! ");
            return;
        }
        startTime = Time.realtimeSinceStartup;
        showing = true;
        // Falls back to the legacy animation property when no Animation was assigned.
        if(null == anim)
            anim = animation;
        anim.Play(animName);
    }

    public void EndShow()
    {
        startTime = 0f;
        showing = false;
        isReady = false;
    }

}

public class FlyStrParam
{
    public string str;
    public EFlyStrType sType;
    public int id;

    public FlyStrParam(int aId,string aStr,EFlyStrType aSType)
    {
        id = aId;
        str = aStr;
        sType = aSType;
    }
}
