/*
 * Holds Inspector references to a purchase scroll view, a VIP scroll view and a button, and has no
 * behavior of its own.
 */
using UnityEngine;
using ZensaRix.Util;
public class PayFrameResMonoHandler : MonoBehaviour 
{
    public GameObject BuyScrollView;
    public GameObject VipScrollView;
    public GameObject Btn;
}
