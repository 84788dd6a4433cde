/*
 * OnAnimReset walks the gos array and, for each non-null object, calls ReSetAni on every
 * AnimEventItem on it, then runs InitEventItem on its OnDeadMono when there is one.
 */
using UnityEngine;

public class ResetAnimForTeaching : MonoBehaviour {
    public GameObject[] gos;

    public void OnAnimReset() {
        if (null == gos || 0 >= gos.Length)
        {
            return;
        }

        foreach (GameObject g in gos)
        {
            ResetAnim(g);
        }
    }

    public virtual void ResetAnim(GameObject go) {
        if(null == go)
        {
            return;
        }
        Transform goTransform = null;

        goTransform = go.transform;
        if(null == goTransform)
        {
            return;
        }

        AnimEventItem[] temp = goTransform.GetComponents<AnimEventItem>();

        if(null == temp)
        {
            return;
        }
        foreach (AnimEventItem aei in temp)
        {
            if(null == aei)
            {
                continue;
            }
            aei.ReSetAni();
        }


        // InitEventItem sets curIndex back to 0 and, with autoStart, starts the sequence again; it
        // gathers items from its own animEventItemGo, which need not be go.
        OnDeadMono comp = goTransform.GetComponent<OnDeadMono>();
        if (null != comp)
        {
            comp.InitEventItem();
        }
    }
}
