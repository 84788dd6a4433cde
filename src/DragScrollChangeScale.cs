/*
 * Each frame, scales the object by its horizontal screen distance from centre, using a camera
 * looked up once four parents above.
 */
using UnityEngine;

using ZensaRix.Util;

public class DragScrollChangeScale : MonoBehaviour {

    float w2h;

    Camera cam;

	// Use this for initialization
	void Start () {
        w2h = (1f / Screen.width) * 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
        if(null == cam)
        {
            Transform trs = transform.parent.parent.parent.parent.Find("GUIFrameCamera");
            if(null != trs)
            {
                cam = trs.GetComponent<Camera>();
            }
        }

        Vector3 v = cam.WorldToScreenPoint(transform.position);
        // At screen centre s is 2; at an edge (offset Screen.width/2) s is 1/(0.25+0.5), about
        // 1.33.
        float s = 1f/(Mathf.Abs(v.x - Screen.width * 0.5f) * w2h + 0.5f);
        // Z scale stays zero.
        Vector3 ss = new Vector3();
        ss.x = s;
        ss.y = s;
        transform.localScale = ss;
	}
}
