/*
 * Plays a named clip on animOwner when it is set, otherwise on this object's own Animation
 * component, and does nothing when neither exists.
 */
using UnityEngine;

public class PlayAnimForAnimCurve : MonoBehaviour
{
        public Animation animOwner = null;
        void Start()
        {
        }

        void Update()
        {
        }

        public void PlayAnim(string animName)
        {
                Animation anim = animation;
                if (null != animOwner)
                {
                        anim = animOwner;
                }
                if (null == anim)
                {
                        return;
                }
                anim.Play(animName);
        }
}
