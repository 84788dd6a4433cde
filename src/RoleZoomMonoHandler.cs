/*
 * Stores a starting scale, one by default, for the role image it sits on; it has no behavior of
 * its own.
 */
using UnityEngine;
using ZensaRix.Util;

//放在UISprite 战将形象上
public class RoleZoomMonoHandler : MonoBehaviour 
{
    public Vector3 origin_scale = Vector3.one;
}
