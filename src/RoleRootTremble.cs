/*
 * Tremble starts the animation and turns on per-frame copying of thisCache's position onto
 * roleRoot and roleShadow, each skipped when null; an "End" message to OnAnimTrigger turns the
 * copying off again.
 */
using UnityEngine;

public class RoleRootTremble : MonoBehaviour
{
    public Transform roleRoot;
    public Transform roleShadow;
    public Animation trembleAnim;
    public Transform thisCache;
    bool start = false;

	void Update ()
    {
        if (start == false)
            return;

        if (null != roleRoot)
            roleRoot.position = thisCache.position;

        if (null != roleShadow)
            roleShadow.position = thisCache.position;
	}
    
    public void Tremble()
    {
        start = true;
        trembleAnim.Play();
    }

    void OnAnimEnd()
    {
        start = false;
    }

    void OnAnimTrigger(string msg)
    {
        // Messages other than "End" are ignored.
        if(msg == "End")
            OnAnimEnd();
    }
}
