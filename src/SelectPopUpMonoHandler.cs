/*
 * Forwards a selection index change to the GUIEventMgr function registered for eventID, passing
 * this GameObject, obj, and the index as a string.
 */
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Util;

/// <summary>
/// 更多页面 斩鬼线 无限模式 后续扩张
/// </summary>
public class SelectPopUpMonoHandler : MonoBehaviour 
{
    public  GUIFrameEventID eventID;
    public Object obj;

    void OnSelectionIndexChange(int val)
    {
        // Nothing is sent when no function is registered for the id.
        if (GUIEventMgr.funcs[(int)eventID] != null)
        {
            GUIEventMgr.funcs[(int)eventID](gameObject, obj, val.ToString());
        }
    }
}
