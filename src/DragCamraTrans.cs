using UnityEngine;

using ZensaRix.Util;

public class DragCamraTrans : MonoBehaviour {

    public float oddy;

    public Void_Int ChangeYCallBack;

	// Use this for initialization
	void Start ()
    {
        oddy = gameObject.transform.localPosition.y;
	}
	
	// Update is called once per frame
	void Update () {
        // oddy is only set in Start, so the callback fires every frame the object stays off its
        // start height, not just once.
        if (oddy != gameObject.transform.localPosition.y)
        {
            if (null != ChangeYCallBack)
                ChangeYCallBack(System.Convert.ToInt32(oddy - gameObject.transform.localPosition.y));
        }  
	}
}
