using UnityEngine;

/// <summary>
/// The mount of a result-screen hero model: PlayChildAnim plays the default animation of the
/// first child hung on it, if that child has one.
/// </summary>
public class HangOnFirstAndPlayAnim : MonoBehaviour
{
    public void PlayChildAnim()
    {
        if (0 == transform.childCount)
        {
            return;
        }
        Animation anim = transform.GetChild(0).GetComponentInChildren<Animation>();
        if (null != anim)
        {
            anim.Play();
        }
    }
}
