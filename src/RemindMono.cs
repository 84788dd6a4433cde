/*
 * Shows a reminder highlight and a count. Hidden stores the count, turns the childRe highlight on
 * and shows the count label only when the count is above zero. Update keeps childRe's active state
 * in line with the stored count.
 */
using UnityEngine;

public class RemindMono : MonoBehaviour 
{
    //Reset 按键可以确定 childRe 01 号索引
    public GameObject childRe;

    
    public UILabel numberLable;
    private UISprite childSpitePath;
    private int signCount = 0;

    void OnEnable()
    {
        // OnEnable hides the highlight; if the count is still positive, Update turns it back on in
        // the next frame.
        if (null != childRe)
        {
            childRe.SetActive(false);
        }

    }

    void Update()
    {
        if (null != childRe && childRe.activeSelf != (0 < signCount))
        {
            childRe.SetActive(0 < signCount);
        }
    }

    public void Hidden(int aSignCount)
    {
        signCount = aSignCount;

        //更新 子节点发光源
        if (null != childRe)
        {
            childRe.SetActive(0 < signCount);
        }
		
		if (null != numberLable)
			{
				// A count of zero or below hides the label and leaves its old text in place.
				numberLable.enabled = ( 0 < signCount );
				if ( 0 < signCount )
				{
					numberLable.text = signCount.ToString( );
				}
        }

    }
}
