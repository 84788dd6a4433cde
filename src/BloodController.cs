/*
 * Pulses the alpha of the object's UITextureWrap texture once per frame. The alpha rises from min
 * to max, falls back to min, and then the object deactivates itself.
 */
using UnityEngine;

public class BloodController : MonoBehaviour {

    bool fade_in = false;

    public float max;
    public float min;
    public float current;
    float fade_step = 0.01f;

	/// <summary>
	/// These hard-coded values replace any set in the inspector, so one pulse takes 30 frames up
	/// and 30 frames down at the 0.01 step.
	/// </summary>
	void Start () {
        min = 0.6f;
        max = 0.9f;
        current = min;

	}
	
	void Update () {
        if (fade_in)
        {
            current -= fade_step;
            if(current < min)
            {
                fade_in = false;
                current = min;
                // The object deactivates after one full pulse; since fade_in is false again, a
                // reactivated object starts with a rise.
                gameObject.SetActive(false);
            }
        }
        else
        {
            current += fade_step;
            if(current > max)
            {
                fade_in = true;
                current = max;
            }
        }

        // The component is fetched every frame, and the frame's current value is written as the
        // alpha.
        UITextureWrap tex_wrap = gameObject.GetComponent<UITextureWrap>();
        Color tempColor = tex_wrap.uiTexComp.color;
        tempColor.a = current;
        tex_wrap.uiTexComp.color = tempColor;
	}
}
