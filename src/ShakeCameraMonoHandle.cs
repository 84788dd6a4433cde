/*
 * Plays "ShakeRotate" on this object's child Animation and on that of a sibling named Cam2D,
 * skipping each one while it is playing "FovFocus".
 */
using UnityEngine;

public class ShakeCameraMonoHandle : MonoBehaviour {

    private GameObject cam2D;

    private string animName = "ShakeRotate";

    void Start()
    {
        // Cam2D is looked up once, under this object's parent; if it is absent, only the main
        // shake plays.
        Transform anTr = this.transform.parent.Find("Cam2D");
        if (anTr != null)
        {
            cam2D = anTr.gameObject;
        }
    }

    public void ShakeCamera()
    {
        //主镜头晃动
        Animation animation = this.gameObject.GetComponentInChildren(typeof(Animation)) as Animation;
        if (null != animation && !animation.IsPlaying("FovFocus"))
            animation.Play(animName);

        //2D镜头晃动
        if (null == cam2D)
            return;
        Animation animation2 = cam2D.GetComponentInChildren(typeof(Animation)) as Animation;
        if (null != animation2 && !animation2.IsPlaying("FovFocus"))	
            animation2.Play(animName);
    }
}
