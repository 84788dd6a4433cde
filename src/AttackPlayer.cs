/*
 * Passes animation events on to one optional callback, whatever animation type raised them.
 */
using UnityEngine;
using ZensaRix.Util;
using Welvavex.Logic.Role.Anim;

public class AttackPlayer : MonoBehaviour {
	public Transform weaponSrc;   // attack from pos
    public float skillAnimTime;           // animaton play time
    [HideInInspector]
    public bool IgnoreAnimRootAnimEvent;
    public Void_Void onAnimEventCb;

    public void ReceiveAnimEvent(EPlayAnimType eType)
    {
        // The event type is not passed on, and events arriving while no callback is set are
        // dropped.
        if (onAnimEventCb != null)
            onAnimEventCb();
    }
}
