/*
 * Drives a loading bar. SetPercent clamps a fraction and writes it to a child UISlider named
 * Slider, and as a whole-number percent to the UILabel at Slider/LabelPercent. A private timer
 * value can also advance the fraction by frame time multiplied by the reciprocal of duration.
 */
using UnityEngine;

public class LoadingHandler : MonoBehaviour 
{
	void Start () 
	{
        _reciDuration = 0.333f;
        curPerc = 0.001f;
	}

    private float _duration = 3 - 0;
    /// <summary>
    /// Cached 1/duration, so each frame's advance multiplies instead of divides.
    /// </summary>
    private float _reciDuration = 1;

    /// <summary>
    /// Duration in seconds.
    /// </summary>
    public float duration
    {
        get
        {
            return _duration;
        }
        set
        {
            _duration = value;
            // A zero or negative duration keeps the previous reciprocal, which avoids dividing by
            // zero.
            if (value > float.Epsilon)
            {
                _reciDuration = 1.0f / value;
            }
        }
    }
    

	void Update () 
	{
	}

    private float curPerc = 0.001f;

    public void SetPercent(float aPercent)
    {
        aPercent = FixPercNum(aPercent);
        curPerc = aPercent;

        Transform slider1 = this.transform.FindChild("Slider");
        if (null != slider1)
        {
            UISlider slider = (slider1.GetComponent(typeof(UISlider)) as UISlider);
            slider.value = aPercent;
        }

        Transform perLabel = this.transform.FindChild("Slider/LabelPercent");
        if (null != perLabel)
        {
            UILabel label = (perLabel.GetComponent(typeof(UILabel)) as UILabel);
            // Truncates rather than rounds, so 0.456 shows as 45%.
            label.text = ((int)(aPercent*100)).ToString() + "%";
        }
    }

    private float GetPercent()
    {
        // Adds elapsed frame time over duration. With a reciprocal of 0.333 and 0.016 s frames,
        // each call adds about 0.0053.
        return curPerc += Time.deltaTime * _reciDuration;
    }

    private float FixPercNum(float per)
    {
        // Snaps 0.995 to 1 and raises 0 to 0.01, so the bar is never shown empty.
        if (per > 0.99f)
        {
            per = 1f;
        }else if (per < 0.01f)
        {
            per = 0.01f;
        }

        return per;
    }
}
